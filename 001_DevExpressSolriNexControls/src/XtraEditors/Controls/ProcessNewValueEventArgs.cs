/*
 * Passes a display value to handlers, which may replace it and set Handled to report that they
 * dealt with it; Handled starts false.
 */
namespace DevExpress.SolriNex.Controls.XtraEditors.Controls {
	using System;

	public class ProcessNewValueEventArgs : EventArgs {
		private object displayValue;
		private bool handled;
		public ProcessNewValueEventArgs(object displayValue) {
			this.displayValue = displayValue;
			handled = false;
		}
		public object DisplayValue {
			get { return displayValue; }
			set { displayValue = value; }
		}
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
	}
}
