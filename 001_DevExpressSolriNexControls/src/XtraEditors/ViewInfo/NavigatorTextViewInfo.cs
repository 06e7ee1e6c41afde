/*
 * Text element of the navigator showing the current record position and the record count through a
 * localized format string. The text is measured to size and centre the element, and a refresh that
 * makes the text wider than the current bounds asks for a new layout.
 */
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class NavigatorTextViewInfo : NavigatorObjectViewInfo {
		public NavigatorTextViewInfo(NavigatorButtonsViewInfo viewInfo) : base(viewInfo) {
			bounds = Rectangle.Empty;
			UpdateText();
		}

		Rectangle bounds;
		public override Rectangle Bounds { 
			get { return bounds; } 
			set { bounds = value; }
		}

		public override Size MinSize {
			get { 
				Size contentSize = TextSize; 
				// Adds 2 pixels of padding on each side: text measuring 50x13 gives a minimum of
				// 54x17.
				contentSize.Width += 4;
				contentSize.Height += 4;
				return contentSize;
			}
		}

		string text;
		public string Text { get { return text; } }
		public Size OffSet { 
			get { 
				Size size = TextSize;
				return new Size(Bounds.Left + (Bounds.Width - size.Width) / 2, Bounds.Top + (Bounds.Height - size.Height) / 2);
			} 
		}
		public void UpdateText() {
			this.text = GetText(Buttons.Owner.CurrentRecordIndex, Buttons.Owner.RecordCount);
			// Empty bounds mean the element has not been laid out yet, so no relayout is
			// requested.
			if(Bounds != Rectangle.Empty) {
				if(Bounds.Width < MinSize.Width) Buttons.LayoutChanged();
			}
		}
		string GetText(int currentRecord, int count) {
			// A negative current index, such as when there is no current record, is shown as 0.
			return string.Format(Localizer.Active.GetLocalizedString(StringId.NavigatorTextStringFormat), currentRecord < 0 ? 0 : currentRecord, count);
		}

		Size TextSize {
			get {
				Size result = Size.Empty;
				// The graphics are borrowed from GInfo and released in finally even if measuring
				// throws; the measured size is truncated to whole pixels.
				ViewInfo.GInfo.AddGraphics(null);
				try {
					SizeF size = Buttons.Style.CalcTextSize(ViewInfo.GInfo.Graphics, Text, 0);
					result.Width = (int)size.Width;
					result.Height = (int)size.Height;
				}
				finally {
					ViewInfo.GInfo.ReleaseGraphics();
				}
				return result;
			}
		}
	}
}
