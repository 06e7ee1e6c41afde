/*
 * Checks that the progress bar clamps Position to Minimum..Maximum through direct sets, steps,
 * range changes and a non-numeric EditValue.
 */
using System;
using DevExpress.SolriNex.Controls.XtraEditors;
using Xunit;

namespace Tests.Editors {
	public class ProgressBarTests {
		[Fact]
		public void PositionStaysInTheRangeThroughStepsAndRangeChanges() {
			Sta.Run(() => {
				using(ProgressBarControl pb = new ProgressBarControl()) {
					// Trace: 130 clamps to 100, and 95 plus a step also stops at 100. Decrementing
					// by 30 gives 70, and Maximum 50 pulls it to 50. Minimum 60 is capped at 50,
					// so Increment(-80) has no room to move, and "abc" leaves 50 in place.
					pb.Position = 130;
					Assert.Equal(100, pb.Position);
					pb.Position = 95;
					pb.PerformStep();
					Assert.Equal(100, pb.Position);
					pb.Decrement(30);
					Assert.Equal(70, pb.Position);
					pb.Properties.Maximum = 50;
					Assert.Equal(50, pb.Position);
					pb.Properties.Minimum = 60;
					Assert.Equal(50, pb.Properties.Minimum);
					pb.Increment(-80);
					Assert.Equal(50, pb.Position);
					pb.EditValue = "abc";
					Assert.Equal(50, pb.Position);
				}
			});
		}
	}
}
