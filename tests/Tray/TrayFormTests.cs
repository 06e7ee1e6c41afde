/*
 * Runs the tray form in this process on an STA thread through OnSta, with choices written through
 * Store beforehand. Each test inspects the form by menu item index through Item and Checked, and
 * by private field name through Field. The tests cover startup from stored choices, one-at-a-time
 * checking, the delayed reaction to a disc arrival, the Run entry, closing, the Ctrl+Shift key
 * menu, drive mask names and resource lookup. These tests share the Tray collection with the
 * program tests, so xUnit runs them one after another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using nDVDControl;
using nDVDControl.DeviceMonitor;
using Xunit;

namespace Tests.Tray {
	/// <summary>The tray form in this process, driven through its own menu items and window messages.</summary>
	[Collection("Tray")]
	public class TrayFormTests : TrayTestBase {
		[Fact]
		public void StartShowsTheStoredChoicesAndJoinsTheHookAndTheMonitor() {
			Store("OnInsertion", "Message");
			Store("ReactionDelay", "10");
			Store("SelectedF_Key", "F7");
			using (RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
				run.SetValue("nDVD Control", "nDVDControl.exe");
			OnSta(() => {
				using (frmnDVDcontrol form = NewForm()) {
					// "Message" checks item 5 of 4 to 6, and a delay of 10 checks item 18 and sets
					// a 10000 ms timer. F7 checks item 30, since F1 to F12 map to items 24 to 35.
					Assert.Equal(new[] { 5 }, Checked(form, 4, 5, 6));
					Assert.Equal(new[] { 18 }, Checked(form, 15, 16, 17, 18, 19, 20));
					Assert.Equal(10000, Field<Timer>(form, "_Timer2").Interval);
					Assert.True(Item(form, 30).Checked);
					// The Run value written above makes item 12 checked.
					Assert.True(Item(form, 12).Checked);
					Assert.NotNull(Field<LowLevelKeyBoardhook>(form, "_llkb"));
					Assert.NotNull(Field<DeviceVolumeMonitor>(form, "mCDWatch"));
				}
			});
		}

		[Fact]
		public void InsertionAndDelayChoicesAreStoredAndCheckedOneAtATime() {
			OnSta(() => {
				using (frmnDVDcontrol form = NewForm()) {
					Item(form, 6).PerformClick();
					Item(form, 15).PerformClick();
					Assert.Equal(new[] { 6 }, Checked(form, 4, 5, 6));
					Assert.Equal(new[] { 15 }, Checked(form, 15, 16, 17, 18, 19, 20));
					// Item 15 sets a 1000 ms delay, one second.
					Assert.Equal(1000, Field<Timer>(form, "_Timer2").Interval);
				}
				// A new start reads the choices back.
				using (frmnDVDcontrol form = NewForm()) {
					Assert.Equal(new[] { 6 }, Checked(form, 4, 5, 6));
					Assert.Equal(new[] { 15 }, Checked(form, 15, 16, 17, 18, 19, 20));
				}
			});
		}

		/// <summary>
		/// The disc arrives as the system's WM_DEVICECHANGE broadcast to this process's windows (the user32 stand-in
		/// delivers it). After the delay the message names the drive; with "Do Nothing" nothing shows.
		/// </summary>
		[Theory]
		[InlineData(5, true)]
		[InlineData(6, false)]
		public void AnInsertedDiscWaitsTheDelayThenShowsTheMessageOrNothing(int choice, bool message) {
			OnSta(() => {
				using (frmnDVDcontrol form = NewForm()) {
					Item(form, choice).PerformClick();
					Item(form, 15).PerformClick();
					string shown = null;
					Stopwatch watch = new Stopwatch();
					// The message box is modal on this thread, so a Forms timer, which still ticks
					// inside its loop, finds the box, reads its text, stops the clock and answers
					// No.
					Timer answer = new Timer { Interval = 50 };
					answer.Tick += (s, e) => {
						Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Text == "nDVD Control");
						if (box == null)
							return;
						// Mono's message box keeps its text in this field.
						shown = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
						watch.Stop();
						box.DialogResult = DialogResult.No;
					};
					answer.Start();
					watch.Start();
					Broadcast(Process.GetCurrentProcess().Id, "arrival E");
					// The wait's result is not asserted: with "Do Nothing" it runs the full 3 s
					// and shown stays null.
					WaitFor(() => shown != null, 3000);
					answer.Stop();
					if (message) {
						Assert.Contains(@"E:\", shown);
						// Item 15 sets a one-second delay, hence the 900 ms lower bound.
						Assert.InRange(watch.ElapsedMilliseconds, 900, 3000);
					} else {
						Assert.Null(shown);
					}
				}
			});
		}

		[Fact]
		public void StartWithTheSystemTogglesTheRunEntry() {
			OnSta(() => {
				using (frmnDVDcontrol form = NewForm()) {
					// Works from the current state, since another test may have left the Run value
					// set.
					bool was = Item(form, 12).Checked;
					Item(form, 12).PerformClick();
					Assert.Equal(!was, Item(form, 12).Checked);
					Assert.Equal(!was, RunEntry());
					Item(form, 12).PerformClick();
					Assert.Equal(was, RunEntry());
				}
			});
		}

		[Fact]
		public void CloseRemovesTheIconAndClosesTheForm() {
			OnSta(() => {
				// Not in a using, because Close must dispose the form itself.
				frmnDVDcontrol form = NewForm();
				NotifyIcon icon = Field<NotifyIcon>(form, "_NotifyIcon1");
				Item(form, 1).PerformClick();
				Assert.False(icon.Visible);
				Assert.True(form.IsDisposed);
			});
		}

		[Theory]
		[InlineData("F12", 35)]
		[InlineData("", 23)]
		[InlineData("f3", 0)]
		public void CtrlKeysChecksOnlyTheStoredKey(string stored, int expected) {
			OnSta(() => {
				using (frmnDVDcontrol form = NewForm()) {
					// Stored after the form is made, so only CtrlKeys reads it: "F12" checks item
					// 35, an empty value checks 23, and lowercase "f3" checks none of the 13
					// items.
					Store("SelectedF_Key", stored);
					form.CtrlKeys();
					int[] all = Enumerable.Range(23, 13).ToArray();
					Assert.Equal(expected == 0 ? new int[0] : new[] { expected }, Checked(form, all));
				}
			});
		}

		[Fact]
		public void MaskToLogicalPathsNamesEachDriveOfTheMask() {
			OnSta(() => {
				using (Form window = new Form()) {
					DeviceVolumeMonitor monitor = new DeviceVolumeMonitor(window.Handle);
					// Bit n names drive letter A plus n: bit 4 is E, bits 0, 3 and 25 give A, D
					// and Z joined by commas, and no bits give an empty string.
					Assert.Equal(@"E:\", monitor.MaskToLogicalPaths(1 << 4));
					Assert.Equal(@"A:\,D:\,Z:\", monitor.MaskToLogicalPaths(1 | 1 << 3 | 1 << 25));
					Assert.Equal("", monitor.MaskToLogicalPaths(0));
				}
			});
			Assert.Throws<DeviceVolumeMonitorException>(() => new DeviceVolumeMonitor(IntPtr.Zero));
		}

		[Fact]
		public void GetEmbeddedResourceFindsTheProgramsResourcesByNameWithOrWithoutItsNamespace() {
			// Accepts the bare name, the namespaced name and a backslash-separated one; an unknown
			// name gives null.
			Assert.IsAssignableFrom<Stream>(EmbeddedResource.GetEmbeddedResource("frmnDVDcontrol.resources"));
			Assert.IsAssignableFrom<Stream>(EmbeddedResource.GetEmbeddedResource("nDVDControl.frmnDVDcontrol.resources"));
			Assert.IsAssignableFrom<Stream>(EmbeddedResource.GetEmbeddedResource("nDVDControl\\frmnDVDcontrol.resources"));
			Assert.Null(EmbeddedResource.GetEmbeddedResource("no-such.txt"));
		}
	}
}
