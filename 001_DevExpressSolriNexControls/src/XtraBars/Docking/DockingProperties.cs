/*
 * Groups a controller's docking options and border style, reporting every change to the owning
 * controller. Both option change events and border style assignments reach Controller.OnChanged.
 * The options object is created once in the constructor through an overridable factory, and
 * Dispose detaches the change handler.
 */
using System;
using System.ComponentModel;

using DevExpress.SolriNex.Controls.XtraBars;
using DevExpress.SolriNex.Controls.XtraBars.Docking;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using DevExpress.SolriNex.Controls.XtraBars.Styles;
using DevExpress.SolriNex.Controls.Utils.Serializing;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking
{	
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DockingProperties: IDisposable
	{
		DockingOptions dockingOptions;
		BarAndDockingController controller;
		BorderStyles borderStyle;

		public DockingProperties(BarAndDockingController controller)
		{
			this.controller = controller;			
			dockingOptions = CreateDockingOptions();
			// Removed again in Dispose; C# matches the new delegate there by target and method.
			dockingOptions.Changed += new DevExpress.SolriNex.Controls.Utils.Controls.BaseOptionChangedEventHandler(DockingOptions_Changed);
			borderStyle = BorderStyles.Default;
		}
		public virtual void Dispose()
		{
			if(dockingOptions != null)
				dockingOptions.Changed -= new DevExpress.SolriNex.Controls.Utils.Controls.BaseOptionChangedEventHandler(DockingOptions_Changed);
		}
		protected virtual DockingOptions CreateDockingOptions()
		{
			return new DockingOptions();
		}
		void DockingOptions_Changed(object sender, DevExpress.SolriNex.Controls.Utils.Controls.BaseOptionChangedEventArgs e)
		{
			OnChanged();
		}
		protected internal virtual void OnChanged()
		{
			Controller.OnChanged();
		}
		/// <summary>
		/// Designer serialization reads this ShouldSerialize method, so the options are written
		/// only when ShouldSerializeCore reports changes.
		/// </summary>
		bool ShouldSerializeDockingOptions()
		{
			return DockingOptions.ShouldSerializeCore();
		}

		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		[Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DockingOptions DockingOptions { get { return dockingOptions; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BarAndDockingController Controller { get { return controller; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BarManagerPaintStyle PaintStyle { get { return Controller.PaintStyles.Count == 0 ? BarAndDockingController.Default.PaintStyle : Controller.PaintStyle; } }

		[DefaultValue(BorderStyles.Default)]
		public BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set
			{
				// Assigning the current value is ignored, so OnChanged runs only on a real change.
				if(BorderStyle == value)
					return;
				borderStyle = value;
				OnChanged();
			}
		}
	}
}
