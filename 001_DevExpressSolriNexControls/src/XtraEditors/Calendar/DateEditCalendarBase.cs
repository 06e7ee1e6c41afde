using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors.Calendar {
	/// <summary>
	/// A month calendar: the header's arrows change the month and the year, a click on a day, Today
	/// or Clear chooses a date (null for Clear) and raises DateSelected. The arrow and page keys move
	/// the chosen date. It opens on the month of EditDate, or of today without one.
	/// </summary>
	[ToolboxItem(false)]
	public class DateEditCalendarBase : BaseStyleControl {
		SimpleButton todayButton, clearButton;
		object editDate;
		DateTime visibleDate;
		DateEditPainter painter;
		DateEditInfoArgs infoArgs;
		public event EventHandler DateSelected;
		public event CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell;
		public DateEditCalendarBase() {
			visibleDate = DateTime.Today;
			todayButton = new SimpleButton();
			clearButton = new SimpleButton();
			todayButton.AllowFocus = clearButton.AllowFocus = false;
			todayButton.Click += new EventHandler(OnTodayClick);
			clearButton.Click += new EventHandler(OnClearClick);
			Controls.Add(todayButton);
			Controls.Add(clearButton);
		}
		protected void Init() {
			painter = new DateEditPainter(this);
			UpdateButtons();
			LayoutChanged();
		}
		[Browsable(false)]
		public virtual bool ShowTodayButton { get { return true; } }
		[Browsable(false)]
		public virtual bool ShowClearButton { get { return true; } }
		[Browsable(false)]
		public virtual BorderStyles ButtonsStyle { get { return BorderStyles.Default; } }
		[Browsable(false)]
		public virtual bool ShowWeekNumbers { get { return false; } }
		protected internal virtual ViewStyle HeaderStyleCore { get { return Style; } }
		protected internal virtual ViewStyle CalendarStyleCore { get { return Style; } }
		public SimpleButton TodayButton { get { return todayButton; } }
		public SimpleButton ClearButton { get { return clearButton; } }
		/// <summary>
		/// The chosen date, null without one; setting it shows its month.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object EditDate {
			get { return editDate; }
			set {
				editDate = value;
				visibleDate = value is DateTime ? (DateTime)value : DateTime.Today;
				LayoutChanged();
			}
		}
		/// <summary>
		/// The layout of the last paint or CalcBestSize.
		/// </summary>
		[Browsable(false)]
		public DateEditInfoArgs InfoArgs { get { return infoArgs; } }
		protected virtual void UpdateButtons() {
			todayButton.ButtonStyle = clearButton.ButtonStyle = ButtonsStyle;
			todayButton.Text = Localizer.Active.GetLocalizedString(StringId.DateEditToday);
			clearButton.Text = Localizer.Active.GetLocalizedString(StringId.DateEditClear);
			todayButton.Visible = ShowTodayButton;
			clearButton.Visible = ShowClearButton;
		}
		/// <summary>
		/// Lays the calendar out in bounds; returns the size it needs.
		/// </summary>
		protected Size CalcViewInfo(Graphics g, Rectangle bounds) {
			GraphicsInfo gInfo = new GraphicsInfo();
			gInfo.AddGraphics(g);
			try {
				DateEditInfoArgs info = new DateEditInfoArgs(this);
				info.Cache = gInfo.Cache;
				info.Bounds = bounds;
				info.EditDate = visibleDate;
				info.SelectedDate = editDate;
				info.HeaderStyle = HeaderStyleCore;
				info.CalendarStyle = CalendarStyleCore;
				info.CustomDrawDayNumberCell = CustomDrawDayNumberCell;
				Size size = painter.CalcObjectBounds(info).Size;
				CalcHeader(info);
				info.Cache = null;
				infoArgs = info;
				return size;
			} finally {
				gInfo.ReleaseGraphics();
			}
		}
		/// <summary>
		/// Month arrows round the month name and year arrows round the year, centred in the header.
		/// </summary>
		void CalcHeader(DateEditInfoArgs info) {
			int h = info.HeaderTextHeight, y = info.Content.Y + info.TextIndent;
			int x = info.Content.X + Math.Max(0, (info.Content.Width - info.FullHeaderWidth) / 2);
			info.DecMonth = new Rectangle(x, y, h, h);
			info.EditMonth = new Rectangle(info.DecMonth.Right, y, info.MonthTitleWidth, h);
			info.IncMonth = new Rectangle(info.EditMonth.Right, y, h, h);
			info.DecYear = new Rectangle(info.IncMonth.Right + info.TextIndent, y, h, h);
			info.EditYear = new Rectangle(info.DecYear.Right, y, info.YearTitleWidth, h);
			info.IncYear = new Rectangle(info.EditYear.Right, y, h, h);
		}
		public Size CalcBestSize() {
			if(painter == null) Init();
			return CalcViewInfo(null, new Rectangle(Point.Empty, Size));
		}
		/// <summary>
		/// Today and Clear, as the settings show them, share one size and sit side by side under the
		/// days.
		/// </summary>
		public override void LayoutChanged() {
			if(painter == null) return;
			UpdateButtons();
			CalcViewInfo(null, ClientRectangle);
			Size size = infoArgs.TodayButtonSize;
			int count = (ShowTodayButton ? 1 : 0) + (ShowClearButton ? 1 : 0);
			int x = infoArgs.Content.X + (infoArgs.Content.Width - count * size.Width - (count - 1) * infoArgs.TextIndent * 2) / 2;
			if(ShowTodayButton) {
				todayButton.Bounds = new Rectangle(new Point(x, infoArgs.ButtonPanelTop), size);
				x += size.Width + infoArgs.TextIndent * 2;
			}
			if(ShowClearButton) clearButton.Bounds = new Rectangle(new Point(x, infoArgs.ButtonPanelTop), size);
			base.LayoutChanged();
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutChanged();
		}
		protected override void OnPaint(PaintEventArgs e) {
			if(painter == null) return;
			CalcViewInfo(e.Graphics, ClientRectangle);
			using(GraphicsCache cache = new GraphicsCache(e.Graphics)) {
				infoArgs.Cache = cache;
				painter.DrawObject(infoArgs);
				infoArgs.Cache = null;
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left || infoArgs == null) return;
			DateEditHitInfo hit = infoArgs.GetHitInfo(new Point(e.X, e.Y));
			switch(hit.InfoType) {
				case DateEditHitInfoType.DecMonth: ShowMonth(-1); break;
				case DateEditHitInfoType.IncMonth: ShowMonth(1); break;
				case DateEditHitInfoType.DecYear: ShowMonth(-12); break;
				case DateEditHitInfoType.IncYear: ShowMonth(12); break;
				case DateEditHitInfoType.MonthNumber: SelectDate(hit.HitDate); break;
			}
		}
		void ShowMonth(int months) {
			visibleDate = visibleDate.AddMonths(months);
			LayoutChanged();
		}
		/// <summary>
		/// Chooses the date and raises DateSelected.
		/// </summary>
		public void SelectDate(object date) {
			EditDate = date;
			if(DateSelected != null) DateSelected(this, EventArgs.Empty);
		}
		void OnTodayClick(object sender, EventArgs e) { SelectDate(DateTime.Today); }
		void OnClearClick(object sender, EventArgs e) { SelectDate(null); }
		/// <summary>
		/// Left and Right move the chosen date a day, Up and Down a week, PageUp and PageDown a month,
		/// Home and End to the first and last day of its month.
		/// </summary>
		public void ProcessKey(KeyEventArgs e) {
			DateTime date = editDate is DateTime ? (DateTime)editDate : visibleDate;
			switch(e.KeyCode) {
				case Keys.Left: date = date.AddDays(-1); break;
				case Keys.Right: date = date.AddDays(1); break;
				case Keys.Up: date = date.AddDays(-7); break;
				case Keys.Down: date = date.AddDays(7); break;
				case Keys.PageUp: date = date.AddMonths(-1); break;
				case Keys.PageDown: date = date.AddMonths(1); break;
				case Keys.Home: date = date.AddDays(1 - date.Day); break;
				case Keys.End: date = date.AddDays(DateTime.DaysInMonth(date.Year, date.Month) - date.Day); break;
				default: return;
			}
			EditDate = date;
			e.Handled = true;
		}
	}
}
