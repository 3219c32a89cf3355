using cylerel.DATA;
using Xunit;

namespace cylerel.Controls.Tests
{
	public class SignalPeaksTests
	{
		[Fact]
		public void RangeLongerThanWidthGivesTheExtremesOfEachShare()
		{
			float[] signals = { 0.1f, -0.5f, 0.9f, 0.2f, -0.3f, 0.4f, 0.6f, -0.8f, 0.0f };
			uint start = 1, end = 7;

			SignalPeaks peaks = new SignalPeaks(signals, 3, ref start, ref end);

			Assert.Equal(new[] { -0.5f, -0.3f, 0.4f }, peaks.Min);
			Assert.Equal(new[] { 0.9f, 0.2f, 0.6f }, peaks.Max);
			Assert.Equal(1u, start);
			Assert.Equal(7u, end);
		}

		[Fact]
		public void RangeShorterThanWidthGivesOneEntryASample()
		{
			float[] signals = { 0.1f, -0.5f, 0.9f, 0.2f };
			uint start = 1, end = 3;

			SignalPeaks peaks = new SignalPeaks(signals, 100, ref start, ref end);

			Assert.Equal(new[] { -0.5f, 0.9f }, peaks.Min);
			Assert.Equal(new[] { -0.5f, 0.9f }, peaks.Max);
		}

		[Fact]
		public void OffsetsPastTheSignalAreClamped()
		{
			float[] signals = { 0.1f, -0.5f, 0.9f, 0.2f };
			uint start = 10, end = 50;

			SignalPeaks peaks = new SignalPeaks(signals, 2, ref start, ref end);

			Assert.Equal(4u, end);
			Assert.Equal(4u, start);
			Assert.Empty(peaks.Min);
		}
	}
}
