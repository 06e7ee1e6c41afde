/*
 * Lays out and draws the date editor's calendar. Bounds calculation sizes the Today and Clear
 * buttons and marks the info args ready. Element sizing measures the header titles. Drawing adds
 * an underline above the button panel, plus a header with month and year text between four arrows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Calendar;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;

namespace DevExpress.SolriNex.Controls.XtraEditors.Drawing {
	public class DateEditPainter : CalendarBasePainter {
		protected ScrollBarArrowPainter fArrowPainter;
		DateEditCalendarBase calendar;
		public DateEditPainter(DateEditCalendarBase calendar) : base(calendar.LookAndFeel) {
			this.calendar = calendar;
			fArrowPainter = new ScrollBarArrowPainter();
			CalcCurrentMonth = true;
		}
		public DateEditCalendarBase Calendar { get { return calendar; } }
		protected virtual ObjectPainter ArrowPainter { get { return fArrowPainter; } }
		/// <summary>
		/// Assumes e is a DateEditInfoArgs. Button sizes are filled in before the base bounds, and
		/// IsReady is set only after the base returns.
		/// </summary>
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
			DateEditInfoArgs info = e as DateEditInfoArgs;
			CalcButtonSize(info);
			Rectangle rect = base.CalcObjectBounds(e);
			info.IsReady = true;
			return rect;
		}
		protected override BorderPainter CreateBorderPainter() {
			if(Calendar == null) return base.CreateBorderPainter();
			return BorderHelper.GetPainter(Calendar.BorderStyle, LookAndFeel);
		}
		/// <summary>
		/// Set true by the constructor; while false, CalcFirstVisibleDate leaves the first visible
		/// date unchanged.
		/// </summary>
		public bool CalcCurrentMonth;
		protected override void CalcElementSize(CalendarObjectInfoArgs info) {
			base.CalcElementSize(info);
			DateEditInfoArgs args = info as DateEditInfoArgs;
			// Measured once, from the year of DateTime.MaxValue in the current format plus 4
			// pixels; a nonzero width is kept on later passes.
			if(args.YearTitleWidth == 0) args.YearTitleWidth = args.HeaderStyle.CalcTextSize(args.Graphics, DateTime.MaxValue.ToString("yyyy", args.DateFormat), 0).ToSize().Width + 4;
			// The widest month name plus 4 wins; e.g. names measuring 40 and 62 give 66.
			if(args.MonthTitleWidth == 0) {
				for(int i = 0; i < args.DateFormat.MonthNames.Length; i ++) {
					args.MonthTitleWidth = Math.Max(args.MonthTitleWidth, args.HeaderStyle.CalcTextSize(args.Graphics, args.DateFormat.MonthNames[i], 0).ToSize().Width + 4);
				}
			}
			CalcButtonSize(args);
		}
		protected virtual void CalcButtonSize(DateEditInfoArgs args) {
			Size size;
			if(args.ClearButtonSize.IsEmpty) args.ClearButtonSize = args.Calendar.ClearButton.CalcBestFit(args.Graphics);
			if(args.TodayButtonSize.IsEmpty) args.TodayButtonSize = args.Calendar.TodayButton.CalcBestFit(args.Graphics);
			// Both buttons get the larger width and height of the two, with width at least 70;
			// e.g. 50x20 and 60x22 become 70x22. Both sizes are then non-empty, so later calls
			// skip the best-fit measurement.
			size = new Size(Math.Max(args.ClearButtonSize.Width, args.TodayButtonSize.Width), Math.Max(args.ClearButtonSize.Height, args.TodayButtonSize.Height));
			size.Width = Math.Max(size.Width, 70);
			args.ClearButtonSize = args.TodayButtonSize = size;
		}
		protected override void CalcFirstVisibleDate(CalendarObjectInfoArgs info) {
			if(!CalcCurrentMonth) return;
			base.CalcFirstVisibleDate(info);
		}
		protected override void DrawContent(CalendarObjectInfoArgs info) {
			base.DrawContent(info);
			DateEditInfoArgs args = info as DateEditInfoArgs;
			// The underline sits FullButtonsHeight above the bottom of the minimum client area.
			if(args.Calendar.ShowClearButton || args.Calendar.ShowTodayButton) DrawUnderline(args, args.Content.Top + args.MinClientSize.Height - args.FullButtonsHeight); 
		}
		protected override void DrawHeader(CalendarObjectInfoArgs info) {
			DrawHeaderButton(info);
			DateEditInfoArgs args = info as DateEditInfoArgs;
			args.HeaderStyle.DrawString(args.Graphics, args.EditDate.ToString("MMMM", args.DateFormat), args.EditMonth);
			args.HeaderStyle.DrawString(args.Graphics, args.EditDate.ToString("yyyy", args.DateFormat), args.EditYear);
			// One args object is reused for all four arrows, drawn in Normal state: Left for the
			// decrements, then Right for the increments.
			ScrollBarArrowArgs arrowArgs = new ScrollBarArrowArgs(args.Cache, args.DecMonth, ObjectState.Normal, ScrollButton.Left);
			ArrowPainter.DrawObject(arrowArgs);
			arrowArgs.Bounds = args.DecYear;
			ArrowPainter.DrawObject(arrowArgs);
			arrowArgs.Bounds = args.IncMonth; arrowArgs.ScrollButton = ScrollButton.Right;
			ArrowPainter.DrawObject(arrowArgs);
			arrowArgs.Bounds = args.IncYear;
			ArrowPainter.DrawObject(arrowArgs);
		}
	}
}
