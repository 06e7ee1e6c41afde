/*
 * Turns the edit value into a bar. Position converts the value through the item, Percent places it
 * within the item's range, and the display text shows one of the two. CalcContentRect loads the
 * shared ProgressBarObjectInfoArgs with the content bounds, percent, colours, kind and state for
 * ProgressPainter.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	/// <summary>
	/// The bar of a progress control: its share of the range, and the title ("40%" when
	/// PercentView, else the position).
	/// </summary>
	public class ProgressBarViewInfo : BaseEditViewInfo {
		ProgressBarObjectInfoArgs progressInfo;
		ProgressBarObjectPainter progressPainter;
		public ProgressBarViewInfo(RepositoryItem item) : base(item) {
			progressInfo = new ProgressBarObjectInfoArgs();
			progressPainter = new ProgressBarObjectPainter();
		}
		public new RepositoryItemProgressBar Item { get { return base.Item as RepositoryItemProgressBar; } }
		public ObjectInfoArgs ProgressInfo { get { return progressInfo; } }
		public ObjectPainter ProgressPainter { get { return progressPainter; } }
		public int Position { get { return Item.ConvertValue(EditValue); } }
		/// <summary>
		/// 0 to 1; an empty range counts as full.
		/// </summary>
		public float Percent {
			get {
				int range = Item.Maximum - Item.Minimum;
				// Example: range 0 to 200 with position 80 gives 0.4; nothing clamps the value, so
				// a position outside the range gives less than 0 or more than 1.
				return range <= 0 ? 1f : (float)(Position - Item.Minimum) / range;
			}
		}
		protected override string GetDisplayText() {
			// A Percent of 0.4 rounds to 40; the title is rebuilt whenever the display text is
			// refreshed.
			if(Item.PercentView) return ((int)Math.Round(Percent * 100)).ToString() + "%";
			return Position.ToString();
		}
		protected override BorderPainter GetBorderPainter() {
			// The progress-bar border painter is used only for the default border under an active
			// XP theme.
			if(Item.BorderStyle == BorderStyles.Default && Item.LookAndFeel.ActiveXPTheme) return new WindowsXPProgressBarBorderPainter();
			return base.GetBorderPainter();
		}
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			progressInfo.Bounds = ContentRect;
			progressInfo.Percent = Percent;
			progressInfo.BackColor = PaintStyle.BackColor;
			progressInfo.StartColor = Item.StartColor;
			progressInfo.EndColor = Item.EndColor;
			progressInfo.ViewStyle = Item.ProgressViewStyle;
			progressInfo.Kind = Item.ProgressKind;
			// The state copied here is the one UpdateEnabledState set, Normal or Disabled; the hot
			// state that UpdateObjectState finds later is not copied.
			progressInfo.State = State;
		}
	}
}
