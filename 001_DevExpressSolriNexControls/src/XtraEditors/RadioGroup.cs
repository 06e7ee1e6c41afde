using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraEditors.Repository;
using DevExpress.SolriNex.Controls.XtraEditors.ViewInfo;

namespace DevExpress.SolriNex.Controls.XtraEditors {
	/// <summary>
	/// One radio button per item of Properties.Items, laid out in Properties.Columns. The selected
	/// item is the one whose Value equals EditValue; a click or an arrow key selects another.
	/// </summary>
	[ToolboxItem(true), DefaultEvent("SelectedIndexChanged")]
	public class RadioGroup : BaseEdit {
		public RadioGroup() {
			TabStop = true;
		}
		public override string EditorTypeName { get { return "RadioGroup"; } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
		public new RepositoryItemRadioGroup Properties { get { return base.Properties as RepositoryItemRadioGroup; } }
		protected internal new RadioGroupViewInfo ViewInfo { get { return base.ViewInfo as RadioGroupViewInfo; } }
		protected override Size DefaultSize { get { return new Size(100, 96); } }
		/// <summary>
		/// The index of the item whose Value is the EditValue; -1 when none is.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex {
			get { return ViewInfo.SelectedIndex; }
			set {
				if(value < -1 || value >= Properties.Items.Count) return;
				EditValue = value == -1 ? null : Properties.Items[value].Value;
			}
		}
		[Category("Events")]
		public event EventHandler SelectedIndexChanged {
			add { Properties.SelectedIndexChanged += value; }
			remove { Properties.SelectedIndexChanged -= value; }
		}
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			Properties.RaiseSelectedIndexChanged();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(e.Button != MouseButtons.Left || Properties.ReadOnly) return;
			int index = ViewInfo.GetItemIndexAt(new Point(e.X, e.Y));
			if(index >= 0) SelectedIndex = index;
		}
		protected override bool IsInputKey(Keys keyData) {
			if(keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right) return true;
			return base.IsInputKey(keyData);
		}
		/// <summary>
		/// Up and Left select the previous item, Down and Right the next one.
		/// </summary>
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			base.OnEditorKeyDown(e);
			if(e.Handled || Properties.ReadOnly || Properties.Items.Count == 0) return;
			int step = e.KeyCode == Keys.Up || e.KeyCode == Keys.Left ? -1 : (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right ? 1 : 0);
			if(step == 0) return;
			SelectedIndex = Math.Max(0, Math.Min(Properties.Items.Count - 1, SelectedIndex + step));
			e.Handled = true;
		}
	}
}
