using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests.Tray {
	/// <summary>
	/// nDVDControl.exe started as the program it is, from the test folder where the build puts it with its stand-ins
	/// (run by the copy of the Mono runtime named nDVDControl, so that its process has the program's name), on the
	/// display of the test run. The player stand-in it starts is nDVD.exe beside it.
	/// </summary>
	[Collection("Tray")]
	public class RunningProgramTests : TrayTestBase {
		static readonly string Folder = Path.GetDirectoryName(typeof(nDVDControl.frmnDVDcontrol).Assembly.Location);

		Process Run() {
			Process program = Process.Start(new ProcessStartInfo(Path.Combine(Folder, "nDVDControl"), "nDVDControl.exe") { WorkingDirectory = Folder, UseShellExecute = false });
			Started.Add(program);
			return program;
		}

		Process Start() {
			Process program = Run();
			// The user32 stand-in makes the FIFO when the program loads it, just before it creates its hook and
			// monitor; the window is up a moment later.
			Assert.True(WaitFor(() => File.Exists(BroadcastFifo(program.Id)), 20000));
			Thread.Sleep(1500);
			return program;
		}

		[Fact]
		public void ASecondCopyEndsAtOnce() {
			Process first = Start();
			Process second = Run();
			Assert.True(second.WaitForExit(20000));
			Assert.False(first.HasExited);
		}

		[Fact]
		public void AnInsertedDiscStartsThePlayerAfterTheDelayAndTheProgramThenCloses() {
			Store("OnInsertion", "Run");
			Store("ReactionDelay", "1");
			Process program = Start();
			Stopwatch watch = Stopwatch.StartNew();
			Broadcast(program.Id, "arrival E");
			Assert.True(WaitFor(() => NewPlayers().Length > 0, 5000));
			Assert.InRange(watch.ElapsedMilliseconds, 900, 5000);
			// Timer1 sees the player and ends the program.
			Assert.True(program.WaitForExit(5000));
		}

		/// <summary>
		/// The icon docks in a system tray (trayer, at the top right of the display) and is clicked there (xdotool): a left
		/// click, or "Launch nDVD", the first item of the menu that a right click opens to the left below the pointer.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ALeftClickOnTheTrayIconOrLaunchNDVDStartsThePlayer(bool menu) {
			Process tray = Process.Start(new ProcessStartInfo("trayer", "--edge top --align right --widthtype pixel --width 100 --heighttype pixel --height 32") { UseShellExecute = false });
			Started.Add(tray);
			Process geometry = Process.Start(new ProcessStartInfo("xdotool", "getdisplaygeometry") { UseShellExecute = false, RedirectStandardOutput = true });
			int width = int.Parse(geometry.StandardOutput.ReadToEnd().Split(' ')[0]);
			Start();
			string icon = (width - 13) + " 16";
			if (menu) {
				Process.Start("xdotool", "mousemove " + icon + " click 3").WaitForExit();
				Thread.Sleep(1000);
				Process.Start("xdotool", "mousemove " + (width - 133) + " 28").WaitForExit();
				Thread.Sleep(500);
				Process.Start("xdotool", "click 1").WaitForExit();
			} else {
				Process.Start("xdotool", "mousemove " + icon + " click 1").WaitForExit();
			}
			Assert.True(WaitFor(() => NewPlayers().Length > 0, 5000));
		}

		/// <summary>The keys are typed on the display (xdotool) and reach the program through its keyboard hook.</summary>
		[Fact]
		public void OnlyTheSelectedCtrlShiftKeyStartsThePlayer() {
			Store("SelectedF_Key", "F3");
			Start();
			Process.Start("xdotool", "key ctrl+shift+F2").WaitForExit();
			Assert.False(WaitFor(() => NewPlayers().Length > 0, 1500));
			Process.Start("xdotool", "key ctrl+shift+F3").WaitForExit();
			Assert.True(WaitFor(() => NewPlayers().Length > 0, 5000));
		}
	}
}
