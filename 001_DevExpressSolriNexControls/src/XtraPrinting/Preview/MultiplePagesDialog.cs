/*
 * A popup grid for picking how many pages to show, as rows by columns. ShowPopup builds a grid of
 * at most 3 columns by 2 rows, limited by MaxPageColumns and MaxPageRows, and places it under the
 * anchor rectangle. It then takes mouse capture. While CanMouseSelect is set, moving the pointer
 * selects the top-left block of cells under it, and dragging with the left button grows the grid
 * up to the maxima. Arrow keys passed to HandleKey do the same from the keyboard. Mouse up, Enter,
 * or a click outside the panel hides the popup and keeps the selection. Escape or focus loss sets
 * both counts to -1 first. HidePopup is raised after each hide, so handlers read SelectedRows and
 * SelectedColumns there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.SolriNex.Controls.XtraPrinting.Localization;

namespace DevExpress.SolriNex.Controls.XtraPrinting.Preview {
	internal class MultiplePagesDialog : Form {
		#region Page
		/// <summary>
		/// One grid cell. Its rectangle covers the page image plus an innerMargin band on every
		/// side.
		/// </summary>
		protected class Page {
			#region Rect
			Rectangle rect = Rectangle.Empty;
			internal Rectangle Rect {
				get { return rect; }
				set { rect = value; }
			}
			#endregion
			#region Selected
			bool selected = false;
			internal bool Selected {
				get { return selected; }
				set { selected = value; }
			}
			#endregion
			public Page(Rectangle rect) {
				this.rect = rect;
			}
			/// <summary>
			/// Only the band around the image is filled, using the highlight colour when the cell
			/// is selected. The cell is then outlined and the page image is drawn in the inner
			/// rectangle.
			/// </summary>
			public void Draw(Graphics gr, int innerMargin, Image image) {
				Color backColor = selected ? SystemColors.ActiveCaption : SystemColors.Window;
				Rectangle imageRect = rect;
				imageRect.Inflate(-innerMargin, -innerMargin);
				Region fillRegion = new Region(rect);
				fillRegion.Exclude(imageRect);
				gr.FillRegion(SystemBrushes.FromSystemColor(backColor), fillRegion);
				fillRegion.Dispose();
				gr.DrawRectangle(SystemPens.InactiveCaption, rect);
				gr.DrawImage(image, imageRect);
			}
		}
		#endregion
		#region MyPanel
		class MyPanel : Panel {
			public MyPanel()
			{
				// Painting happens in WM_PAINT without a separate background erase, and any resize
				// repaints the whole panel.
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			}
		}
		#endregion
		/// <summary>
		/// With a 20x20 image, each cell is 30x30 and cells are spaced 5 apart, so cell (i, j)
		/// starts at (35*j, 35*i).
		/// </summary>
		const int innerMargin = 5;
		static readonly object HidePopupEvent = new object();
		System.Windows.Forms.Control owner;
		Rectangle baseRect;
		bool canMouseSelect;
		Size imageSize;
		int maxPageColumns;
		int maxPageRows;
		int selPageColumns;
		int selPageRows;
		Label lbMultiplePages;
		Bitmap pageBitmap;
		Page[,] pages;
		MyPanel panel;
		#region props
		/// <summary>
		/// Mouse moves change the selection only while the caller has set this.
		/// </summary>
		internal bool CanMouseSelect {
			get { return canMouseSelect; }
			set { canMouseSelect = value; }
		}
		public int MaxPageColumns {
			get { return maxPageColumns; }
			set { maxPageColumns = Math.Max(1, value); }
		}
		public int MaxPageRows {
			get { return maxPageRows; }
			set { maxPageRows = Math.Max(1, value); }
		}
		public int SelectedColumns {
			get { return selPageColumns; }
		}
		public int SelectedRows {
			get { return selPageRows; }
		}
		/// <summary>
		/// Dimension 1 of pages is columns and dimension 0 is rows, matching the order CreatePages
		/// allocates.
		/// </summary>
		protected int PageColumns {
			get {
				if(pages == null) return 0;
				return pages.GetLength(1);
			}
		}
		protected int PageRows {
			get {
				if(pages == null) return 0;
				return pages.GetLength(0);
			}
		}
		#endregion
		#region Events
		public event EventHandler HidePopup {
			add { Events.AddHandler(HidePopupEvent, value); }
			remove { Events.RemoveHandler(HidePopupEvent, value); }
		}
		private void OnHidePopup() {
			EventHandler handler = Events[HidePopupEvent] as EventHandler;
			if (handler != null) handler(this, EventArgs.Empty);
		}
		#endregion
		/// <summary>
		/// imageSize must be set before any CreatePages call, since cell sizes derive from it.
		/// </summary>
		public MultiplePagesDialog() {
			InitializeComponent();
			InitializeDialog();
			imageSize = new Size(20, 20);
			pageBitmap = CreatePageBitmap(imageSize);
		}
		/// <summary>
		/// The picture of a page in each cell: a white sheet with a dark edge.
		/// </summary>
		static Bitmap CreatePageBitmap(Size size) {
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			using(Graphics g = Graphics.FromImage(bmp)) {
				g.Clear(Color.White);
				g.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, size.Width - 1, size.Height - 1);
			}
			return bmp;
		}
		#region Component Designer generated code	
		/// <summary>
		/// The panel at (5,5) and the label at (5,170) are anchored, so they follow the form when
		/// CreatePages resizes its client area.
		/// </summary>
		private void InitializeComponent() {
			this.lbMultiplePages = new System.Windows.Forms.Label();
			this.panel = new MultiplePagesDialog.MyPanel();
			this.SuspendLayout();
			// 
			// lbMultiplePages
			// 
			this.lbMultiplePages.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lbMultiplePages.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbMultiplePages.Location = new System.Drawing.Point( 5, 170 );
			this.lbMultiplePages.Name = "lbMultiplePages";
			this.lbMultiplePages.Size = new System.Drawing.Size( 160, 25 );
			this.lbMultiplePages.TabIndex = 0;
			this.lbMultiplePages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel
			// 
			this.panel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.panel.BackColor = System.Drawing.SystemColors.Control;
			this.panel.Location = new System.Drawing.Point( 5, 5 );
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size( 160, 160 );
			this.panel.TabIndex = 1;
			this.panel.Paint += new System.Windows.Forms.PaintEventHandler( this.panel_Paint );
			// 
			// MultiplePagesDialog
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 168, 198 );
			this.ControlBox = false;
			this.Controls.Add( this.panel );
			this.Controls.Add( this.lbMultiplePages );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MinimumSize = new System.Drawing.Size( 10, 10 );
			this.Name = "MultiplePagesDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout( false );

		}
		#endregion
		#region places
		/// <summary>
		/// The label shows the cancel text until a real selection exists.
		/// </summary>
		private void InitializeDialog() {
			this.lbMultiplePages.Text = PreviewLocalizer.GetString(PreviewStringId.Button_Cancel);
		}
		#endregion				
		#region paint-handlers
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			// With capture held, the event can come from anywhere on screen. The pointer is
			// therefore re-read and mapped into panel coordinates, where the cell rectangles live.
			Point point = this.panel.PointToClient(System.Windows.Forms.Control.MousePosition);
			if(!this.panel.ClientRectangle.Contains(point)) HideDialog();
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);
			// Any release closes the popup and keeps the counts from the last move or key.
			HideDialog();
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(!this.canMouseSelect) return;
			Point point = this.panel.PointToClient(System.Windows.Forms.Control.MousePosition);
			SetSelectionParams(point);
			SelectPages();
			this.panel.Invalidate();
			UpdateLabelText(selPageColumns, selPageRows);
            // Dragging with the left button may add a row or column beyond the selection edge.
            if(e.Button == MouseButtons.Left) CalculateViewPages(point);
		}
		private void UpdateLabelText(int columns, int rows) {
			// Rows come first in the text, so 2 rows by 3 columns reads "2 x 3 Pages".
			if(rows <= 0  || columns <= 0)
				this.lbMultiplePages.Text = PreviewLocalizer.GetString(PreviewStringId.Button_Cancel);
			else
				this.lbMultiplePages.Text = string.Format("{0} x {1} " + PreviewLocalizer.GetString(PreviewStringId.MPE_PagesLabel), rows, columns);
		}
		#endregion
		/// <summary>
		/// The popup opens just below the anchor. If it would pass the virtual screen's right edge,
		/// its right edge is aligned with the anchor's. If it would pass the bottom, it moves above
		/// the anchor. For example, with anchor (100,200,40,20), size 110x105 and a screen bottom
		/// of 300, Y goes 220 → 95, so the popup ends at the anchor's top.
		/// </summary>
		private Point CalculateLocation(Rectangle baseRect, Size size) {
			Point point = baseRect.Location;
			point.Y += baseRect.Height;
            Rectangle clipBounds = SystemInformation.VirtualScreen;
			if(point.X + size.Width > clipBounds.Right) point.X -= size.Width - baseRect.Width;
			if(point.Y + size.Height > clipBounds.Bottom) point.Y -= size.Height + baseRect.Height;
			return point;
		}
		/// <summary>
		/// For a 2x3 grid, the last cell is (70,35,30,30), giving a width of 100+5+5=110 and a
		/// height of 65+25+15=105.
		/// </summary>
		private System.Drawing.Size GetPageSize(Page[,] pages) {
			System.Drawing.Rectangle lastPage = pages[pages.GetLength(0) - 1, pages.GetLength(1) - 1].Rect;
			int width = lastPage.Right + this.panel.Left + panel.Left;
			int height = lastPage.Bottom + this.lbMultiplePages.Size.Height + 15;
			return new System.Drawing.Size(width, height);			
		}
		private Page[,] CreatePages(int rows, int columns) {
			// Starting at (5,5,20,20) and inflating by 5 gives (0,0,30,30). Each column then adds
			// width plus margin, and each new row resets X to 0.
			Page[,] pages = new Page[rows, columns];
			Rectangle pageRect = new Rectangle(new Point(innerMargin, innerMargin), imageSize);
			pageRect.Inflate(innerMargin, innerMargin);
			for(int i = 0; i < rows; i++) {
				for(int j = 0; j < columns; j++) {
					pages[i, j] = new Page(pageRect);
					pageRect.X += pageRect.Width + innerMargin;
				}
				pageRect.X = 0;
				pageRect.Y += pageRect.Height + innerMargin;
			}
			// The form is resized to fit every new grid.
			base.ClientSize = GetPageSize(pages);
			return pages;
		}
		private void HideDialog() {
			// Unhooked first so that OnLostFocus, which clears the selection, cannot run while
			// hiding. HidePopup is raised last, after capture is released and the form is hidden.
			LostFocus -= new EventHandler(OnLostFocus);  
			Capture = false;
			Hide();
			OnHidePopup();
		}
		public void ShowPopup(Rectangle rect, System.Windows.Forms.Control owner) {
			// A value of -1 means nothing was chosen until the user moves the pointer or presses a
			// key.
			this.selPageRows = -1;
			this.selPageColumns = -1;
			this.baseRect = rect;
			this.owner = owner;
			int columns;
			// The initial grid is Min(max, 3) columns by Min(max, 2) rows, so the maxima should be
			// set before this call.
			SetPageColumns(out columns, 3);
			int rows;
			SetPageRows(out rows, 2);
			this.pages = CreatePages(rows, columns);
			Point location = CalculateLocation(rect, base.ClientSize);
			SetLocation(location);
			Show();
			Focus();
			// Hooked only after Focus, so the focus change from showing does not close the popup.
			this.LostFocus += new EventHandler(OnLostFocus);
			// Capture routes mouse events outside the form here, so an outside click can close it. It
			// is taken once the toolbar's click is done, as the toolbar then releases the pointer.
			BeginInvoke(new MethodInvoker(delegate { Capture = true; }));
		}
		private void OnLostFocus(object sender, EventArgs e) {
			selPageRows = -1;
			selPageColumns = -1;
			HideDialog();
		}
		private void SetLocation(Point location) {
			Size size = base.ClientSize;
			this.Location = location;
			// The client size computed by CreatePages is reapplied after the move.
			base.ClientSize = size;
		} 
		/// <summary>
		/// For example, with 3 columns selected, the last cell's right edge at 100 and a 3D border
		/// of 2, a pointer at X=103 asks for 4 columns.
		/// </summary>
		private void CalculateViewPages(Point point) {
			if(pages == null )return;
			if(this.selPageColumns <= 0 || this.selPageRows <= 0 ) return;
			int rows = this.selPageRows;
			int columns = this.selPageColumns;
			Rectangle rect = pages[rows - 1, columns - 1].Rect;
			int b3dSize = SystemInformation.Border3DSize.Height;
			if(point.X > rect.Right + b3dSize) columns++;
			if(point.Y > rect.Bottom + b3dSize) rows++;
			ShowPageArray(columns, rows);
		} 
		private void SetPageColumns(out int columns, int val) {
			columns = Math.Min(maxPageColumns, val);
		}
		private void SetPageRows(out int rows, int val) {
			rows = Math.Min(maxPageRows, val);
		}
		/// <summary>
		/// The grid only grows, and only when a requested count exceeds the current size without
		/// passing its maximum. The other dimension keeps its current size, and the popup is
		/// repositioned for the new size.
		/// </summary>
		private void ShowPageArray(int columns, int rows){
			if((columns > PageColumns && columns <= maxPageColumns) || (rows > PageRows && rows <= maxPageRows)) {
				SetPageColumns(out columns, Math.Max(columns, PageColumns));
				SetPageRows(out rows, Math.Max(rows, PageRows));
				this.pages = CreatePages(rows, columns);
				Point location = CalculateLocation(baseRect, base.ClientSize);
				SetLocation(location);
			}
		}
		private void SetSelectionParams(Point point) {
			selPageRows = 0; 
			selPageColumns = 0;
			if(pages == null) return;
			// Cells overlapping the rectangle from the panel origin to the pointer count as
			// selected. A pointer at (40,10) touches cells in columns 0 and 1 of row 0, giving 1
			// row by 2 columns. A pointer above or left of the panel gives a negative size, which
			// intersects nothing and leaves 0 by 0.
			Rectangle mousePointer = new Rectangle(0, 0, point.X, point.Y);
			for(int i = 0; i < pages.GetLength(0); i++) {
				for(int j=0; j<pages.GetLength(1); j++) {
					if(pages[i, j].Rect.IntersectsWith(mousePointer)) {
						this.selPageRows = i+1;
						this.selPageColumns = Math.Max(j+1, selPageColumns);
					}
				}
			}
		}		
		#region keyboard support
		/// <summary>
		/// Returns false for unhandled keys so the caller can process them. Enter keeps the
		/// selection, while Escape clears it.
		/// </summary>
		internal bool HandleKey(Keys key) {
						switch(key) {
				case Keys.Down:   selPageRows++;		KeyResponse(); return true;
				case Keys.Right:  selPageColumns++;		KeyResponse(); return true;
				case Keys.Up:	  selPageRows--;		KeyResponse(); return true;
				case Keys.Left :  selPageColumns--;		KeyResponse(); return true;	
				case Keys.Enter:  HideDialog();         return true;
				case Keys.Escape: KeyCancel();          return true;
			}
			return false;
		}
		private void KeyResponse() {			
			// Counts are clamped before growing and marking, so Up from -1 lands on 1 rather than
			// below.
			CheckOutValue(ref selPageColumns, maxPageColumns);
			CheckOutValue(ref selPageRows, maxPageRows);
			ShowPageArray(selPageColumns, selPageRows);
			SelectPages();
			this.panel.Invalidate();
			UpdateLabelText(selPageColumns, selPageRows);
		}		
		/// <summary>
		/// Both tests use the original value. Anything at or below 0 becomes 1, and anything at or
		/// above maxVal becomes maxVal.
		/// </summary>
		private void CheckOutValue(ref int val, int maxVal) {
			int tempVal = val;
			val = (tempVal <= 0) ? 1 : val;
			val = (tempVal >=maxVal) ? maxVal : val;
		}
		private void SelectPages() {
			for(int i = 0; i < pages.GetLength(0); i++) 
				for(int j = 0; j < pages.GetLength(1); j++) {
					Page page = pages[i, j];
					// Marks the top-left block of the current counts. A count of 0 or -1 marks
					// nothing.
					page.Selected = ((selPageColumns > j) && (selPageRows > i)); 
				}
		}
		private void KeyCancel() {
			selPageRows = -1;
			selPageColumns = -1;
			HideDialog();
		}
		#endregion
		private void panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			if(pages == null || pageBitmap == null) return;
			for(int i = 0; i < pages.GetLength(0); i++) 
				for(int j = 0; j < pages.GetLength(1); j++)
					pages[i, j].Draw(e.Graphics, innerMargin, pageBitmap);
		}
	}
}
