using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// Settings of a text editor with buttons beside the text: the buttons and their border style.
	/// A click on a button raises ButtonClick.
	/// </summary>
	public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
		static readonly object buttonClick = new object();
		EditorButtonCollection buttons;
		BorderStyles buttonsStyle;
		MaskProperties maskData;
		public RepositoryItemButtonEdit() {
			buttonsStyle = BorderStyles.Default;
			maskData = new MaskProperties();
			buttons = new EditorButtonCollection();
			buttons.CollectionChanged += new CollectionChangeEventHandler(OnButtonsChanged);
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemButtonEdit source = item as RepositoryItemButtonEdit;
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null) return;
				buttonsStyle = source.ButtonsStyle;
				Buttons.Assign(source.Buttons);
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "ButtonEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EditorButtonCollection Buttons { get { return buttons; } }
		[DefaultValue(BorderStyles.Default)]
		public BorderStyles ButtonsStyle {
			get { return buttonsStyle; }
			set {
				if(buttonsStyle == value) return;
				buttonsStyle = value;
				OnPropertiesChanged();
			}
		}
		[Browsable(false)]
		public MaskProperties MaskData { get { return maskData; } }
		void OnButtonsChanged(object sender, CollectionChangeEventArgs e) { OnPropertiesChanged(); }
		public event ButtonPressedEventHandler ButtonClick {
			add { Events.AddHandler(buttonClick, value); }
			remove { Events.RemoveHandler(buttonClick, value); }
		}
		protected internal virtual void RaiseButtonClick(ButtonPressedEventArgs e) {
			ButtonPressedEventHandler handler = (ButtonPressedEventHandler)Events[buttonClick];
			if(handler != null) handler(GetEventSender(), e);
		}
	}
	/// <summary>
	/// Settings of an editor with a popup window: its border, the keys the editor takes while it is
	/// open (NeededKeys), and the parse and format hooks of its value. The drop-down button comes
	/// first among the buttons.
	/// </summary>
	public class RepositoryItemPopupBase : RepositoryItemButtonEdit {
		static readonly object parseEditValue = new object(), formatEditValue = new object();
		PopupBorderStyles popupBorderStyle;
		Hashtable neededKeys;
		public RepositoryItemPopupBase() {
			popupBorderStyle = PopupBorderStyles.Default;
			neededKeys = new Hashtable();
			InitializePopupKeys();
			Buttons.Add(new EditorButton(ButtonPredefines.Combo));
		}
		public override void Assign(RepositoryItem item) {
			RepositoryItemPopupBase source = item as RepositoryItemPopupBase;
			BeginUpdate();
			try {
				base.Assign(item);
				if(source == null) return;
				popupBorderStyle = source.PopupBorderStyle;
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "PopupBaseEdit"; } }
		[DefaultValue(PopupBorderStyles.Default)]
		public PopupBorderStyles PopupBorderStyle {
			get { return popupBorderStyle; }
			set {
				if(popupBorderStyle == value) return;
				popupBorderStyle = value;
				OnPropertiesChanged();
			}
		}
		/// <summary>
		/// Typed characters reach the text while the popup is open.
		/// </summary>
		protected internal virtual bool AllowInputOnOpenPopup { get { return true; } }
		/// <summary>
		/// Closing the popup by its drop-down button drops what the popup holds.
		/// </summary>
		protected internal virtual bool CancelPopupInputOnButtonClose { get { return false; } }
		protected Hashtable NeededKeys { get { return neededKeys; } }
		protected virtual void InitializePopupKeys() {
			Keys[] keys = new Keys[] { Keys.Escape, Keys.Up, Keys.Down, Keys.PageUp, Keys.PageDown, Keys.F4, Keys.Down | Keys.Alt, Keys.Up | Keys.Alt };
			foreach(Keys k in keys) NeededKeys[k] = k;
		}
		/// <summary>
		/// F4 and Alt+Down open the popup; while it is open the editor takes NeededKeys.
		/// </summary>
		protected internal override bool IsNeededKey(Keys keyData) {
			PopupBaseEdit edit = OwnerEdit as PopupBaseEdit;
			if(edit != null && edit.IsPopupOpen) return NeededKeys.ContainsKey(keyData);
			return keyData == Keys.F4 || keyData == (Keys.Down | Keys.Alt) || base.IsNeededKey(keyData);
		}
		public event ConvertEditValueEventHandler ParseEditValue {
			add { Events.AddHandler(parseEditValue, value); }
			remove { Events.RemoveHandler(parseEditValue, value); }
		}
		public event ConvertEditValueEventHandler FormatEditValue {
			add { Events.AddHandler(formatEditValue, value); }
			remove { Events.RemoveHandler(formatEditValue, value); }
		}
		protected internal ConvertEditValueEventArgs DoParseEditValue(object val) { return RaiseConvert(parseEditValue, val); }
		protected internal ConvertEditValueEventArgs DoFormatEditValue(object val) { return RaiseConvert(formatEditValue, val); }
		ConvertEditValueEventArgs RaiseConvert(object key, object val) {
			ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(val);
			ConvertEditValueEventHandler handler = (ConvertEditValueEventHandler)Events[key];
			if(handler != null) handler(GetEventSender(), e);
			return e;
		}
	}
}
