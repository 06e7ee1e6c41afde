/*
 * Adds page-splitting flags and tracks which pages a brick was placed on. The separable flags can
 * change only when the modifier has a detail, detail header, detail footer or report title flag,
 * and the horizontal and plain separable modes exclude each other. AddTo records each page that
 * accepts the brick. A brick that is not separable is first removed from every earlier page, so it
 * ends up on one page only. AfterPageCreate validates the brick on each recorded page and then
 * drops the list.
 */
using DevExpress.SolriNex.Controls.XtraPrinting.Export;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	public class CustomBrick : Brick {
		protected bool fSeparableHorz = false;
		protected bool fSeparable = false;
		protected bool fForcedSeparable = false;
		internal bool IsSeparable {
			get {
				return fSeparableHorz || fSeparable || fForcedSeparable;
			}
		}
		public bool SeparableHorz {
			get { return fSeparableHorz; }
			set {
				if(CanBeSeparabled) {
					fSeparableHorz = value; 
				}
				// Checked after the guarded assignment, so a true value left in place clears
				// Separable even when the modifier blocked the change.
				if(fSeparableHorz) {
					fSeparable = false;
				}
			}
		}
		public bool Separable {
			// ForcedSeparable alone makes this read true.
			get { return fSeparable || fForcedSeparable; }
			set {   
				if(CanBeSeparabled) {
					fSeparable = value;
				}
				if(fSeparable) {
					fSeparableHorz = false;
				}
			}
		}
		internal bool ForcedSeparable {
			get { return fForcedSeparable; }
			set {   
				if(CanBeSeparabled)
					fForcedSeparable = value;
			}
		}
		private bool CanBeSeparabled { get { return (fModifier & (BrickModifier.DetailHeader | BrickModifier.Detail | BrickModifier.DetailFooter | BrickModifier.ReportTitle)) > 0; } }
		PageList owners = null;
		PageList Owners {
			get {
				if(owners == null)
					owners = new PageList();
				return owners;
			}
		}
		public CustomBrick() { }
		public void ShowFromNewPage() {
			// Needs ps, so it can only run after Initialize.
			ps.Document.ShowFromNewPage(this);
		}
		internal void AddTo(Page page) {
			if(!IsSeparable) {
				for(int i = 0; i < Owners.Count; i++)
					Owners[i].Remove(this);
				Owners.Clear();
			}
			// Only a non-negative result from Page.Add counts as acceptance and records the page.
			if(page.Add(this) >= 0)
				Owners.Add(page);
		}
		internal void AfterPageCreate() {
			foreach(Page page in Owners)
				page.Validate(this);
			Owners.Clear();
			// With the field null, the next Owners access creates a new list.
			owners = null;
		}
		protected internal virtual float ValidatePageBottom(float pageBottom) {
			return pageBottom;
		}
	}
}
