/*
 * Checks that a view collection finds a registrator by position or by a case-sensitive name. It
 * returns null for a name it does not hold, and after Remove it no longer finds the removed one by
 * name.
 */
using DevExpress.SolriNex.Controls.XtraNavBar;
using DevExpress.SolriNex.Controls.XtraNavBar.ViewInfo;
using Xunit;

namespace Tests.NavBar {
	public class NavBarViewCollectionTests {
		[Fact]
		public void ViewsAreFoundByIndexAndByExactName() {
			NavBarViewCollection views = new NavBarViewCollection();
			BaseViewInfoRegistrator flat = new BaseViewInfoRegistrator("Flat"), office = new BaseViewInfoRegistrator("Office");
			views.Add(flat);
			views.Add(office);
			Assert.Same(office, views[1]);
			Assert.Same(flat, views["Flat"]);
			Assert.Null(views["flat"]);
			Assert.Null(views["Explorer"]);
			views.Remove(flat);
			Assert.Equal(new object[] { office }, views.ToArray());
			Assert.Null(views["Flat"]);
		}
	}
}
