/*
 * Settings for CalcEdit: a close-button flag and a precision, each raising OnPropertiesChanged
 * only on a real change. GetDisplayText rounds decimal values to Precision when there is no owner
 * editor or its popup is closed. While the popup is open, it shows the popup's own text and
 * appends the current culture's decimal separator if the text lacks one, unless the popup is in
 * error. Assign copies both settings inside a BeginUpdate/EndUpdate pair.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Popup;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	public class RepositoryItemCalcEdit : RepositoryItemPopupBase {
		bool showCloseButton;
		int precision;
		public RepositoryItemCalcEdit() {
			showCloseButton = false;
			precision = 6;
		}

		[ 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Obsolete( "You should remove the 'Properties.' string from the call!")]
		public RepositoryItemCalcEdit Properties { get { return this; } }
		[Browsable(false)]
		public new CalcEdit OwnerEdit { get { return base.OwnerEdit as CalcEdit; } }
		[Browsable(false)]
		public override string EditorTypeName { get { return "CalcEdit"; } }
		[Browsable(false)]
		public override HorzAlignment DefaultAlignment { get { return HorzAlignment.Far; } }
		[DefaultValue(false), Description("Gets or sets the value indicating whether the close button should be displayed in the dropdown window.")]
		public bool ShowCloseButton {
			get { return showCloseButton; }
			set {
				if(ShowCloseButton == value) return;
				showCloseButton = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(6), Description("Gets or sets the maximum number of digits displayed to the right of the decimal point.")]
		public int Precision {
			get { return precision; }
			set {
				// Values outside 2..28 are ignored and the old precision is kept; 28 is the
				// largest scale a decimal supports.
				if(value < 2 || value > 28) return;
				precision = value;
				OnPropertiesChanged();
			}
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemCalcEdit source = item as RepositoryItemCalcEdit;
			BeginUpdate();
			try {
				base.Assign(item);
				// For a source of another type only the base settings are copied, and EndUpdate
				// still runs through finally. The fields are set directly, skipping the range
				// check and the per-property notifications.
				if(source == null) return;
				precision = source.Precision;
				showCloseButton = source.ShowCloseButton;
			}
			finally {
				EndUpdate();    
			}
		}
		protected override internal bool AllowInputOnOpenPopup { get { return false;  } }
		protected internal override string GetDisplayText(FormatInfo format, object editValue) {
			if(OwnerEdit == null) {
				if(editValue is decimal)
					return base.GetDisplayText(format, CheckMaxFractionLength((decimal)editValue));
				else
					return base.GetDisplayText(format, editValue);    
			}
			if(!OwnerEdit.IsPopupOpen) {
				if(editValue is decimal)
					return base.GetDisplayText(format, CheckMaxFractionLength((decimal)editValue));
				else
					return base.GetDisplayText(format, editValue);   
			}
			if(OwnerEdit.PopupForm.Status == CalcStatus.Error) 
				return OwnerEdit.PopupForm.DisplayText;
			// With "." as the separator, the popup text "12" is shown as "12." and "12.5" is shown
			// unchanged.
			if(OwnerEdit.PopupForm.DisplayText.IndexOf(CalcEdit.DecimalSeparator) == -1)
				return OwnerEdit.PopupForm.DisplayText + CalcEdit.DecimalSeparator;
			return OwnerEdit.PopupForm.DisplayText;
		}
		protected internal virtual decimal CheckMaxFractionLength(decimal num) {
			// Decimal.Round rounds midpoints to even, so with Precision 2, 1.005 gives 1.00 and
			// 1.015 gives 1.02.
			return Decimal.Round(num, Precision);
		}
		protected override void InitializePopupKeys() {
			base.InitializePopupKeys();    
			// Return and Ctrl+Enter are added to the keys the open popup must receive.
			NeededKeys[Keys.Return] = Keys.Return;
			NeededKeys[Keys.Enter | Keys.Control] = Keys.Enter | Keys.Control;
		}
	}
}
