using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DevExpress.SolriNex.Controls.XtraBars;
using Xunit;

namespace Tests.Bars {
	public class BarDockWindowCollectionTests {
		static BarDockWindow Window(string name) {
			BarDockWindow window = new BarDockWindow();
			window.Name = name;
			return window;
		}
		static List<string> Log(BarDockWindowCollection windows) {
			List<string> log = new List<string>();
			windows.CollectionChanged += (s, e) => log.Add(e.Action + ":" + (e.Element == null ? "" : ((BarDockWindow)e.Element).Name));
			return log;
		}

		[Fact]
		public void AddRemoveClearRaiseChangesAndIndexersFindWindows() {
			BarDockWindowCollection windows = new BarDockWindowCollection();
			List<string> log = Log(windows);
			BarDockWindow a = Window("a"), b = Window("b"), other = Window("other");
			windows.AddRange(new BarDockWindow[] { a, b });
			windows.Add(a);
			Assert.Equal(2, windows.Count);
			Assert.Same(a, windows[0]);
			Assert.Same(b, windows["b"]);
			Assert.Null(windows["none"]);
			Assert.Equal(1, windows.IndexOf(b));
			Assert.True(windows.Contains(a));
			Assert.False(windows.Contains(other));
			windows.Remove(other);
			windows.Remove(a);
			windows.Clear();
			Assert.Equal(new string[] { "Add:a", "Add:b", "Remove:a", "Remove:b", "Refresh:" }, log.ToArray());
		}

		[Fact]
		public void InternalChangesRaiseNoEventAndMoveSwaps() {
			BarDockWindowCollection windows = new BarDockWindowCollection();
			List<string> log = Log(windows);
			BarDockWindow a = Window("a"), b = Window("b"), c = Window("c");
			Action<string, object[]> call = (name, args) =>
				typeof(BarDockWindowCollection).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(windows, args);
			foreach(BarDockWindow w in new BarDockWindow[] { a, b, c, a }) call("InternalAdd", new object[] { w });
			Assert.Equal(3, windows.Count);
			call("InternalMove", new object[] { a, 2 });
			Assert.Equal(new BarDockWindow[] { c, b, a }, new BarDockWindow[] { windows[0], windows[1], windows[2] });
			call("InternalMove", new object[] { a, 3 });
			Assert.Same(a, windows[2]);
			call("InternalRemove", new object[] { b });
			Assert.Equal(-1, windows.IndexOf(b));
			call("InternalClear", new object[0]);
			Assert.Empty(windows);
			Assert.Empty(log);
		}
	}
}
