/*
 * Event arguments for a floating dock site's form caption. They start with the form's current
 * text, so handlers can read it or replace it.
 */
using DevExpress.SolriNex.Controls.XtraBars.Docking.Controls;

namespace DevExpress.SolriNex.Controls.XtraBars.Docking
{
	public class SetFloatFormTextEventArgs : DockControlEventArgs
	{
		private string floatFormText;
		public SetFloatFormTextEventArgs(FloatDockSite site) : base(site)
		{
			floatFormText = site.FloatForm.FloatFormText;
		}
		public FloatDockSite Control
		{
			get { return base.Control as FloatDockSite; }
		}
		public string FloatFormText
		{
			get { return floatFormText; }
			set { floatFormText = value; }
		}
	}
}
