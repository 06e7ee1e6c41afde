using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.LookAndFeel;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.Calendar {
	public enum DateEditHitInfoType { Unknown, DecMonth, IncMonth, DecYear, IncYear, EditMonth, EditYear, MonthNumber }
	/// <summary>
	/// One day cell about to be drawn; a handler that draws it sets Handled.
	/// </summary>
	public class CustomDrawDayNumberCellEventArgs : EventArgs {
		Graphics graphics;
		Rectangle bounds;
		DateTime date;
		ViewStyle style;
		bool selected, handled;
		public CustomDrawDayNumberCellEventArgs(Graphics graphics, Rectangle bounds, DateTime date, ViewStyle style, bool selected) {
			this.graphics = graphics;
			this.bounds = bounds;
			this.date = date;
			this.style = style;
			this.selected = selected;
		}
		public Graphics Graphics { get { return graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public DateTime Date { get { return date; } }
		public ViewStyle Style { get { return style; } }
		public bool Selected { get { return selected; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	public delegate void CustomDrawDayNumberCellEventHandler(object sender, CustomDrawDayNumberCellEventArgs e);
	/// <summary>
	/// The layout of a month calendar: the header, the row of day names over an underline, six rows
	/// of day numbers (with the week numbers at their left when asked) starting at FirstVisibleDate,
	/// of which the days of EditDate's month are shown.
	/// </summary>
	public class CalendarObjectInfoArgs : ObjectInfoArgs {
		bool showWeekNumbers;
		DateTime editDate, firstVisibleDate;
		object selectedDate;
		ViewStyle headerStyle, calendarStyle;
		Rectangle content;
		Size cellSize;
		int headerTextHeight;
		CustomDrawDayNumberCellEventHandler customDrawDayNumberCell;
		public CalendarObjectInfoArgs() {
			editDate = DateTime.Today;
		}
		public static DateTime InvalidDate { get { return DateTime.MinValue; } }
		public bool ShowWeekNumbers { get { return showWeekNumbers; } set { showWeekNumbers = value; } }
		/// <summary>
		/// The date whose month is shown.
		/// </summary>
		public DateTime EditDate { get { return editDate; } set { editDate = value; } }
		/// <summary>
		/// The chosen date, null when none is.
		/// </summary>
		public object SelectedDate { get { return selectedDate; } set { selectedDate = value; } }
		public ViewStyle HeaderStyle { get { return headerStyle; } set { headerStyle = value; } }
		public ViewStyle CalendarStyle { get { return calendarStyle; } set { calendarStyle = value; } }
		public CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell { get { return customDrawDayNumberCell; } set { customDrawDayNumberCell = value; } }
		public DateTimeFormatInfo DateFormat { get { return CultureInfo.CurrentCulture.DateTimeFormat; } }
		public Rectangle Content { get { return content; } set { content = value; } }
		public Size CellSize { get { return cellSize; } set { cellSize = value; } }
		public int HeaderTextHeight { get { return headerTextHeight; } set { headerTextHeight = value; } }
		public DateTime FirstVisibleDate { get { return firstVisibleDate; } set { firstVisibleDate = value; } }
		public int TextIndent { get { return 3; } }
		public int UnderlineHeight { get { return 1; } }
		public int HeaderHeight { get { return HeaderTextHeight + TextIndent * 2; } }
		int WeekNumbersWidth { get { return ShowWeekNumbers ? CellSize.Width : 0; } }
		public virtual Rectangle MonthNumbersRect {
			get { return new Rectangle(Content.X + TextIndent + WeekNumbersWidth, Content.Y + HeaderHeight + CellSize.Height + UnderlineHeight, CellSize.Width * 7, CellSize.Height * 6); }
		}
		public virtual Size MinClientSize {
			get { return new Size(TextIndent * 2 + WeekNumbersWidth + CellSize.Width * 7, HeaderHeight + CellSize.Height * 7 + UnderlineHeight + TextIndent); }
		}
		public Rectangle GetCellRect(int index) {
			Rectangle r = MonthNumbersRect;
			return new Rectangle(r.X + index % 7 * CellSize.Width, r.Y + index / 7 * CellSize.Height, CellSize.Width, CellSize.Height);
		}
		/// <summary>
		/// The date of the cell under p; isEmpty when p is on no cell or on a day of another month.
		/// </summary>
		public DateTime GetDateByPoint(Point p, ref bool isEmpty) {
			Rectangle r = MonthNumbersRect;
			isEmpty = true;
			if(!r.Contains(p) || CellSize.Width == 0 || CellSize.Height == 0) return InvalidDate;
			DateTime date = FirstVisibleDate.AddDays((p.Y - r.Y) / CellSize.Height * 7 + (p.X - r.X) / CellSize.Width);
			isEmpty = date.Month != EditDate.Month || date.Year != EditDate.Year;
			return date;
		}
	}
	/// <summary>
	/// Lays out and draws a month calendar: the header as a raised bar, the day names, the week
	/// numbers, and the days of the month; the chosen day is highlighted, today framed.
	/// </summary>
	public class CalendarBasePainter : ObjectPainter {
		UserLookAndFeel lookAndFeel;
		public CalendarBasePainter(UserLookAndFeel lookAndFeel) {
			this.lookAndFeel = lookAndFeel;
		}
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		protected virtual BorderPainter CreateBorderPainter() { return new EmptyBorderPainter(); }
		/// <summary>
		/// Lays the calendar out in e.Bounds and returns the bounds it needs.
		/// </summary>
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
			CalendarObjectInfoArgs info = (CalendarObjectInfoArgs)e;
			BorderPainter border = CreateBorderPainter();
			info.Content = border.GetObjectClientRectangle(e);
			CalcElementSize(info);
			CalcFirstVisibleDate(info);
			return border.CalcBoundsByClientRectangle(new ObjectInfoArgs(null, new Rectangle(e.Bounds.Location, info.MinClientSize), e.State));
		}
		/// <summary>
		/// A cell holds two digits or a day name with an indent round it.
		/// </summary>
		protected virtual void CalcElementSize(CalendarObjectInfoArgs info) {
			Size size = Size.Ceiling(info.CalendarStyle.CalcTextSize(info.Graphics, "00", 0));
			foreach(string day in info.DateFormat.ShortestDayNames) size.Width = Math.Max(size.Width, Size.Ceiling(info.CalendarStyle.CalcTextSize(info.Graphics, day, 0)).Width);
			info.CellSize = new Size(size.Width + info.TextIndent * 2, size.Height + info.TextIndent);
			info.HeaderTextHeight = Size.Ceiling(info.HeaderStyle.CalcTextSize(info.Graphics, "Wg", 0)).Height;
		}
		/// <summary>
		/// The first day of the week that holds the first day of the month.
		/// </summary>
		protected virtual void CalcFirstVisibleDate(CalendarObjectInfoArgs info) {
			DateTime first = new DateTime(info.EditDate.Year, info.EditDate.Month, 1);
			int back = ((int)first.DayOfWeek - (int)info.DateFormat.FirstDayOfWeek + 7) % 7;
			info.FirstVisibleDate = first.AddDays(-back);
		}
		public override void DrawObject(ObjectInfoArgs e) {
			CalendarObjectInfoArgs info = (CalendarObjectInfoArgs)e;
			CreateBorderPainter().DrawObject(new BorderObjectInfoArgs(e.Cache, e.Bounds, info.CalendarStyle, null, e.State));
			info.CalendarStyle.FillRectangle(e.Cache, info.Content);
			DrawHeader(info);
			DrawContent(info);
		}
		protected virtual void DrawHeader(CalendarObjectInfoArgs info) {
			DrawHeaderButton(info);
			info.HeaderStyle.DrawString(info.Graphics, info.EditDate.ToString("Y", info.DateFormat), HeaderRect(info));
		}
		Rectangle HeaderRect(CalendarObjectInfoArgs info) { return new Rectangle(info.Content.X, info.Content.Y, info.Content.Width, info.HeaderHeight); }
		protected void DrawHeaderButton(CalendarObjectInfoArgs info) {
			Rectangle r = HeaderRect(info);
			info.HeaderStyle.FillRectangle(info.Cache, r);
			ControlPaint.DrawBorder3D(info.Graphics, r, Border3DStyle.RaisedInner);
		}
		protected void DrawUnderline(CalendarObjectInfoArgs info, int y) {
			using(Pen pen = new Pen(SystemColors.ControlDark, info.UnderlineHeight))
				info.Graphics.DrawLine(pen, info.Content.X + info.TextIndent, y, info.Content.Right - info.TextIndent, y);
		}
		protected virtual void DrawContent(CalendarObjectInfoArgs info) {
			DateTimeFormatInfo format = info.DateFormat;
			Rectangle numbers = info.MonthNumbersRect;
			ViewStyle style = info.CalendarStyle;
			for(int i = 0; i < 7; i ++) {
				Rectangle r = info.GetCellRect(i);
				r.Y = numbers.Y - info.CellSize.Height - info.UnderlineHeight;
				style.DrawString(info.Graphics, format.ShortestDayNames[((int)format.FirstDayOfWeek + i) % 7], r);
			}
			DrawUnderline(info, numbers.Y - 1);
			for(int i = 0; i < 42; i ++) {
				DateTime date = info.FirstVisibleDate.AddDays(i);
				Rectangle r = info.GetCellRect(i);
				if(info.ShowWeekNumbers && i % 7 == 0) {
					int week = format.Calendar.GetWeekOfYear(date, format.CalendarWeekRule, format.FirstDayOfWeek);
					using(Brush gray = new SolidBrush(SystemColors.GrayText))
						style.DrawString(info.Graphics, week.ToString(), new Rectangle(r.X - info.CellSize.Width, r.Y, r.Width, r.Height), gray);
				}
				if(date.Month == info.EditDate.Month && date.Year == info.EditDate.Year) DrawDayCell(info, date, r);
			}
		}
		protected virtual void DrawDayCell(CalendarObjectInfoArgs info, DateTime date, Rectangle r) {
			bool selected = info.SelectedDate is DateTime && ((DateTime)info.SelectedDate).Date == date;
			CustomDrawDayNumberCellEventArgs e = new CustomDrawDayNumberCellEventArgs(info.Graphics, r, date, info.CalendarStyle, selected);
			if(info.CustomDrawDayNumberCell != null) info.CustomDrawDayNumberCell(this, e);
			if(e.Handled) return;
			if(selected) info.Graphics.FillRectangle(SystemBrushes.Highlight, r);
			if(date == DateTime.Today) {
				using(Pen pen = new Pen(Color.Red)) info.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
			using(Brush fore = new SolidBrush(selected ? SystemColors.HighlightText : info.CalendarStyle.ForeColor))
				info.CalendarStyle.DrawString(info.Graphics, date.Day.ToString(), r, fore);
		}
	}
}
