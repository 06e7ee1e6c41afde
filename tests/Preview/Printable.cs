using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting;

namespace Tests.Preview {
	/// <summary>
	/// A printable of Rows lines, each a "Row N" cell and an "N" cell, with a property editor that
	/// sets the number of rows (for Customize).
	/// </summary>
	class Printable : IPrintable {
		public int Rows = 120;
		public NumericUpDown RowsEditor;
		UserControl editor;
		public bool HasPropertyEditor() { return true; }
		public UserControl PropertyEditorControl {
			get {
				if(editor == null) {
					editor = new UserControl();
					RowsEditor = new NumericUpDown { Maximum = 1000, Value = Rows };
					RowsEditor.ValueChanged += delegate { Rows = (int)RowsEditor.Value; };
					editor.Controls.Add(RowsEditor);
				}
				return editor;
			}
		}
		public void Initialize(PrintingSystem ps, Link link) { }
		public void CreateArea(string area, BrickGraphics graph) {
			if(area != "Detail") return;
			for(int i = 1; i <= Rows; i++) {
				graph.DrawBrick(new TextBrick { Text = "Row " + i }, new RectangleF(0, (i - 1) * 20, 150, 20));
				graph.DrawBrick(new TextBrick { Text = i.ToString() }, new RectangleF(150, (i - 1) * 20, 100, 20));
			}
		}
	}
}
