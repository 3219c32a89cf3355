using System.Drawing;
using Xunit;

namespace cylerel.Controls.Tests
{
	public class PaletteTests
	{
		[Fact]
		public void ValuesRunThroughTheStopsAndAreClamped()
		{
			Palette palette = new Palette(Palettes.ColdBlue);

			Assert.Equal(Color.FromArgb(0, 0, 0), palette.GetColor(0f));
			Assert.Equal(Color.FromArgb(0, 0, 255), palette.GetColor(0.5f));
			Assert.Equal(Color.FromArgb(128, 128, 255), palette.GetColor(0.75f));
			Assert.Equal(Color.FromArgb(255, 255, 255), palette.GetColor(1f));
			Assert.Equal(Color.FromArgb(255, 255, 255), palette.GetColor(7f));
			Assert.Equal(Color.FromArgb(0, 0, 0), palette.GetColor(-2f));
		}
	}
}
