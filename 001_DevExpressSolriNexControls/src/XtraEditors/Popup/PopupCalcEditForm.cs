/*
 * Runs a four-function calculator inside a popup. A grid of CalculatorButton controls is built
 * from layout, and both their clicks and the keys passed to ProcessKeyDown and ProcessKeyPress go
 * to Process. Process hands each key to ProcessCore under a guard that turns arithmetic failures
 * into the Error status. ProcessCore keeps its state in displayText, the number being typed, and
 * in accumulator, pendingOperation, lastResult and newEntry, which SetResult and the operator keys
 * update together. Each show resets that state from the editor's Value, and ResultValue is what
 * the editor reads back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;

namespace DevExpress.SolriNex.Controls.XtraEditors.Popup {
	/// <summary>
	/// The calculator of a CalcEdit. It starts from the editor's Value; buttons and keys enter
	/// numbers and apply operators in the order typed; results are shown rounded to
	/// Properties.Precision, which is also the ResultValue the editor takes. Division by zero, the
	/// root of a negative number and overflow set the Error status until Clear.
	/// </summary>
	[ToolboxItem(false)]
	public class PopupCalcEditForm : CustomBlobPopupForm {
		/// <summary>
		/// Button size and gap are in pixels; MaxDigits caps the typed text in characters, sign and
		/// separator included.
		/// </summary>
		const int ButtonWidth = 36, ButtonHeight = 26, Gap = 3, MaxDigits = 28;
		/// <summary>
		/// Rows and columns of the button grid. None leaves an empty cell, and column 0 holds the
		/// memory keys.
		/// </summary>
		static readonly CalcButtonType[,] layout = {
			{ CalcButtonType.None, CalcButtonType.None, CalcButtonType.None, CalcButtonType.Back, CalcButtonType.ClearEntry, CalcButtonType.Clear },
			{ CalcButtonType.MC, CalcButtonType.D7, CalcButtonType.D8, CalcButtonType.D9, CalcButtonType.Div, CalcButtonType.Sqrt },
			{ CalcButtonType.MR, CalcButtonType.D4, CalcButtonType.D5, CalcButtonType.D6, CalcButtonType.Mul, CalcButtonType.Percent },
			{ CalcButtonType.MS, CalcButtonType.D1, CalcButtonType.D2, CalcButtonType.D3, CalcButtonType.Sub, CalcButtonType.Reciprocal },
			{ CalcButtonType.MAdd, CalcButtonType.D0, CalcButtonType.Sign, CalcButtonType.Point, CalcButtonType.Add, CalcButtonType.Equal }
		};
		/// <summary>
		/// Parallel to layout, with null where layout has None.
		/// </summary>
		CalculatorButton[,] buttons;
		string displayText;
		/// <summary>
		/// accumulator is the left operand of pendingOperation. lastResult is the last value passed
		/// to SetResult, kept unrounded while the display is rounded.
		/// </summary>
		decimal accumulator, memory, lastResult;
		CalcButtonType pendingOperation;
		/// <summary>
		/// True after a result is shown, so the next digit starts a new number instead of
		/// appending.
		/// </summary>
		bool newEntry;
		CalcStatus status;
		public PopupCalcEditForm(CalcEdit ownerEdit) : base(ownerEdit) {
			buttons = new CalculatorButton[layout.GetLength(0), layout.GetLength(1)];
			for(int row = 0; row < layout.GetLength(0); row ++)
				for(int col = 0; col < layout.GetLength(1); col ++) {
					if(layout[row, col] == CalcButtonType.None) continue;
					CalculatorButton b = new CalculatorButton();
					b.ButtonType = layout[row, col];
					b.Text = GetButtonText(b.ButtonType);
					b.Style.HAlignment = HorzAlignment.Center;
					// Digits, point and sign are blue; memory, clear and operator keys are red.
					b.Style.ForeColor = col == 0 || row == 0 || !IsDigit(b.ButtonType) && b.ButtonType != CalcButtonType.Point && b.ButtonType != CalcButtonType.Sign ? Color.Red : Color.Blue;
					b.Click += new EventHandler(OnCalcButtonClick);
					buttons[row, col] = b;
					Controls.Add(b);
				}
			Reset(OwnerEdit.Value);
		}
		protected override PopupBaseFormViewInfo CreateViewInfo() { return new PopupCalcEditFormViewInfo(this); }
		protected override PopupBaseFormPainter CreatePainter() { return new PopupCalcEditFormPainter(); }
		public new PopupCalcEditFormViewInfo ViewInfo { get { return base.ViewInfo as PopupCalcEditFormViewInfo; } }
		public new CalcEdit OwnerEdit { get { return base.OwnerEdit as CalcEdit; } }
		public new RepositoryItemCalcEdit Properties { get { return OwnerEdit.Properties; } }
		public string DisplayText { get { return displayText; } }
		public CalcStatus Status { get { return status; } }
		public override bool AllowSizing { get { return false; } }
		/// <summary>
		/// The current number rounded to Precision; the editor's Value when in error.
		/// </summary>
		public override object ResultValue {
			get {
				if(status == CalcStatus.Error) return OwnerEdit.EditValue;
				return Properties.CheckMaxFractionLength(CurrentValue);
			}
		}
		static string GetButtonText(CalcButtonType type) {
			// Relies on D0 to D9 being consecutive enum values, as IsDigit and ProcessKeyPress
			// also do.
			if(IsDigit(type)) return ((int)type - (int)CalcButtonType.D0).ToString();
			switch(type) {
				case CalcButtonType.Point: return CalcEdit.DecimalSeparator;
				case CalcButtonType.Add: return "+";
				case CalcButtonType.Sub: return "-";
				case CalcButtonType.Mul: return "*";
				case CalcButtonType.Div: return "/";
				case CalcButtonType.Equal: return "=";
				case CalcButtonType.Percent: return "%";
				case CalcButtonType.Sqrt: return "sqrt";
				case CalcButtonType.Reciprocal: return "1/x";
				case CalcButtonType.Sign: return "+/-";
				case CalcButtonType.Clear: return "C";
				case CalcButtonType.ClearEntry: return "CE";
				case CalcButtonType.Back: return "Back";
				case CalcButtonType.MAdd: return "M+";
			}
			// MC, MR and MS show their enum names.
			return type.ToString();
		}
		static bool IsDigit(CalcButtonType type) { return type >= CalcButtonType.D0 && type <= CalcButtonType.D9; }
		protected override Size MinContentSize {
			// Six 36-pixel columns with 3-pixel gaps give 231 pixels plus the indents; the extra
			// MemBtnIndent separates the memory column.
			get { return new Size(layout.GetLength(1) * (ButtonWidth + Gap) - Gap + 2 * ViewInfo.CalcBtnIndent + ViewInfo.MemBtnIndent, layout.GetLength(0) * (ButtonHeight + Gap) - Gap + 2 * ViewInfo.CalcBtnIndent); }
		}
		/// <summary>
		/// Skips the sizeable base's remembered size, so the popup is always sized from the grid
		/// and the editor's width.
		/// </summary>
		public override Size CalcFormSize() {
			Size size = ViewInfo.CalcSizeByContentSize(MinContentSize);
			size.Width = Math.Max(size.Width, OwnerEdit.Width);
			return size;
		}
		protected override void UpdateControlPositions() {
			base.UpdateControlPositions();
			// buttons is still null while the base constructors run.
			if(buttons == null) return;
			Rectangle r = ViewInfo.ContentRect;
			int indent = ViewInfo.CalcBtnIndent, cols = layout.GetLength(1);
			// Centres the grid when the content is wider than its minimum; 40 extra pixels shift
			// it right by 20.
			int x0 = r.X + indent + Math.Max(0, r.Width - MinContentSize.Width) / 2;
			for(int row = 0; row < layout.GetLength(0); row ++)
				for(int col = 0; col < cols; col ++) {
					if(buttons[row, col] == null) continue;
					int x = x0 + col * (ButtonWidth + Gap) + (col > 0 ? ViewInfo.MemBtnIndent : 0);
					buttons[row, col].Bounds = new Rectangle(x, r.Y + indent + row * (ButtonHeight + Gap), ButtonWidth, ButtonHeight);
				}
		}
		public override void ShowPopupForm() {
			// Each show drops any pending operation or error and starts from the editor's current
			// Value; memory is kept.
			Reset(OwnerEdit.Value);
			base.ShowPopupForm();
		}
		void Reset(decimal value) {
			status = CalcStatus.Ok;
			accumulator = 0;
			pendingOperation = CalcButtonType.None;
			SetResult(value);
		}
		void OnCalcButtonClick(object sender, EventArgs e) {
			Process(((CalculatorButton)sender).ButtonType);
		}
		public override void ProcessKeyDown(KeyEventArgs e) {
			switch(e.KeyData) {
				// Enter computes the result but leaves Handled false, unlike Back, Delete and F9.
				case Keys.Enter: Process(CalcButtonType.Equal); return;
				case Keys.Back: Process(CalcButtonType.Back); break;
				case Keys.Delete: Process(CalcButtonType.ClearEntry); break;
				case Keys.F9: Process(CalcButtonType.Sign); break;
				default: return;
			}
			e.Handled = true;
		}
		public override void ProcessKeyPress(KeyPressEventArgs e) {
			CalcButtonType type = CalcButtonType.None;
			char c = e.KeyChar;
			if(c >= '0' && c <= '9') type = (CalcButtonType)((int)CalcButtonType.D0 + c - '0');
			else if(c == '.' || c == ',' || CalcEdit.DecimalSeparator.IndexOf(c) >= 0) type = CalcButtonType.Point;
			else {
				switch(c) {
					case '+': type = CalcButtonType.Add; break;
					case '-': type = CalcButtonType.Sub; break;
					case '*': type = CalcButtonType.Mul; break;
					case '/': type = CalcButtonType.Div; break;
					case '=': type = CalcButtonType.Equal; break;
					case '%': type = CalcButtonType.Percent; break;
					case '@': type = CalcButtonType.Sqrt; break;
					case 'r': case 'R': type = CalcButtonType.Reciprocal; break;
					// Escape, like any unmapped character, is left unhandled.
					case '\u001b': return;
				}
			}
			if(type == CalcButtonType.None) return;
			Process(type);
			e.Handled = true;
		}
		/// <summary>
		/// Applies one calculator key and shows the new number in the editor.
		/// </summary>
		public virtual void Process(CalcButtonType type) {
			// In error, only C and CE have any effect.
			if(status == CalcStatus.Error && type != CalcButtonType.Clear && type != CalcButtonType.ClearEntry) return;
			try {
				ProcessCore(type);
			} catch(Exception e) {
				// Only arithmetic failures become the Error status: overflow, division by zero, or
				// a square root of a negative number. Any other exception propagates.
				if(!(e is OverflowException || e is DivideByZeroException || e is ArgumentException)) throw;
				status = CalcStatus.Error;
				displayText = "Error";
			}
			OwnerEdit.LayoutChanged();
		}
		decimal CurrentValue {
			// Chained operations continue from the unrounded lastResult, while a typed number is
			// parsed from the display.
			get { return newEntry ? lastResult : decimal.Parse(displayText, NumberStyles.Number, CultureInfo.CurrentCulture); }
		}
		void SetResult(decimal value) {
			lastResult = value;
			displayText = Properties.CheckMaxFractionLength(value).ToString(CultureInfo.CurrentCulture);
			// Trims trailing zeros and a bare separator, so 2.50 shows as "2.5" and 3.00 as "3". A
			// value without a separator, such as 100, keeps its zeros.
			if(displayText.IndexOf(CalcEdit.DecimalSeparator) >= 0) displayText = displayText.TrimEnd('0').TrimEnd(CalcEdit.DecimalSeparator.ToCharArray());
			newEntry = true;
		}
		void ProcessCore(CalcButtonType type) {
			if(IsDigit(type)) {
				string digit = ((int)type - (int)CalcButtonType.D0).ToString();
				// A leading "0" is replaced instead of extended.
				if(newEntry || displayText == "0") displayText = digit;
				else if(displayText.Length < MaxDigits) displayText += digit;
				newEntry = false;
				return;
			}
			switch(type) {
				case CalcButtonType.Point:
					// A point right after a result starts "0."; a second point in the same number
					// is ignored.
					if(newEntry) displayText = "0";
					if(displayText.IndexOf(CalcEdit.DecimalSeparator) < 0) displayText += CalcEdit.DecimalSeparator;
					newEntry = false;
					break;
				case CalcButtonType.Add:
				case CalcButtonType.Sub:
				case CalcButtonType.Mul:
				case CalcButtonType.Div:
					// Operators run left to right with no precedence, so "2 + 3 * 4 =" gives 20.
					// Pressing two operators in a row only replaces the pending one, because
					// newEntry skips the calculation.
					SetResult(pendingOperation != CalcButtonType.None && !newEntry ? Calculate(accumulator, CurrentValue, pendingOperation) : CurrentValue);
					accumulator = lastResult;
					pendingOperation = type;
					break;
				case CalcButtonType.Equal:
					// With no new number typed, CurrentValue is the accumulator, so "5 + =" gives
					// 10. Clearing the pending operation makes a repeated "=" do nothing.
					if(pendingOperation != CalcButtonType.None) SetResult(Calculate(accumulator, CurrentValue, pendingOperation));
					pendingOperation = CalcButtonType.None;
					break;
				// Takes a percent of the accumulator: "200 + 10 %" shows 20, and "=" then gives
				// 220.
				case CalcButtonType.Percent: SetResult(accumulator * CurrentValue / 100); break;
				case CalcButtonType.Sqrt:
					if(CurrentValue < 0) throw new ArgumentException();
					// Goes through double, so the root has double's precision.
					SetResult((decimal)Math.Sqrt((double)CurrentValue));
					break;
				// 1/0 throws DivideByZeroException, which sets the Error status.
				case CalcButtonType.Reciprocal: SetResult(1 / CurrentValue); break;
				case CalcButtonType.Sign:
					// Negates a shown result; while typing, it toggles the leading minus in the
					// text.
					if(newEntry) SetResult(-CurrentValue);
					else displayText = displayText.StartsWith("-") ? displayText.Substring(1) : "-" + displayText;
					break;
				// C also clears the pending operation. CE only zeroes the current number and the
				// error, keeping the accumulator and pending operation; memory survives both.
				case CalcButtonType.Clear: Reset(0); break;
				case CalcButtonType.ClearEntry:
					status = CalcStatus.Ok;
					SetResult(0);
					break;
				case CalcButtonType.Back:
					if(newEntry) break;
					// Works only while typing. "-5" becomes "-" and then "0", and "-0" or a single
					// character becomes "0".
					displayText = displayText.Length > 1 && displayText != "-0" ? displayText.Substring(0, displayText.Length - 1) : "0";
					if(displayText == "-") displayText = "0";
					break;
				case CalcButtonType.MC: memory = 0; break;
				case CalcButtonType.MR: SetResult(memory); break;
				case CalcButtonType.MS:
					// Commits the typed number first, so the next digit starts a new entry.
					SetResult(CurrentValue);
					memory = lastResult;
					break;
				case CalcButtonType.MAdd:
					SetResult(CurrentValue);
					memory += lastResult;
					break;
			}
		}
		static decimal Calculate(decimal a, decimal b, CalcButtonType operation) {
			switch(operation) {
				case CalcButtonType.Add: return a + b;
				case CalcButtonType.Sub: return a - b;
				case CalcButtonType.Mul: return a * b;
				case CalcButtonType.Div: return a / b;
			}
			// Any other operation leaves the right operand unchanged.
			return b;
		}
	}
}
