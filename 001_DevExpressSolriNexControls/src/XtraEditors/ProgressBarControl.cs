/*
 * Progress bar editor whose value is an int position held in the repository item's
 * Minimum..Maximum range. Every EditValue assignment goes through ConvertCheckValue, and Position,
 * PerformStep, Increment and Decrement all write through EditValue. When the item's range changes,
 * it calls OnMinMaxChanged so the current position is clamped again.
 */
using System;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
namespace DevExpress.SolriNex.Controls.XtraEditors {
[ToolboxItem(true) ]
public class ProgressBarControl : BaseEdit {
	public ProgressBarControl() {
		TabStop = false;
		// Starts at 0, which matches the default Minimum of the repository item.
		fOldEditValue = fEditValue = 0;
	}
	[Description("Gets the editor's class name.")]
	public override string EditorTypeName { get { return "ProgressBarControl"; } }
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets an object containing properties, methods and events specific to progress bar controls."), Category("Properties")]
	public new  RepositoryItemProgressBar Properties { get { return base.Properties as RepositoryItemProgressBar; } }
	[DefaultValue(0), Browsable(false)]
	public override object EditValue {
		get { return base.EditValue; }
		set {
			base.EditValue = ConvertCheckValue(value);
		}
	}
	[DefaultValue(0), RefreshProperties(RefreshProperties.Repaint), Description("Gets or sets progress bar position."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual int Position {
		// A null EditValue gives Convert.ToInt32 a result of 0, which is then clamped; with
		// Minimum 20 the position reads 20.
		get { return Properties.ConvertValue(EditValue); }
		set {
			EditValue = Properties.CheckValue(value);
		}
	}
	protected virtual object ConvertCheckValue(object val) {
		// Null and DBNull are stored as they are, without conversion or clamping.
		if(val == null || val is DBNull) return val;
		return Properties.ConvertValue(val);
	}
	public virtual void PerformStep() {
		// The sum is clamped through the Position setter. For example, position 95 plus step 10
		// gives 105, which Maximum 100 cuts to 100.
		Position = Position + Properties.Step;
	}
	public void Increment(int val) {
		Position = Position + val;
	}
	public void Decrement(int val) {
		Position = Position - val;
	}
	protected internal virtual void OnMinMaxChanged() {
		// During loading the bounds may arrive in any order, so the position is not clamped until
		// loading ends.
		if(IsLoading)
			return;
		Position = Properties.CheckValue(Position);
	}
}
[ToolboxItem(false), Obsolete("You should use the 'ProgressBarControl' control instead of 'ProgressBar'")]
public class ProgressBar : ProgressBarControl {
	public ProgressBar() {
	}
}
}
