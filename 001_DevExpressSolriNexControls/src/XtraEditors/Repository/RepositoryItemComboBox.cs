/*
 * Holds the settings that a combo box editor and an image combo box editor read: the item list,
 * the search and stepping flags, the drop-down size and three events. The constructor builds the
 * item collection through the virtual CreateItemCollection, so the image subclass gets its own
 * collection type while both classes share one field. Each change to that collection passes
 * through OnItemsChanged to OnPropertiesChanged. Assign copies settings from another item of the
 * same kind between BeginUpdate and EndUpdate, and the subclass calls the base Assign first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;

namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
	/// <summary>
	/// Settings of a combo box: its Items, the incremental search (AutoComplete, case), how the
	/// value steps (double-click, Ctrl with the arrows), the drop-down rows and their drawing.
	/// </summary>
	public class RepositoryItemComboBox : RepositoryItemPopupBase {
		/// <summary>
		/// The three keys are static, so every instance files its handlers in its own Events list
		/// under the same keys; lookup goes by reference.
		/// </summary>
		static readonly object selectedIndexChanged = new object(), selectedValueChanged = new object(), dropDownCustomDrawItem = new object();
		ComboBoxItemCollection items;
		bool autoComplete, caseSensitiveSearch, cycleOnDblClick, immediatePopup, useCtrlScroll, hotTrackDropDownItems;
		ShowDropDown showDropDown;
		int dropDownItemHeight, dropDownRows;
		public RepositoryItemComboBox() {
			// A subclass override of CreateItemCollection runs before that subclass's constructor
			// body, so the override must not rely on fields set there.
			items = CreateItemCollection();
			items.CollectionChanged += new CollectionChangeEventHandler(OnItemsChanged);
			// These defaults match the DefaultValue attributes below; the other flags start false
			// and dropDownItemHeight starts at 0.
			autoComplete = cycleOnDblClick = hotTrackDropDownItems = true;
			showDropDown = ShowDropDown.Default;
			dropDownRows = 7;
		}
		protected virtual ComboBoxItemCollection CreateItemCollection() { return new ComboBoxItemCollection(this); }
		void OnItemsChanged(object sender, CollectionChangeEventArgs e) { OnPropertiesChanged(); }
		public override void Assign(RepositoryItem item) {
			RepositoryItemComboBox source = item as RepositoryItemComboBox;
			BeginUpdate();
			try {
				base.Assign(item);
				// A source that is no combo box gets only the base settings; the finally block
				// still calls EndUpdate, so the update calls stay paired.
				if(source == null) return;
				// The fields are written directly, skipping the setters' clamping; the source's
				// own setters have already clamped its values.
				autoComplete = source.AutoComplete;
				caseSensitiveSearch = source.CaseSensitiveSearch;
				cycleOnDblClick = source.CycleOnDblClick;
				immediatePopup = source.ImmediatePopup;
				useCtrlScroll = source.UseCtrlScroll;
				hotTrackDropDownItems = source.HotTrackDropDownItems;
				showDropDown = source.ShowDropDown;
				dropDownItemHeight = source.DropDownItemHeight;
				dropDownRows = source.DropDownRows;
				// Items.Assign fills the existing collection rather than replacing it, so the
				// CollectionChanged subscription made in the constructor stays attached.
				Items.Assign(source.Items);
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "ComboBoxEdit"; } }
		/// <summary>
		/// Content serialization makes the designer write the items into this read-only collection
		/// instead of assigning a new one.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ComboBoxItemCollection Items { get { return items; } }
		[DefaultValue(true)]
		public bool AutoComplete { get { return autoComplete; } set { autoComplete = value; } }
		[DefaultValue(false)]
		public bool CaseSensitiveSearch { get { return caseSensitiveSearch; } set { caseSensitiveSearch = value; } }
		[DefaultValue(true)]
		public bool CycleOnDblClick { get { return cycleOnDblClick; } set { cycleOnDblClick = value; } }
		/// <summary>
		/// Typing opens the drop-down at once.
		/// </summary>
		[DefaultValue(false)]
		public bool ImmediatePopup { get { return immediatePopup; } set { immediatePopup = value; } }
		/// <summary>
		/// The arrows step the value only with Ctrl held.
		/// </summary>
		[DefaultValue(false)]
		public bool UseCtrlScroll { get { return useCtrlScroll; } set { useCtrlScroll = value; } }
		[DefaultValue(true)]
		public bool HotTrackDropDownItems { get { return hotTrackDropDownItems; } set { hotTrackDropDownItems = value; } }
		[DefaultValue(ShowDropDown.Default)]
		public ShowDropDown ShowDropDown { get { return showDropDown; } set { showDropDown = value; } }
		/// <summary>
		/// 0 takes the height of a line of text.
		/// </summary>
		[DefaultValue(0)]
		public int DropDownItemHeight { get { return dropDownItemHeight; } set { dropDownItemHeight = Math.Max(0, value); } }
		[DefaultValue(7)]
		public int DropDownRows { get { return dropDownRows; } set { dropDownRows = Math.Max(1, value); } }
		/// <summary>
		/// The row chosen in the open drop-down stands for the value until it closes.
		/// </summary>
		[Browsable(false)]
		public bool UpdateEditValueFromPopup { get { return true; } }
		protected override void InitializePopupKeys() {
			base.InitializePopupKeys();
			// Each key maps to itself, adding Enter, Home and End to the keys the base already
			// claims.
			NeededKeys[Keys.Enter] = Keys.Enter;
			NeededKeys[Keys.Home] = Keys.Home;
			NeededKeys[Keys.End] = Keys.End;
		}
		public event EventHandler SelectedIndexChanged {
			add { Events.AddHandler(selectedIndexChanged, value); }
			remove { Events.RemoveHandler(selectedIndexChanged, value); }
		}
		public event EventHandler SelectedValueChanged {
			add { Events.AddHandler(selectedValueChanged, value); }
			remove { Events.RemoveHandler(selectedValueChanged, value); }
		}
		public event ListBoxDrawItemEventHandler DropDownCustomDrawItem {
			add { Events.AddHandler(dropDownCustomDrawItem, value); }
			remove { Events.RemoveHandler(dropDownCustomDrawItem, value); }
		}
		protected internal void RaiseSelectedIndexChanged(EventArgs e) { RaiseEvent(selectedIndexChanged, e); }
		protected internal void RaiseSelectedValueChanged(EventArgs e) { RaiseEvent(selectedValueChanged, e); }
		/// <summary>
		/// The cast to EventHandler fits only the two selection keys; the draw event has its own
		/// handler type and its own raiser below. If nobody subscribed, nothing is called.
		/// </summary>
		void RaiseEvent(object key, EventArgs e) {
			EventHandler handler = (EventHandler)Events[key];
			if(handler != null) handler(GetEventSender(), e);
		}
		protected internal void RaiseDropDownCustomDrawItem(ListBoxDrawItemEventArgs e) {
			ListBoxDrawItemEventHandler handler = (ListBoxDrawItemEventHandler)Events[dropDownCustomDrawItem];
			if(handler != null) handler(GetEventSender(), e);
		}
	}
	/// <summary>
	/// Settings of an image combo box: items with a description, a value and an image index into
	/// SmallImages (the box and the drop-down) or LargeImages (the drop-down, when set). The box
	/// shows the description of the item whose Value is the edit value.
	/// </summary>
	public class RepositoryItemImageComboBox : RepositoryItemComboBox {
		ImageList smallImages, largeImages;
		HorzAlignment glyphAlignment;
		public RepositoryItemImageComboBox() {
			glyphAlignment = HorzAlignment.Near;
		}
		/// <summary>
		/// The image collection is needed so that the cast in the hiding Items property below
		/// yields a non-null collection.
		/// </summary>
		protected override ComboBoxItemCollection CreateItemCollection() { return new ImageComboBoxItemCollection(this); }
		public override void Assign(RepositoryItem item) {
			RepositoryItemImageComboBox source = item as RepositoryItemImageComboBox;
			BeginUpdate();
			try {
				// base.Assign opens its own BeginUpdate/EndUpdate pair, nested inside this one.
				base.Assign(item);
				if(source == null) return;
				// The image lists are copied by reference, so both items then share the same
				// ImageList objects.
				smallImages = source.SmallImages;
				largeImages = source.LargeImages;
				glyphAlignment = source.GlyphAlignment;
			} finally {
				EndUpdate();
			}
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new ImageComboBoxItemCollection Items { get { return base.Items as ImageComboBoxItemCollection; } }
		[DefaultValue(null)]
		public ImageList SmallImages {
			get { return smallImages; }
			set {
				// Setting the same list again returns early and raises no OnPropertiesChanged.
				if(smallImages == value) return;
				smallImages = value;
				OnPropertiesChanged();
			}
		}
		[DefaultValue(null)]
		public ImageList LargeImages {
			get { return largeImages; }
			set {
				if(largeImages == value) return;
				largeImages = value;
				OnPropertiesChanged();
			}
		}
		/// <summary>
		/// Near puts the glyph before the text in the box, Far after it.
		/// </summary>
		[DefaultValue(HorzAlignment.Near)]
		public HorzAlignment GlyphAlignment {
			get { return glyphAlignment; }
			set {
				if(glyphAlignment == value) return;
				glyphAlignment = value;
				OnPropertiesChanged();
			}
		}
		protected internal override string GetDisplayText(FormatInfo format, object editValue) {
			// When Items.GetItem yields an image item, its Description is shown; any other result,
			// such as a value that no item holds, falls back to the base text.
			ImageComboBoxItem item = Items.GetItem(editValue) as ImageComboBoxItem;
			if(item != null) return item.Description;
			return base.GetDisplayText(format, editValue);
		}
	}
}
