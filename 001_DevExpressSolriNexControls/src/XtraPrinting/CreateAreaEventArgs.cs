/*
 * Event data carrying the BrickGraphics that a handler draws a report area onto.
 */
namespace DevExpress.SolriNex.Controls.XtraPrinting {
	using System;

	public class CreateAreaEventArgs : EventArgs {
		private BrickGraphics graph;

		public BrickGraphics Graph { get { return graph; } }

		internal CreateAreaEventArgs(BrickGraphics graph) {
			this.graph = graph;
		}
	}
}
