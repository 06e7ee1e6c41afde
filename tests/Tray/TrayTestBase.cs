using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using nDVDControl;

namespace Tests.Tray {
	/// <summary>
	/// Keeps the program's settings ("nDVD\Control") and its Run entry as they were before each test, and stops the
	/// player stand-ins and programs that a test started. The tray tests share one collection: they run one at a time.
	/// </summary>
	[Xunit.Collection("Tray")]
	public abstract class TrayTestBase : IDisposable {
		const string RunKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
		const string RunValueName = "nDVD Control";
		static readonly string[] Settings = { "OnInsertion", "ReactionDelay", "SelectedF_Key", "F_Key_ON", "ShowStartMessage" };
		const string Missing = "(missing)";
		readonly Dictionary<string, string> saved = new Dictionary<string, string>();
		readonly object savedRun;
		readonly HashSet<int> playersBefore = new HashSet<int>(Players().Select(p => p.Id));
		protected readonly List<Process> Started = new List<Process>();
		readonly List<LowLevelKeyBoardhook> hooks = new List<LowLevelKeyBoardhook>();

		protected TrayTestBase() {
			foreach (string name in Settings)
				saved[name] = Interaction.GetSetting("nDVD", "Control", name, Missing);
			using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKeyPath))
				savedRun = run.GetValue(RunValueName);
			// The splash waits for a click; the tests start without it.
			Interaction.SaveSetting("nDVD", "Control", "ShowStartMessage", "0");
		}

		public void Dispose() {
			foreach (LowLevelKeyBoardhook hook in hooks)
				hook.Dispose();
			// The players go first, while the program that started them is there to reap them: a player left as a
			// zombie still counts as running for the next program's Timer1.
			foreach (Process process in NewPlayers().Concat(Started))
				if (!process.HasExited) {
					process.Kill();
					// An orphaned player is reaped by init, not by this process: a zombie is not waited for.
					process.WaitForExit(5000);
				}
			WaitFor(() => NewPlayers().Length == 0, 10000);
			foreach (KeyValuePair<string, string> setting in saved)
				if (setting.Value != Missing)
					Interaction.SaveSetting("nDVD", "Control", setting.Key, setting.Value);
				else if (Interaction.GetSetting("nDVD", "Control", setting.Key, Missing) != Missing)
					Interaction.DeleteSetting("nDVD", "Control", setting.Key);
			using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKeyPath))
				if (savedRun != null)
					run.SetValue(RunValueName, savedRun);
				else
					run.DeleteValue(RunValueName, false);
		}

		/// <summary>Whether the Run key holds the program's entry, read afresh.</summary>
		protected static bool RunEntry() {
			using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKeyPath))
				return run.GetValue(RunValueName) != null;
		}

		protected static void Store(string name, string value) {
			Interaction.SaveSetting("nDVD", "Control", name, value);
		}

		static Process[] Players() {
			return Process.GetProcessesByName("nDVD");
		}

		/// <summary>The player stand-ins started since the test began.</summary>
		protected Process[] NewPlayers() {
			return Players().Where(p => !playersBefore.Contains(p.Id)).ToArray();
		}

		/// <summary>Waits up to the time given for a condition, running the calling thread's messages meanwhile.</summary>
		protected static bool WaitFor(Func<bool> condition, int milliseconds) {
			return Editors.Sta.Pump(condition, milliseconds);
		}

		/// <summary>
		/// The FIFO on which the user32 stand-in of a process takes the drive events of stubs/dvd/dvd ("arrival E").
		/// </summary>
		protected static string BroadcastFifo(int pid) {
			string tmp = Environment.GetEnvironmentVariable("TMPDIR");
			return Path.Combine(string.IsNullOrEmpty(tmp) ? "/tmp" : tmp, ".devicebroadcast", pid.ToString());
		}

		protected static void Broadcast(int pid, string line) {
			using (StreamWriter fifo = new StreamWriter(new FileStream(BroadcastFifo(pid), FileMode.Open, FileAccess.Write)))
				fifo.Write(line + "\n");
		}

		/// <summary>Runs the test body on a thread of its own in a single-threaded apartment, as Windows Forms needs.</summary>
		protected static void OnSta(Action body) {
			Editors.Sta.Run(body);
		}

		/// <summary>
		/// A new tray form, with Timer1 stopped before it could tick: it ends the whole test process when it sees a
		/// process named nDVD. Its keyboard hook is removed when the test ends.
		/// </summary>
		protected frmnDVDcontrol NewForm() {
			frmnDVDcontrol form = new frmnDVDcontrol();
			Field<System.Windows.Forms.Timer>(form, "_Timer1").Enabled = false;
			hooks.Add(Field<LowLevelKeyBoardhook>(form, "_llkb"));
			return form;
		}

		protected static T Field<T>(object owner, string name) {
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		protected static MenuItem Item(frmnDVDcontrol form, int number) {
			return Field<MenuItem>(form, "_MenuItem" + number);
		}

		/// <summary>The numbers of the checked items among those given.</summary>
		protected static int[] Checked(frmnDVDcontrol form, params int[] numbers) {
			return numbers.Where(n => Item(form, n).Checked).ToArray();
		}
	}
}
