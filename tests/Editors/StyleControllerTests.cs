/*
 * Counts PropertiesChanged events on a style controller. Each change made outside an update raises
 * one, and changes inside nested BeginUpdate calls raise one only at the outermost EndUpdate. An
 * update pair inside BeginInit/EndInit that changes nothing raises none.
 */
using System;
using System.Drawing;
using DevExpress.SolriNex.Controls.XtraEditors;
using DevExpress.SolriNex.Controls.XtraEditors.Controls;
using Xunit;

namespace Tests.Editors {
	public class StyleControllerTests {
		[Fact]
		public void ChangesRaiseOnePropertiesChangedPerOutermostUpdate() {
			using(StyleController c = new StyleController()) {
				int raised = 0;
				c.PropertiesChanged += (s, e) => raised ++;
				c.Style.BackColor = Color.Red;
				c.BorderStyle = BorderStyles.HotFlat;
				c.LookAndFeel.UseWindowsXPTheme = false;
				Assert.Equal(3, raised);
				c.BeginUpdate();
				c.BeginUpdate();
				c.StyleDisabled.ForeColor = Color.Gray;
				c.EndUpdate();
				// The count is still 3 here because the inner EndUpdate leaves one update level
				// open.
				Assert.Equal(3, raised);
				c.EndUpdate();
				Assert.Equal(4, raised);
				c.BeginInit();
				c.BeginUpdate();
				c.EndUpdate();
				c.EndInit();
				Assert.Equal(4, raised);
				Assert.Same(c.Style, c.StyleDisabled.RealParent);
			}
		}
	}
}
