/*
 * Shows the splash form on an STA thread, sets its check box, clicks its button and reads back the
 * registry value the click stored. The test expects "0" when the box was checked and "1" when it
 * was not.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using DevExpress.SolriNex.Controls.XtraEditors;
using nDVDControl;
using Xunit;

namespace Tests.Editors {
	public class SplashTests {
		static string CloseWith(bool doNotShow) {
			string stored = null;
			Sta.Run(() => {
				using(frmControlSplash f = new frmControlSplash()) {
					f.Show();
					((CheckEdit)f.Controls.Find("CheckEdit12", true)[0]).Checked = doNotShow;
					((SimpleButton)f.Controls.Find("SimpleButton68", true)[0]).PerformClick();
					Assert.False(f.Visible);
					stored = Interaction.GetSetting("nDVD", "Control", "ShowStartMessage", null);
				}
			});
			return stored;
		}

		[Fact]
		public void CloseStoresWhetherToShowTheMessageAgain() {
			string saved = Interaction.GetSetting("nDVD", "Control", "ShowStartMessage", null);
			try {
				Assert.Equal("0", CloseWith(true));
				Assert.Equal("1", CloseWith(false));
			} finally {
				// The value read before the test is written back, or the key is deleted if there
				// was none, so the run leaves the setting as it found it.
				if(saved != null) Interaction.SaveSetting("nDVD", "Control", "ShowStartMessage", saved);
				else Interaction.DeleteSetting("nDVD", "Control", "ShowStartMessage");
			}
		}
	}
}
