/*
 * Splits a finished report's bricks into printed pages. Between Begin and End the document is
 * unlocked, and AddBrick routes each brick to the main, page-header or page-footer list chosen by
 * the graphics modifier. End locks the document, indexes the main bricks by vertical position and
 * has PageBuilder cut the brick area into page rectangles, row by row and left to right.
 * AfterPageCreate then trims overlapping pages, drops pages without report content and lays out
 * each page's bands.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.SolriNex.Controls.XtraPrinting.Native;

namespace DevExpress.SolriNex.Controls.XtraPrinting {
	internal abstract partial class PSDocumentBase : Document {
		/// <summary>
		/// Maps a vertical position, bucketed to multiples of indexStep, to a brick index. After
		/// Initialize the values never fall as keys rise, so a vertical range maps to a range of
		/// brick indexes.
		/// </summary>
		class BrickIndexList : SortedList {
			long indexStep;
			public long IndexStep { get { return indexStep; } }
			protected long LastKey { get { return GetKeyInt(Count - 1); } }
			protected long FirstKey { get { return GetKeyInt(0); } }

			public BrickIndexList(long indexStep) {
				this.indexStep = indexStep;
			}
			/// <summary>
			/// Two sentinels bracket all keys: one a step below rect's top (index 0) and one a step
			/// above its bottom (last index). Each brick is keyed by the high key of its top, and a
			/// later brick overwrites an earlier one with the same key. Entries that break the
			/// rising order are then removed.
			/// </summary>
			public void Initialize(RectangleF rect, BrickList bricks) {
				Clear();
				if(bricks.Count == 0) return;
				Add(GetLowKey(rect.Top) - indexStep, 0);
				Add(GetHighKey(rect.Bottom) + indexStep, bricks.Count - 1);
				for(int i = 0; i < bricks.Count; i++) {
					RectangleF rt = bricks[i].Rect;
					this[GetHighKey(rt.Top)] = i;
				}
				int startIndex = 1;
				int incorrectIndex = -1;
				while((incorrectIndex = FindIncorrectItem(startIndex)) > 0) {
					RemoveIncorrectItems(incorrectIndex);
					startIndex = incorrectIndex;
				}
			}
			/// <summary>
			/// With step 300, GetLowKey(650) is 600 and GetHighKey(650) is 900; Math.Floor makes
			/// GetLowKey(-10) equal -300.
			/// </summary>
			long GetLowKey(float key) { return GetDivisibleValue(key, indexStep); }
			long GetHighKey(float key) { return GetDivisibleValue(key, indexStep) + indexStep; }
			long GetDivisibleValue(float dividend, long divisor) {
				return Convert.ToInt64(Math.Floor(dividend / divisor) * divisor);
			}
			int FindIncorrectItem(int startIndex) {
				for(int i = startIndex; i < Count - 1; i++) {
					if(GetValueByIndex(i) >= GetValueByIndex(i + 1)) return i;
				}
				return -1;
			}
			/// <summary>
			/// Removes the entry at startIndex and each later entry, except the last, whose value
			/// is not above it. Values 0,3,5,2,7,9 with startIndex 2 lose 5 and 2, leaving 0,3,7,9.
			/// </summary>
			void RemoveIncorrectItems(int startIndex) {
				int val = GetValueByIndex(startIndex);
				ArrayList keys = new ArrayList();
				for(int i = startIndex; i < Count - 1; i++) {
					if(GetValueByIndex(i) <= val) keys.Add(GetKey(i));
				}
				foreach(object key in keys) Remove(key);
			}
			/// <summary>
			/// Steps down to the nearest stored key. All keys are multiples of the step, so the
			/// walk ends at FirstKey at the latest. The index must not be empty.
			/// </summary>
			public int GetLowIndex(float pos) {
				long key = GetLowKey(pos);
				if(key < FirstKey) return GetValue(FirstKey);
				while(!ContainsKey(key) && key > FirstKey) key -= indexStep;
				return GetValue(key);
			}
			public int GetHighIndex(float pos) {
				long key = GetHighKey(pos);
				if(key > LastKey) return GetValue(LastKey);
				while(!ContainsKey(key) && key < LastKey) key += indexStep;
				return GetValue(key);
			}
			int GetValue(long key) { return (int)this[key]; }
			int GetValueByIndex(int index) { return (int)GetByIndex(index); }
			long GetKeyInt(int index) { return (long)GetKey(index); }
		}
		class PSPageList : PageList {
			new public PSPage this[int index] {
				get { return (PSPage)List[index]; }
				set { List[index] = value; }
			}
		}
		partial class PageBuilder {
			PSDocumentBase doc;
			BrickIndexList brickIndexes;
			RectangleF brickBounds;
			protected PSPageList Pages { get { return (PSPageList)doc.fPages; } }
			protected PrintingSystem PrintingSystem { get { return doc.ps; } }
			protected BrickList Bricks { get { return doc.bricks; } }
			public PageBuilder(PSDocumentBase doc) {
				this.doc = doc;
				this.brickIndexes = new BrickIndexList(300);
			}
			public void Clear() {
				brickIndexes.Clear();
			}
			public void Initialize() {
				brickIndexes.Initialize(Bricks.Bounds, Bricks);
			}
			/// <summary>
			/// Returns with no pages while the document is unlocked or has no main bricks, so the
			/// brick index is never read empty.
			/// </summary>
			public void CreatePages() {
				Pages.Clear();
				if(!doc.created || Bricks.Count == 0) return;
				CursorStorage.SetCursor(Cursors.WaitCursor);
				try {
					PrintingSystem.PageSettings.ResetMargins();
					BuildPages();
					AfterPageCreate();
				} 
				finally { CursorStorage.RestoreCursor(); }
			}
			/// <summary>
			/// The union with an empty rectangle stretches totalBounds to include the origin. The
			/// inner loop adds pages left to right, with FillPage moving brickBounds to the next
			/// area. Each new row restarts at X 0, from the Y that FillPage left in next.
			/// </summary>
			void BuildPages() {
				RectangleF baseRect = PrintingSystem.PageSettings.UsefulPageRect;
				RectangleF totalBounds = Bricks.Bounds;
				totalBounds = RectangleF.Union(RectangleF.Empty, totalBounds);
				baseRect.Location = Point.Empty;

				BrickList pageHeads, pageFoots;
				PointF next;
				PrepareNextPageData(out pageHeads, out pageFoots, out next, baseRect);
				while(totalBounds.IntersectsWith(brickBounds)) {
					while(totalBounds.IntersectsWith(brickBounds)) {
						float brickBoundsLeft = brickBounds.X;
						PSPage page = doc.CreatePage(pageHeads, pageFoots, doc.PageHeadBricks, doc.PageFootBricks, brickBounds);
						FillPage(page, ref next);
						Pages.Add(page);
						// If FillPage could not move the area right, the area takes MaxBrickSize,
						// the size of the largest unsplittable brick plus a margin.
						if(brickBoundsLeft == brickBounds.X) brickBounds.Size = doc.MaxBrickSize;
					}
					next.X = 0;
					baseRect.Location = next;
					PrepareNextPageData(out pageHeads, out pageFoots, out next, baseRect);
				}
			}
			float GetBrickListHeight(BrickList bricks) {
				if(bricks == null) return 0;
				return bricks.Height;
			}
			/// <summary>
			/// Cuts the area so that it plus pageHFHeight fits baseRect, never below
			/// MinBrickSize.Height. For example, bottom 900, pageHFHeight 100 and baseRect bottom
			/// 950 remove 50 from the height.
			/// </summary>
			void AdjustBrickBounds(float pageHFHeight, RectangleF baseRect) {
				if(brickBounds.Height > MinBrickSize.Height) {
					float delta = brickBounds.Bottom + pageHFHeight - baseRect.Bottom;
					if(delta > 0)
						brickBounds.Height -= delta;
					brickBounds.Height = Math.Max(brickBounds.Height, MinBrickSize.Height);
				}
			}
			/// <summary>
			/// Places the area's bricks on page. It lowers location.X to where the next page to the
			/// right must begin and location.Y to where the next row must begin. Lookup starts one
			/// index step above the area.
			/// </summary>
			void FillPage(Page page, ref PointF location) {
				int low = brickIndexes.GetLowIndex(brickBounds.Top - brickIndexes.IndexStep);
				int high = brickIndexes.GetHighIndex(brickBounds.Bottom);
				float leftX = float.NaN;
				float nextPageTopY = float.NaN;
				for(int i = low; i <= high; i++) {
					CustomBrick brick = (CustomBrick)Bricks[i];
					RectangleF rect = brick.Rect;
					brick.ForcedSeparable = false;
					if(rect.Bottom < brickBounds.Top || !brickBounds.IntersectsWith(rect)) continue;
					if(brickBounds.Contains(rect)) {
						brick.AddTo(page);
						continue;
					}
					// Marks an unsplittable brick that is wider than the area for horizontal
					// splitting; the flag stays set for later pages.
					if(rect.Width > brickBounds.Width && !brick.Separable)
						brick.SeparableHorz = true;
					brick.ForcedSeparable = (rect.Height > brickBounds.Height);
					if(brick.Separable) {
						// Only the first splittable brick crossing the bottom picks the break
						// line. A value strictly between the area top plus MinBrickSize.Height and
						// the bottom becomes the next row's top, and a brick starting at or below
						// that line waits for that row.
						if(rect.Bottom > brickBounds.Bottom && float.IsNaN(nextPageTopY)) {
							nextPageTopY = brick.ValidatePageBottom(brickBounds.Bottom);
							if(nextPageTopY < brickBounds.Bottom && nextPageTopY > brickBounds.Top + MinBrickSize.Height) {
								location.Y = nextPageTopY;
								if(nextPageTopY <= rect.Top) continue;
							} else nextPageTopY = float.NaN;
						}
						brick.AddTo(page);
						location.X = Math.Min(location.X, brickBounds.Right);
						if(rect.Bottom > brickBounds.Bottom)
							location.Y = Math.Min(location.Y, brickBounds.Bottom);
						continue;
					}
					if(rect.Top >= brickBounds.Top && rect.Bottom <= brickBounds.Bottom) {
						if(brick.SeparableHorz) {
							brick.AddTo(page);
							location.X = Math.Min(location.X, brickBounds.Right);
						} else {
							// The brick is not placed here. If its left edge lies inside the area,
							// the next page starts there so the brick appears whole; area 0 to 500
							// with a brick at 450 gives 450. Points on the edges count as inside.
							if(RectangleContains(brickBounds, rect.Left, rect.Top) && RectangleContains(brickBounds, rect.Left, rect.Bottom)) {
								location.X = Math.Min(location.X, rect.Left);
								leftX = location.X;
							}
						}
						continue;
					}
					// Left for the next row, which starts no lower than this brick's top.
					if(rect.Bottom > brickBounds.Bottom) {
						location.Y = Math.Min(location.Y, rect.Top);
					}
				}
				// The area moves right to leftX if it was set, otherwise to location.X.
				brickBounds.Offset(GetNumberValue(leftX, location.X) - brickBounds.Left, 0);
				location.X = brickBounds.Right;
			}
			bool RectangleContains(RectangleF rect, float x, float y) {
				return rect.Left <= x && rect.Right >= x && rect.Top <= y && rect.Bottom >= y;
			}
			/// <summary>
			/// Trims overlapping pages row by row, lets each brick react to the layout, then builds
			/// page content. AfterCreate may drop an empty page, and pages are visited last to
			/// first.
			/// </summary>
			void AfterPageCreate() {
				PageMap map = new PageMap(Pages);
				foreach(PSPageList pages in map.Rows) {
					AdjustPageRects(pages);
				}
				foreach(CustomBrick brick in Bricks) brick.AfterPageCreate();
				for(int i = Pages.Count - 1; i >= 0; i--) Pages[i].AfterCreate();
			}
			/// <summary>
			/// A page that overlaps the next is cut to end at the later of the next page's left
			/// edge and the right edge of its unsplittable bricks. Page 0 to 500, next page at 450
			/// and bricks ending at 440 give width 450.
			/// </summary>
			void AdjustPageRects(PSPageList pages) {
				for(int i = pages.Count - 2; i >= 0; i--) {
					if(pages[i + 1].BrickBounds.Left >= pages[i].BrickBounds.Right) continue;
					RectangleF rect = pages[i].GetStrongBrickBounds();
					float right = Math.Max(rect.Right, pages[i + 1].BrickBounds.X);
					pages[i].SetBrickBounds(0, 0, right - pages[i].BrickBounds.X, 0, BoundsSpecified.Width);
				}
			}
			float GetNumberValue(float val, float defaultVal) {
				return float.IsNaN(val) ? defaultVal : val;
			}
		}
		/// <summary>
		/// Break positions, sorted by End. Break ends r at the first break past its top: breaks 200
		/// and 700 with r top 300 and height 600 give height 400.
		/// </summary>
		class PageBreakList: ArrayList {
			public new float this[int index] {
				get { return (float)base[index]; }
				set { base[index] = value; }
			}
			public RectangleF Break(RectangleF r) {
				for(int i = 0; i < Count; i++) {
					if(this[i] > r.Top) {
						r.Height = Math.Min(r.Height, this[i] - r.Top);
						break;
					}
				}
				return r;
			}
		}
		/// <summary>
		/// Holds the bricks placed on one page area plus its detail and page header and footer
		/// lists; AfterCreate turns them into positioned inner bricks.
		/// </summary>
		protected class PSPage: Page {
			RectangleF brickBounds = RectangleF.Empty;
			int index = -1;
			Document document;
			BrickList headBricks;
			BrickList footBricks;
			BrickList pgHeadBricks;
			BrickList pgFootBricks;
			BrickList bricks = new BrickList();

			public override int Index {
				get {
					if(index < 0) index = document.Pages.IndexOf(this);
					return index;
				}
			}
			protected internal override BrickList PageFootBricks {
				get { return pgFootBricks; }
			}
			protected internal override BrickList PageHeadBricks {
				get { return pgHeadBricks; }
			}
			internal BrickList DetailFootBricks { get { return footBricks; } }
			internal RectangleF BrickBounds { get { return brickBounds; } }
			internal BrickList Bricks { get { return bricks; } }
			internal PSPage(PrintingSystem ps, BrickList headBricks, BrickList footBricks, BrickList pgHeadBricks, BrickList pgFootBricks, RectangleF brickBounds)
				: base(ps) {
					this.headBricks = headBricks;
					this.footBricks = footBricks;
					this.pgHeadBricks = pgHeadBricks;
					this.pgFootBricks = pgFootBricks;
					this.brickBounds = brickBounds;
					this.document = ps.Document;
				}
			public override int Add(Brick brick) {
				return bricks.Add(brick);
			}
			public override void Remove(Brick brick) {
				bricks.Remove(brick);
			}
			protected internal override void Validate(Brick brick) {
				if(!brickBounds.IntersectsWith(brick.Rect)) bricks.Remove(brick);
			}
			internal void SetBrickBounds(float x, float y, float width, float height, BoundsSpecified specified) {
				if((specified & BoundsSpecified.X) > 0) brickBounds.X = x;
				if((specified & BoundsSpecified.Y) > 0) brickBounds.Y = y;
				if((specified & BoundsSpecified.Width) > 0) brickBounds.Width = width;
				if((specified & BoundsSpecified.Height) > 0) brickBounds.Height = height;
			}
			/// <summary>
			/// Union of the rectangles of non-separable bricks; empty if there are none.
			/// </summary>
			internal RectangleF GetStrongBrickBounds() {
				RectangleF bounds = Rectangle.Empty;
				for(int i = 0; i < bricks.Count; i++) {
					if(((CustomBrick)bricks[i]).IsSeparable) continue;
					if(bounds.IsEmpty) bounds = bricks[i].Rect;
					else bounds = RectangleF.Union(bounds, bricks[i].Rect);
				}
				return bounds;
			}
			/// <summary>
			/// A page with no Detail, ReportHeader or ReportFooter brick counts as empty.
			/// </summary>
			bool IsEmpty() {
				BrickModifier mod = BrickModifier.Detail | BrickModifier.ReportHeader | BrickModifier.ReportFooter;
				foreach(Brick brick in bricks) {
					if((brick.Modifier & mod) > 0) return false;
				}
				return true;
			}
			/// <summary>
			/// Empty pages remove themselves. Otherwise, from the top of the useful page rect down,
			/// come the detail header, the body shifted so the area corner sits at 0,0, and the
			/// detail footer. The detail bands appear only when the body holds a Detail brick.
			/// </summary>
			internal void AfterCreate() {
				if(IsEmpty()) {
					document.Pages.Remove(this);
					return;
				}
				XtraPageSettings ps = this.ps.PageSettings;
				CompositeBrick pageBricks = CreateBrick(bricks, -brickBounds.X, -brickBounds.Y);
				bool hasDetail = (pageBricks == null ? false : pageBricks.ContainsBrickOf(BrickModifier.Detail));
				CompositeBrick areaBrick = CreateBrick(PageHeadBricks, 0, 0);
				AddToInnerBricks(areaBrick, ps.PageHeaderRect);
				PointF location = ps.UsefulPageRect.Location;
				float width = brickBounds.Right - brickBounds.Left;
				// Area top 1000, bottom 1900 and bricks ending at 1400 give a body height of 400.
				float height = Math.Min(brickBounds.Bottom, bricks.Bottom) - brickBounds.Top;
				if(hasDetail) {
					areaBrick = CreateDetailHFBrick(headBricks);
					if(areaBrick != null) {
						SizeF size = new SizeF(width, headBricks.Height);
						AddToInnerBricks(areaBrick, location, size);
						location.Y += size.Height;
					}
				}
				if(pageBricks != null) {
					SizeF size = new SizeF(width, height);
					AddToInnerBricks(pageBricks, location, size);
					location.Y += size.Height;
				}
				if(hasDetail) {
					areaBrick = CreateDetailHFBrick(footBricks);
					if(areaBrick != null) {
						RectangleF rect = new RectangleF(location, new SizeF(width, footBricks.Height));
						AddToInnerBricks(areaBrick, AdjustFootBrickBounds(rect));
					}
				}
				areaBrick = CreateBrick(PageFootBricks, 0, 0);
				AddToInnerBricks(areaBrick, ps.PageFooterRect);
			}
			/// <summary>
			/// Moves rect so its bottom meets the page footer's top: bottom 800 with footer top
			/// 1000 moves it down 200.
			/// </summary>
			protected virtual RectangleF AdjustFootBrickBounds(RectangleF rect) {
				RectangleF fr = this.ps.PageSettings.PageFooterRect;
				rect.Offset(0, fr.Top - rect.Bottom);
				return rect;
			}
			private void AddToInnerBricks(BrickBase brick, PointF pt, SizeF size) {
				AddToInnerBricks(brick, new RectangleF(pt, size));
			}
			void AddToInnerBricks(BrickBase brick, RectangleF rect) {
				if(brick != null) {
					brick.Rect = rect;
					innerBricks.Add(brick);
				}
			}
			CompositeBrick CreateDetailHFBrick(BrickList innerBricks) {
				if(innerBricks == null) return null;
				return CreateBrick(innerBricks, -brickBounds.X, -innerBricks.Top);
			}
		}
		/// <summary>
		/// Starts a new row whenever a page's area Y differs from the previous page's. Only
		/// consecutive pages with equal Y share a row.
		/// </summary>
		class PageMap {
			PageRowCollection rows = new PageRowCollection();
			public PageRowCollection Rows { get { return rows; } }
			public PageMap(PSPageList pages) {
				Fill(pages);
			}
			void Fill(PSPageList pages) {
				float row = 0.0f;
				PSPageList currPageRow = null;
				foreach(PSPage page in pages) {
					if(currPageRow == null || !row.Equals(page.BrickBounds.Y)) {
						row = page.BrickBounds.Y;
						currPageRow = new PSPageList();
						rows.Add(currPageRow);
					}
					currPageRow.Add(page);
				}
			}
		}
		class PageRowCollection : CollectionBase {
			new public PSPageList this[int index] { get { return (PSPageList)List[index]; } set { List[index] = value; } }
			public int Add(PSPageList row) { return List.Add(row); }
		}
		internal static SizeF MinBrickSize;
		PageBreakList pageBreakers;
		BrickList pageHeadBricks, pageFootBricks;
		BrickList activeBrickList;
		/// <summary>
		/// False only between Begin and End. IsLocked returns it, so bricks are accepted only in
		/// that window.
		/// </summary>
		bool created = true;
		protected BrickList bricks;
		PageBuilder pageBuilder;
		SizeF maxBrickSize = SizeF.Empty;

		protected abstract BrickList GetDetailHead(RectangleF r);
		protected abstract BrickList GetDetailFoot(RectangleF r);

		/// <summary>
		/// Largest size among bricks that may not be split, never below MinBrickSize, plus 0.001
		/// each way. Detail header and footer bricks are skipped, as are the widths of horizontally
		/// splittable bricks.
		/// </summary>
		static SizeF GetMaxBrickSize(BrickList bricks) {
			SizeF size = MinBrickSize;
			foreach(CustomBrick brick in bricks) {
				if(brick.Separable || Brick.IsDetailHFBrick(brick)) continue;
				if(!brick.SeparableHorz) size.Width = Math.Max(size.Width, brick.Width);
				size.Height = Math.Max(size.Height, brick.Height);
			}
			size += new SizeF(0.001f, 0.001f);
			return size;
		}
		internal SizeF MaxBrickSize {
			get {
				if(maxBrickSize.IsEmpty)
					maxBrickSize = GetMaxBrickSize(bricks);
				return maxBrickSize;
			}
		}
		internal BrickList PageHeadBricks { get { return pageHeadBricks; } }
		internal BrickList PageFootBricks { get { return pageFootBricks; } }
		protected BrickList ActiveBrickList { get { return activeBrickList; } }
		public override bool IsLocked { get { return created; } }
		public override PointF BaseOffset {
			get { return activeBrickList.BaseOffset; }
			set { activeBrickList.BaseOffset = value; }
		}
		protected internal override float MinPageWidth { get { return MinBrickSize.Width; } }
		protected internal override RectangleF PageFootBounds { get { return pageFootBricks.Bounds; } }
		protected internal override RectangleF PageHeadBounds { get { return pageHeadBricks.Bounds; } }
		protected internal override BrickList Bricks { get { return bricks; } }

		internal PSDocumentBase(PrintingSystem ps)
			: base(ps) {
			Initialize();
			fPages = new PSPageList();
		}
		protected internal override void AddBrick(Brick brick) {
			if(IsLocked) return;
			ActiveBrickList.Add(brick);
		}
		/// <summary>
		/// Clears first, then unlocks. AddBrick writes to whichever list the ModifierChanged
		/// handler last selected.
		/// </summary>
		protected internal override void Begin() {
			Clear();
			BeginReport(PointF.Empty);
			created = false;
			ps.Graph.ModifierChanged += new EventHandler(OnModifierChanged);
			OnBeforeCreate();
		}
		protected internal override void End() {
			// Content without a Detail brick gets a 10 by 10 EmptyBrick marked Detail. Pages with
			// no Detail, ReportHeader or ReportFooter brick are dropped, and the detail bands need
			// a Detail brick.
			if(ContainsAnyBrick() && !bricks.ContainsSpecificBrick(BrickModifier.Detail)) {
				EmptyBrick brick = new EmptyBrick();
				brick.Initialize(ps, new RectangleF(0, 0, 10, 10));
				brick.SetModifier(BrickModifier.Detail);
				bricks.Add(brick);
			}
			// Locking comes first because CreatePages does nothing while created is false.
			// FillPage reads the index that Initialize builds.
			created = true;
			ps.Graph.ModifierChanged -= new EventHandler(OnModifierChanged);
			EndReport();
			pageBuilder.Initialize();
			pageBreakers.Sort();
			pageBuilder.CreatePages();
			OnAfterCreate();
			OnContentChanged();
		}
		protected internal override void ClearContent() {
			Clear();
			OnContentChanged();
		}
		/// <summary>
		/// Ignored when locked or outside report header, footer and detail. pos is shifted by the
		/// brick list's Y offset into document coordinates.
		/// </summary>
		protected internal override void InsertPageBreak(float pos) {
			BrickModifier currBrickModifier = ps.Graph.Modifier;
			if(IsLocked || ((currBrickModifier & (BrickModifier.ReportHeader | BrickModifier.ReportFooter | BrickModifier.Detail)) == 0)) return;
			pageBreakers.Add(pos + bricks.GetOffset().Y);
		}
		/// <summary>
		/// The break runs through the brick's middle: top 100 and bottom 140 give 120.
		/// </summary>
		protected internal override void ShowFromNewPage(Brick brick) {
			if(IsLocked) return;
			RectangleF r = brick.Rect;
			pageBreakers.Add((r.Top + r.Bottom) / 2);
		}
		protected override void OnPageSettingsChanged() {
			pageBuilder.CreatePages();
			base.OnPageSettingsChanged();
		}
		void Initialize() {
			bricks = new BrickList();
			pageHeadBricks = new BrickList();
			pageFootBricks = new BrickList();
			pageBreakers = new PageBreakList();
			pageBuilder = new PageBuilder(this);
		}
		protected virtual PSPage CreatePage(BrickList headBricks, BrickList footBricks, BrickList pgHeadBricks, BrickList pgFootBricks, RectangleF brickBounds) {
			return new PSPage(ps, headBricks, footBricks, pgHeadBricks, pgFootBricks, brickBounds);
		}
		protected virtual void Clear() {
			bricks.Dispose();
			maxBrickSize = SizeF.Empty;
			pageHeadBricks.Clear();
			pageFootBricks.Clear();
			pageBreakers.Clear();
			pageBuilder.Clear();
			fPages.Clear();
		}
		public override void UpdateBaseOffset() {
			ActiveBrickList.UpdateBaseOffset();
		}
		bool ContainsAnyBrick() {
			return bricks.Count != 0 || pageHeadBricks.Count != 0 || pageFootBricks.Count != 0;
		}
		protected virtual void OnModifierChanged(object sender, EventArgs e) {
			activeBrickList = GetBrickListBy(((BrickGraphics)sender).Modifier);
			activeBrickList.UpdateBaseOffset();
		}
		/// <summary>
		/// MarginalHeader is tested first, so it wins when both marginal flags are set.
		/// </summary>
		protected virtual BrickList GetBrickListBy(BrickModifier brickModifier) {
			if((brickModifier & BrickModifier.MarginalHeader) > 0)
				return pageHeadBricks;
			if((brickModifier & BrickModifier.MarginalFooter) > 0)
				return pageFootBricks;
			return bricks;
		}
		void ThrowBadBrickException() {
			throw new WarningException("An attempt to draw a brick with incorrect BrickModifier settings.");
		}
	}
}
