/*
 * Layout state for the date editor's calendar, filled by the painter: header arrow and title
 * rectangles, title widths, button sizes and a ready flag. Hit testing checks the header
 * rectangles in a fixed order before the day grid. The size properties extend the base minimum
 * size by the header width and the button panel.
 */
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Calendar;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.ViewInfo {
	public class DateEditInfoArgs : CalendarObjectInfoArgs {
		DateEditCalendarBase calendar;
		Size todayButtonSize, clearButtonSize;
		public DateEditInfoArgs(DateEditCalendarBase calendar) {
			this.calendar = calendar;
			ShowWeekNumbers = calendar.ShowWeekNumbers;
			todayButtonSize = clearButtonSize = Size.Empty;
			DecMonth = IncMonth = DecYear = IncYear = EditMonth = EditYear = Rectangle.Empty;
			YearTitleWidth = MonthTitleWidth = 0;
			fIsReady = false;
		}
		public Rectangle DecMonth, IncMonth, DecYear, IncYear;
		public Rectangle EditMonth, EditYear;
		public int YearTitleWidth, MonthTitleWidth;
		public virtual DateEditHitInfoType GetInfoTypeByPoint(Point pt) {
			if(DecMonth.Contains(pt)) return DateEditHitInfoType.DecMonth;
			if(EditMonth.Contains(pt)) return DateEditHitInfoType.EditMonth;
			if(IncMonth.Contains(pt)) return DateEditHitInfoType.IncMonth;
			if(DecYear.Contains(pt)) return DateEditHitInfoType.DecYear;
			if(EditYear.Contains(pt)) return DateEditHitInfoType.EditYear;
			if(IncYear.Contains(pt)) return DateEditHitInfoType.IncYear;
			// A point off every header rectangle that maps to a non-empty date counts as a day
			// cell.
			bool isEmpty = false;
			GetDateByPoint(pt, ref isEmpty);
			if(!isEmpty) return DateEditHitInfoType.MonthNumber;
			return DateEditHitInfoType.Unknown;
		}
		public virtual DateEditHitInfo GetHitInfo(Point pt) {
			DateEditHitInfo res = new DateEditHitInfo(pt);
			res.InfoType = GetInfoTypeByPoint(pt);
			// The date is looked up again to fill HitDate; an empty date downgrades the hit to
			// Unknown.
			if(res.InfoType == DateEditHitInfoType.MonthNumber) { 
				bool isEmptyDate = false;
				res.HitDate = GetDateByPoint(pt, ref isEmptyDate);
				if(isEmptyDate) res.InfoType = DateEditHitInfoType.Unknown;
			}
			return res;
		}
		/// <summary>
		/// E.g. base 150x120, header 170 and a 30-pixel panel give 170x150.
		/// </summary>
		public override Size MinClientSize { get { return new Size(Math.Max(base.MinClientSize.Width, FullHeaderWidth), base.MinClientSize.Height + FullButtonsHeight); } }
		public virtual int FullButtonsHeight { get { 
				if(!Calendar.ShowClearButton && !Calendar.ShowTodayButton) return 0;
				// Zero when both buttons are hidden; otherwise the underline, the Today button
				// height and four text indents.
				return (UnderlineHeight + todayButtonSize.Height) + TextIndent*4;
			} 
		}
		/// <summary>
		/// Both title widths, plus four times the header text height and one indent.
		/// </summary>
		public virtual int FullHeaderWidth { get { return YearTitleWidth + MonthTitleWidth + 4*HeaderTextHeight + TextIndent; } }
		public Size TodayButtonSize { get { return todayButtonSize; } set { todayButtonSize = value; } }
		public Size ClearButtonSize { get { return clearButtonSize; } set { clearButtonSize = value; } }
		protected bool fIsReady;
		public bool IsReady { get { return fIsReady; } set { fIsReady = value; } }
		public DateEditCalendarBase Calendar { get { return calendar; } }
		public virtual int ButtonPanelTop { get { 
				// A large negative sentinel when both buttons are hidden.
				if(!Calendar.ShowClearButton && !Calendar.ShowTodayButton) return -10000;
				return MonthNumbersRect.Bottom + UnderlineHeight + TextIndent*3;
			} 
		}
		public override Rectangle MonthNumbersRect { get {
				Rectangle rect = base.MonthNumbersRect;
				// Centers the day grid under a wider header; e.g. base 150 and header 170 shift it
				// right by 10.
				if(base.MinClientSize.Width < FullHeaderWidth) rect.X += (FullHeaderWidth - base.MinClientSize.Width) / 2;
				return rect;
			} 
		}
	}
}
