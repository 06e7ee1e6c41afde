using System;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Editors {
	/// <summary>
	/// Runs WinForms work on an STA thread and rethrows what it threw.
	/// </summary>
	static class Sta {
		public static void Run(Action action) {
			Exception error = null;
			Thread t = new Thread(() => {
				try { action(); } catch(Exception e) { error = e; }
			});
			t.SetApartmentState(ApartmentState.STA);
			t.IsBackground = true;
			t.Start();
			// A window left waiting for input fails its test instead of holding the whole run.
			if(!t.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("STA: still running after 2 minutes");
			if(error != null) throw new Exception("STA: " + error.Message, error);
		}
		/// <summary>
		/// Pumps messages until the condition holds or the time is up.
		/// </summary>
		public static bool Pump(Func<bool> done, int ms) {
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while(!done() && DateTime.Now < end) {
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}
	}
}
