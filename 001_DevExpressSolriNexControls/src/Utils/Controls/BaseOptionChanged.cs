using System;

namespace DevExpress.SolriNex.Controls.Utils.Controls {
	/// <summary>
	/// One option of an options object changed from OldValue to NewValue.
	/// </summary>
	public class BaseOptionChangedEventArgs : EventArgs {
		string name;
		object oldValue, newValue;
		public BaseOptionChangedEventArgs(string name, object oldValue, object newValue) {
			this.name = name;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
		public string Name { get { return name; } }
		public object OldValue { get { return oldValue; } }
		public object NewValue { get { return newValue; } }
	}
	public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);
}
