/*
 * Adds detail header and footer bands to page building: bricks drawn as detail footer go to their
 * own list, and detail-header bricks are also recorded in a second list. Both lists feed page
 * building and raise the minimum page height.
 */
using System.Drawing;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	internal class PSDocument : PSDocumentBase {
		BrickList detailHeadBricks = new BrickList();
		BrickList detailFootBricks = new BrickList();

		internal PSDocument(PrintingSystem ps)
			: base(ps) {
		}
		protected override BrickList GetBrickListBy(BrickModifier brickModifier) {
			if((brickModifier & BrickModifier.DetailFooter) > 0)
				return detailFootBricks;
			return base.GetBrickListBy(brickModifier);
		}
		protected internal override void AddBrick(Brick brick) {
			if(IsLocked) return;
			base.AddBrick(brick);
			if(brick.Modifier == BrickModifier.DetailHeader)
				detailHeadBricks.Add(brick);
		}
		protected override BrickList GetDetailHead(RectangleF r) {			
			// Null when there are no header bricks or when they start at or below r.Top.
			if(detailHeadBricks.Count <= 0 || detailHeadBricks.Top >= r.Top) return null;
			return detailHeadBricks;
		}
		protected override BrickList GetDetailFoot(RectangleF r) {
			return detailFootBricks;
		}
		protected override void Clear() {
			detailFootBricks.Dispose();
			detailHeadBricks.Clear();
			base.Clear();
		}
		protected internal override float MinPageHeight { get { return MinBrickSize.Height + detailFootBricks.Height + detailHeadBricks.Height; } }
	}
}
