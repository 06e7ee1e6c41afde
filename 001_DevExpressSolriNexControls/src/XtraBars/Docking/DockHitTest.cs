/*
 * Holds the result of a docking hit test: the kind of element hit, the point tested, and the
 * related index, bounds, caption button or resize zone. Details are set through the properties
 * after construction, copied with Assign and compared with IsEqual.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Docking.Zones;
namespace DevExpress.SolriNex.Controls.XtraBars.Docking
{
	#region Dock Hit Test Code
	public class DockHitTest
	{
		private HitTestType hitType;
		private Point hitPoint;
		private BaseResizeZone resizeZone;
		private int objectIndex;
		private CaptionButtonArgs button;
		private Rectangle objectBounds;

		public DockHitTest()
		{
			// Starts from the "nothing hit" state: type None, index -1, an invalid point, empty
			// bounds and no button or zone.
			Clear();
		}

		public DockHitTest(Point hitPoint):
			this()
		{
			// Stored after this() runs Clear, so the point isn't reset.
			this.hitPoint = hitPoint;
		}
		/// <summary>
		/// The only way besides the constructors to change HitPoint, which has no setter.
		/// </summary>
		public void Assign(DockHitTest ht)
		{
			this.hitType = ht.HitType;
			this.hitPoint = ht.HitPoint;
			this.objectIndex = ht.ObjectIndex;
			this.objectBounds = ht.ObjectBounds;
			this.button = ht.Button;
			this.resizeZone = ht.ResizeZone;
		}
		public void Clear()
		{
			hitType = HitTestType.None;
			hitPoint = DockManager.InvalidPoint;
			objectBounds = Rectangle.Empty;
			button = null;
			objectIndex = -1;
			resizeZone = null;
		}
		/// <summary>
		/// HitPoint and ResizeZone are ignored, so tests at different points over the same element
		/// compare equal. Null or another type gives false.
		/// </summary>
		public bool IsEqual(object obj)
		{
			if(obj is DockHitTest)
			{
				DockHitTest ht = obj as DockHitTest;
				return ht.HitType == this.HitType && ht.objectBounds.Equals(this.ObjectBounds) && ht.Button == this.Button && ht.ObjectIndex == this.ObjectIndex;
			}
			return false;
		}
		public Point HitPoint { get { return hitPoint; } }
		public HitTestType HitType { get { return hitType; } set { hitType = value; } }
		public int ObjectIndex { get { return objectIndex; } set { objectIndex = value; } }
		public Rectangle ObjectBounds { get { return objectBounds; } set { objectBounds = value; } }
		public CaptionButtonArgs Button { get { return button; } set { button = value; } }
		public BaseResizeZone ResizeZone { get { return resizeZone; } set { resizeZone = value; } }
	}
	#endregion
}
