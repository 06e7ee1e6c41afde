/*
 * Holds the settings of a radio group editor: its item collection, column count and glyph
 * alignment, plus a SelectedIndexChanged event kept in the component's Events list. A change to
 * the items collection or to either setting raises OnPropertiesChanged. Assign copies settings and
 * items from another radio group item and then subscribes that item's handlers as well.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraEditors.Drawing;
using DevExpress.SolriNex.Controls.Utils;
namespace DevExpress.SolriNex.Controls.XtraEditors.Repository {
public class RepositoryItemRadioGroup : RepositoryItem {
	/// <summary>
	/// Key object for the SelectedIndexChanged entry in the Events list.
	/// </summary>
	private static readonly object selectedIndexChanged = new object();
	RadioGroupItemCollection items;
	int columns;
	HorzAlignment glyphAlignment;
	public RepositoryItemRadioGroup() {
		this.items = CreateItemCollection();
		// Adding or removing radio items then counts as a property change of the item.
		this.items.CollectionChanged += new CollectionChangeEventHandler(OnItems_CollectionChanged);
		this.glyphAlignment = HorzAlignment.Near;
		this.columns = 0;
	}
	public override void Assign(RepositoryItem item) {
		RepositoryItemRadioGroup source = item as RepositoryItemRadioGroup;
		BeginUpdate();
		try {
			base.Assign(item);
			if(source == null)
				return;
			this.glyphAlignment = source.GlyphAlignment;
			this.columns = source.Columns;
			// The collection's own Assign copies the items, and its change notifications arrive
			// while the update block is still open.
			Items.Assign(source.Items);
		}
		finally {
			EndUpdate();
		}
		// Handlers are copied after the update block, so this item also notifies the source's
		// subscribers. Those of an earlier Assign are taken off first, so each runs once.
		this.Events.RemoveHandler(RepositoryItemRadioGroup.selectedIndexChanged, source.Events[RepositoryItemRadioGroup.selectedIndexChanged]);
		this.Events.AddHandler(RepositoryItemRadioGroup.selectedIndexChanged, source.Events[RepositoryItemRadioGroup.selectedIndexChanged]);
	}
	protected virtual RadioGroupItemCollection CreateItemCollection() {
		return new RadioGroupItemCollection();
	}
	protected virtual void OnItems_CollectionChanged(object sender, CollectionChangeEventArgs e) {
		OnPropertiesChanged();
	}
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Obsolete("You should remove the 'Properties.' string from the call!"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public new  RepositoryItemRadioGroup Properties { get { return this; } }
	[Browsable(false)]
	public override string EditorTypeName {
		get { return "RadioGroup"; }
	}
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override bool AutoHeight { get { return false; } }
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor("System.Windows.Forms.Design.CollectionEditor, System.Design", typeof(UITypeEditor))]
	public RadioGroupItemCollection Items { get { return this.items; } }
	[DefaultValue(HorzAlignment.Near)]
	public HorzAlignment GlyphAlignment {
		get { return this.glyphAlignment; }
		set {
			if(GlyphAlignment == value) return;
			this.glyphAlignment = value;
			OnPropertiesChanged();
		}
	}
	[DefaultValue(0)]
	public int Columns {
		get { return this.columns; }
		set {
			// Negative counts are stored as 0, so -3 becomes 0.
			if(value < 0) value = 0;
			if(Columns == value) return;
			this.columns = value;
			OnPropertiesChanged();
		}
	}
	#region SelectedIndexChanged
	[Category("Events")]
	public event EventHandler SelectedIndexChanged {
		add { this.Events.AddHandler(RepositoryItemRadioGroup.selectedIndexChanged, value); }
		remove { this.Events.RemoveHandler(RepositoryItemRadioGroup.selectedIndexChanged, value); }
	}
	protected internal virtual void RaiseSelectedIndexChanged() {
		EventHandler handler = (EventHandler)this.Events[RepositoryItemRadioGroup.selectedIndexChanged];
		// With no subscribers nothing runs; otherwise the sender is whatever GetEventSender
		// returns.
		if(handler != null) handler(GetEventSender(), EventArgs.Empty);
	}
	#endregion
}
}
