/*
 * Holds the settings of a progress bar editor: integer range and step, indicator colors, title
 * display, view style and direction. Each setter ignores an unchanged value and otherwise calls
 * OnPropertiesChanged. Outside loading, Minimum and Maximum stay ordered because a new bound is
 * clamped to the other one, and a range change also tells the owning ProgressBarControl to clamp
 * its position again. ConvertValue and CheckValue are the conversion the control applies to every
 * position and edit value.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Design;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.Utils.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
public class RepositoryItemProgressBar : RepositoryItem {
	int _minimum, _maximum, _step;
	Color _startColor, _endColor;
	bool _showTitle;
	bool _percentView;
	ProgressViewStyle _progressViewStyle;
	ProgressKind _progressKind;
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Obsolete("You should remove the 'Properties.' string from the call!"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public new RepositoryItemProgressBar Properties { get { return this; } }
	[Browsable(false)]
	public override string EditorTypeName {
		get { return "ProgressBarControl"; }
	}
	public RepositoryItemProgressBar() {
		// Matches the DefaultValue(false) on AutoHeight.
		this.fAutoHeight = false;
		this._minimum = 0;
		this._maximum = 100;
		this._step = 10;
		this._startColor = SystemColors.Highlight;
		this._endColor = SystemColors.Highlight;
		this._showTitle = false;
		this._percentView = true;
		this._progressViewStyle = ProgressViewStyle.Broken;
		this._progressKind = ProgressKind.Horizontal;
	}
	protected override Utils.StyleDefaults[] GetStyleDefaults() {
		Utils.StyleDefaults[] styles = base.GetStyleDefaults();
		// The first style default gets centered horizontal alignment.
		styles[0].HAlignment = HorzAlignment.Center;
		return styles;
	}
	public override void Assign(RepositoryItem item) {
		RepositoryItemProgressBar prop = item as RepositoryItemProgressBar;
		// If the item is not a progress bar item, only the base settings are copied. The early
		// return still passes through finally, so EndUpdate always pairs with BeginUpdate.
		BeginUpdate();
		try {
			base.Assign(item);
			if(prop == null)
				return;
			// Fields are written directly, so the source's Minimum and Maximum are copied without
			// clamping and without notifying the owner edit.
			this._endColor = prop.EndColor;
			this._maximum = prop.Maximum;
			this._minimum = prop.Minimum;
			this._percentView = prop.PercentView;
			this._progressKind = prop.ProgressKind;
			this._progressViewStyle = prop.ProgressViewStyle;
			this._showTitle = prop.ShowTitle;
			this._startColor = prop.StartColor;
			this._step = prop.Step;
		}
		finally {
			EndUpdate();
		}
	}
	protected ProgressBarControl OwnerEdit { get { return base.OwnerEdit as ProgressBarControl; } }
	[DefaultValue(false), Description("Gets or sets a value specifying whether the progress bar's height is changed according to the size of its contents.")]
	public override bool AutoHeight {
		get { return base.AutoHeight; }
		set { base.AutoHeight = value; }
	}
	[DefaultValue(0), RefreshProperties(RefreshProperties.Repaint), Description("Gets or sets the control's minimum value.")]
	public int Minimum {
		get { return this._minimum; }
		set {
			// With Maximum 100, setting Minimum to 150 stores 100. While loading, the value is
			// kept as given, so serialized bounds may be set in either order.
			if(!IsLoading && value > Maximum) {
				value = Maximum;
			}
			if(Minimum == value) return;
			this._minimum = value;
			// The owner edit clamps its position before the general change notification runs.
			OnMinMaxChanged();
			OnPropertiesChanged();
		}
	}
	[DefaultValue(100), RefreshProperties(RefreshProperties.Repaint), Description("Gets or sets the control's maximum value.")]
	public int Maximum {
		get { return this._maximum; }
		set {
			// With Minimum 20, setting Maximum to 5 stores 20.
			if(!IsLoading && value < Minimum) {
				value = Minimum;
			}
			if(Maximum == value) return;
			this._maximum = value;
			OnMinMaxChanged();
			OnPropertiesChanged();
		}
	}
	[DefaultValue(10), Description("Gets or sets a value by which a call to the PerformStep method increases the control's current position.")]
	public int Step {
		get { return this._step; }
		set {
			if(Step == value) return;
			this._step = value;
			OnPropertiesChanged();
		}
	}
	/// <summary>
	/// Under the designer's ShouldSerialize convention, the color is written only when it differs
	/// from the constructor default SystemColors.Highlight.
	/// </summary>
	bool ShouldSerializeStartColor() {
		return StartColor != SystemColors.Highlight;
	}
	[Description("Gets or sets the indicator's starting color.")]
	public Color StartColor {
		get { return this._startColor; }
		set {
			if(StartColor == value) return;
			this._startColor = value;
			OnPropertiesChanged();
		}
	}
	bool ShouldSerializeEndColor() {
		return EndColor != SystemColors.Highlight;
	}
	[Description("Gets or sets the indicator's gradient fill end color.")]
	public Color EndColor {
		get { return this._endColor; }
		set {
			if(EndColor == value) return;
			this._endColor = value;
			OnPropertiesChanged();
		}
	}
	[DefaultValue(false), Description("Gets or sets a value specifying whether the text representing the progress bar's current position is displayed.")]
	public bool ShowTitle {
		get { return this._showTitle; }
		set {
			if(ShowTitle == value) return;
			this._showTitle = value;
			OnPropertiesChanged();
		}
	}
	[Description("Gets or sets a value specifying how the text representing the progress bar's current position is displayed."), DefaultValue(true)]
	public bool PercentView {
		get { return this._percentView; }
		set {
			if(PercentView == value) return;
			this._percentView = value;
			OnPropertiesChanged();
		}
	}
	[Description("Gets or sets a value specifying the indicator's appearance."), DefaultValue(ProgressViewStyle.Broken)]
	public ProgressViewStyle ProgressViewStyle {
		get { return this._progressViewStyle; }
		set {
			if(ProgressViewStyle == value) return;
			this._progressViewStyle = value;
			OnPropertiesChanged();
		}
	}
	[DefaultValue(ProgressKind.Horizontal), Description("Gets or sets a value specifying the indicator's direction.")]
	public ProgressKind ProgressKind {
		get { return this._progressKind; }
		set {
			if(ProgressKind == value) return;
			this._progressKind = value;
			OnPropertiesChanged();
		}
	}
	/// <summary>
	/// Any conversion failure, such as DBNull, a non-numeric string or an Int32 overflow, falls
	/// back to Minimum. "abc" gives Minimum, and "250" with Maximum 100 gives 100.
	/// </summary>
	protected internal virtual int ConvertValue(object val) {
		try {
			return CheckValue(Convert.ToInt32(val));
		}
		catch {}
		return Minimum;
	}
	/// <summary>
	/// Minimum is applied first and Maximum last, so if the bounds are crossed during loading,
	/// Maximum wins. With 0..100, -5 becomes 0.
	/// </summary>
	protected internal virtual int CheckValue(int val) {
		val = Math.Max(val, Minimum);
		val = Math.Min(val, Maximum);
		return val;
	}
	protected virtual void OnMinMaxChanged() {
		// OwnerEdit is null when the item is not attached to a ProgressBarControl, so only the
		// item itself changes.
		if(OwnerEdit != null)
			OwnerEdit.OnMinMaxChanged();
	}
}
}
