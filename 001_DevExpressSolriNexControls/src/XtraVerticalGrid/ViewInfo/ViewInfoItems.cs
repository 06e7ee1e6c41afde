using System;
using System.Collections;
using System.Drawing;
using DevExpress.SolriNex.Controls.Utils;
using DevExpress.SolriNex.Controls.XtraVerticalGrid.Rows;

namespace DevExpress.SolriNex.Controls.XtraVerticalGrid.ViewInfo {
	/// <summary>
	/// A style of the vertical grid's view: rows, categories, the focused row, the expand button.
	/// </summary>
	public class ViewStyleEx : ViewStyle {
		public ViewStyleEx(string name) : base(name) { }
	}
	/// <summary>
	/// The size and kind of one indent before it is placed; BaseRowHeaderInfo gives it its bounds.
	/// </summary>
	public class IndentRectInfo {
		public readonly Size Size;
		public readonly bool ToCategories, Underlined;
		public readonly ViewStyleEx Style;
		public IndentRectInfo(Size size, bool toCategories, bool underlined, ViewStyleEx style) {
			Size = size;
			ToCategories = toCategories;
			Underlined = underlined;
			Style = style;
		}
	}
	public class IndentInfo {
		public Rectangle Bounds;
		public ViewStyleEx Style;
		public IndentInfo(Rectangle bounds, ViewStyleEx style) {
			Bounds = bounds;
			Style = style;
		}
	}
	public class Indents : CollectionBase {
		public void Add(IndentInfo info) { List.Add(info); }
		public IndentInfo this[int index] { get { return (IndentInfo)List[index]; } }
	}
	/// <summary>
	/// A grid line: a filled rectangle one line width thick.
	/// </summary>
	public class LineInfo {
		public Rectangle Rect;
		public Brush Brush;
		public LineInfo(int x, int y, int width, int height, Brush brush) {
			Rect = new Rectangle(x, y, width, height);
			Brush = brush;
		}
	}
	public class Lines : CollectionBase {
		public void AddLine(LineInfo line) { List.Add(line); }
		public LineInfo this[int index] { get { return (LineInfo)List[index]; } }
	}
	public class RowCaptionInfo {
		public string Caption;
		public Rectangle CaptionRect;
		public ViewStyleEx Style;
	}
	/// <summary>
	/// One laid-out row: its rectangle, its header and one value rectangle per visible record.
	/// </summary>
	public class BaseRowViewInfo {
		BaseRow row;
		BaseRowHeaderInfo headerInfo;
		public Rectangle RowRect;
		public ArrayList ValuesRects;
		public BaseRowViewInfo(BaseRow row) {
			this.row = row;
			headerInfo = new BaseRowHeaderInfo(row);
			ValuesRects = new ArrayList();
		}
		public BaseRow Row { get { return row; } }
		public BaseRowHeaderInfo HeaderInfo { get { return headerInfo; } }
	}
	public class VGridHitTest {
		public Point PtMouse;
		public HitInfoTypeEnum HitInfoType;
		public BaseRowViewInfo RowInfo;
		public VGridHitTest() {
			HitInfoType = HitInfoTypeEnum.None;
		}
	}
}
