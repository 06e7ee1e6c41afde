/*
 * Moves through a data source's rows and edits them from navigator buttons. DataNavigator gets a
 * CurrencyManager for DataSource from its BindingContext, or from a private context when it has
 * none. It listens to that manager's position and item changes and redraws its layout on each one.
 * The button helpers read Position and Count from the same manager to enable themselves, and
 * change it when clicked. The shared editing flag is set by Append and Edit and cleared by
 * EndEdit, CancelEdit, Remove and any position change; IsEditing combines it with the current
 * row's IsNew state.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// A navigator over a data source (a list, DataTable or DataView) through the currency manager
	/// of its form's BindingContext, so it moves the controls bound to the same source.
	/// </summary>
	[ToolboxItem(true)]
	public class DataNavigator : NavigatorBase {
		object dataSource;
		CurrencyManager manager;
		/// <summary>
		/// Used only while the control has no BindingContext. It is created once and reused, so the
		/// same source keeps mapping to the same manager across calls.
		/// </summary>
		BindingContext ownContext;
		internal bool editing;
		protected override NavigatorButtonsBase CreateButtons() { return new DataNavigatorButtons(this); }
		[DefaultValue(null), Category("Data"), AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return dataSource; }
			set {
				// Compares references, so assigning the same object again does not rebuild the
				// manager or its handlers.
				if(dataSource == value) return;
				dataSource = value;
				SetManager();
			}
		}
		/// <summary>
		/// The currency manager of the data source; null without one.
		/// </summary>
		[Browsable(false)]
		public CurrencyManager Manager { get { return manager; } }
		/// <summary>
		/// One-based for display: Position 0 shows as 1, and a navigator without a manager shows 0.
		/// </summary>
		public override int CurrentRecordIndex { get { return manager == null ? 0 : manager.Position + 1; } }
		public override int RecordCount { get { return manager == null ? 0 : manager.Count; } }
		/// <summary>
		/// True after Edit or Append until the edit ends, and while the current row is newly added. A
		/// row's own edit state is not taken: the currency manager begins an edit on binding.
		/// </summary>
		[Browsable(false)]
		public bool IsEditing {
			get {
				// Checked before Current is read, because an empty list has no current row to
				// return.
				if(manager == null || manager.Count == 0) return false;
				DataRowView row = manager.Current as DataRowView;
				// A row added by AddNew stays new until its edit ends, so it counts as editing
				// even after the flag has been cleared, for example by a position change.
				return editing || row != null && row.IsNew;
			}
		}
		/// <summary>
		/// Unhooks the old manager first, so events from a previous source no longer redraw this
		/// navigator. It runs again whenever DataSource or BindingContext changes, because the
		/// manager depends on both.
		/// </summary>
		void SetManager() {
			if(manager != null) {
				manager.PositionChanged -= new EventHandler(OnDataChanged);
				manager.ItemChanged -= new ItemChangedEventHandler(OnItemChanged);
			}
			BindingContext context = BindingContext;
			// Without a form's context, the private context is created on first need and then
			// kept.
			if(context == null) context = ownContext == null ? ownContext = new BindingContext() : ownContext;
			// The same context returns the same manager for the same source, which ties this
			// navigator to the other controls bound through it.
			manager = dataSource == null ? null : (CurrencyManager)context[dataSource];
			if(manager != null) {
				manager.PositionChanged += new EventHandler(OnDataChanged);
				manager.ItemChanged += new ItemChangedEventHandler(OnItemChanged);
			}
			LayoutChanged();
		}
		void OnDataChanged(object sender, EventArgs e) {
			// Moving to another row ends the navigator's edit mode; the row's own pending edit is
			// left to the currency manager.
			editing = false;
			LayoutChanged();
		}
		void OnItemChanged(object sender, ItemChangedEventArgs e) { LayoutChanged(); }
		protected override void OnBindingContextChanged(EventArgs e) {
			base.OnBindingContextChanged(e);
			// A null context keeps the current manager instead of rebinding.
			if(BindingContext != null) SetManager();
		}
	}
	public class DataNavigatorButtons : NavigatorButtonsBase {
		public DataNavigatorButtons(DataNavigator owner) : base(owner) { }
		protected override NavigatorButtonHelper[] CreateHelpers() {
			return new NavigatorButtonHelper[] {
				new FirstButtonHelper(this), new PreviousPageButtonHelper(this), new PreviousButtonHelper(this),
				new NextButtonHelper(this), new NextPageButtonHelper(this), new LastButtonHelper(this),
				new AppendButtonHelper(this), new RemoveButtonHelper(this), new EditButtonHelper(this),
				new EndEditButtonHelper(this), new CancelEditButtonHelper(this) };
		}
	}
	/// <summary>
	/// A button of a data navigator; it acts on the navigator's currency manager.
	/// </summary>
	public abstract class DataNavigatorButtonHelper : NavigatorButtonHelper {
		/// <summary>
		/// Number of rows skipped by the previous-page and next-page buttons.
		/// </summary>
		public const int PageRecordCount = 10;
		protected DataNavigatorButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		protected DataNavigator Navigator { get { return (DataNavigator)Buttons.Owner; } }
		protected CurrencyManager Manager { get { return Navigator.Manager; } }
		protected int Position { get { return Manager == null ? -1 : Manager.Position; } }
		protected int Count { get { return Manager == null ? 0 : Manager.Count; } }
		/// <summary>
		/// Clamps to the list. With Count 25 and Position 20, NextPage asks for 30 and lands on 24;
		/// PreviousPage from Position 3 asks for -7 and lands on 0. This needs a manager.
		/// </summary>
		protected void Move(int position) { Manager.Position = Math.Max(0, Math.Min(Count - 1, position)); }
		/// <summary>
		/// Both are false without a manager, because Position is then -1 and Count is 0.
		/// </summary>
		protected bool CanMoveBack { get { return Position > 0; } }
		protected bool CanMoveForward { get { return Position < Count - 1; } }
		/// <summary>
		/// Ends or starts an edit and shows the new state of the buttons.
		/// </summary>
		protected void SetEditing(bool editing) {
			// The flag is written before the layout is refreshed, so the buttons' Enabled values
			// read the new state.
			Navigator.editing = editing;
			Buttons.LayoutChanged();
		}
	}
	public class FirstButtonHelper : DataNavigatorButtonHelper {
		public FirstButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.First; } }
		public override bool Enabled { get { return CanMoveBack; } }
		public override void DoClick() { Move(0); }
	}
	public class PreviousPageButtonHelper : DataNavigatorButtonHelper {
		public PreviousPageButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.PreviousPage; } }
		/// <summary>
		/// Enabled on any row after the first, even when less than a page lies before it; Move
		/// clamps the result at 0.
		/// </summary>
		public override bool Enabled { get { return CanMoveBack; } }
		public override void DoClick() { Move(Position - PageRecordCount); }
	}
	public class PreviousButtonHelper : DataNavigatorButtonHelper {
		public PreviousButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Previous; } }
		public override bool Enabled { get { return CanMoveBack; } }
		public override void DoClick() { Move(Position - 1); }
	}
	public class NextButtonHelper : DataNavigatorButtonHelper {
		public NextButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Next; } }
		public override bool Enabled { get { return CanMoveForward; } }
		public override void DoClick() { Move(Position + 1); }
	}
	public class NextPageButtonHelper : DataNavigatorButtonHelper {
		public NextPageButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.NextPage; } }
		public override bool Enabled { get { return CanMoveForward; } }
		public override void DoClick() { Move(Position + PageRecordCount); }
	}
	public class LastButtonHelper : DataNavigatorButtonHelper {
		public LastButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Last; } }
		public override bool Enabled { get { return CanMoveForward; } }
		public override void DoClick() { Move(Count - 1); }
	}
	public class AppendButtonHelper : DataNavigatorButtonHelper {
		public AppendButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Append; } }
		/// <summary>
		/// Off for fixed-size or read-only lists, which AddNew cannot grow.
		/// </summary>
		public override bool Enabled { get { return Manager != null && !Manager.List.IsFixedSize && !Manager.List.IsReadOnly; } }
		public override void DoClick() {
			Manager.AddNew();
			// Set after AddNew, because the position change AddNew makes clears the flag through
			// OnDataChanged.
			SetEditing(true);
		}
	}
	public class RemoveButtonHelper : DataNavigatorButtonHelper {
		public RemoveButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Remove; } }
		/// <summary>
		/// Count &gt; 0 holds only when there is a manager, so Manager is not null in the checks
		/// that follow.
		/// </summary>
		public override bool Enabled { get { return Count > 0 && !Manager.List.IsFixedSize && !Manager.List.IsReadOnly; } }
		public override void DoClick() {
			Manager.RemoveAt(Position);
			// Ends edit mode and redraws even when the removal leaves the position where it was.
			SetEditing(false);
		}
	}
	public class EditButtonHelper : DataNavigatorButtonHelper {
		public EditButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.Edit; } }
		public override bool Enabled { get { return Count > 0 && !Navigator.IsEditing; } }
		public override void DoClick() {
			// Rows that are not IEditableObject get no BeginEdit, but the navigator still enters
			// edit mode.
			IEditableObject row = Manager.Current as IEditableObject;
			if(row != null) row.BeginEdit();
			SetEditing(true);
		}
	}
	public class EndEditButtonHelper : DataNavigatorButtonHelper {
		public EndEditButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.EndEdit; } }
		public override bool Enabled { get { return Navigator.IsEditing; } }
		public override void DoClick() {
			// Commits the current row's edit through the manager, which also ends a row added by
			// Append.
			Manager.EndCurrentEdit();
			SetEditing(false);
		}
	}
	public class CancelEditButtonHelper : DataNavigatorButtonHelper {
		public CancelEditButtonHelper(NavigatorButtonsBase buttons) : base(buttons) { }
		public override NavigatorButtonType ButtonType { get { return NavigatorButtonType.CancelEdit; } }
		public override bool Enabled { get { return Navigator.IsEditing; } }
		public override void DoClick() {
			// Cancels through the manager; for a row added by Append, this drops the new row.
			Manager.CancelCurrentEdit();
			SetEditing(false);
		}
	}
}
