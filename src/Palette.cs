using System;
using System.Drawing;

namespace cylerel.Controls
{
	/// <summary>
	/// Turns a value from 0 to 1 into a colour of one of the Palettes.
	/// </summary>
	public class Palette
	{
		// Colour stops of each palette, in the order of the Palettes enum.
		private static readonly Color[][] s_stops =
		{
			new[] { Color.Black, Color.White },
			new[] { Color.Black, Color.Blue, Color.White },
			new[] { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red },
			new[] { Color.Lime, Color.Yellow, Color.Red },
			new[] { Color.Black, Color.Gray, Color.Yellow },
			new[] { Color.Black, Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Red }
		};

		private readonly Color[] m_stops;

		public Palette(Palettes palette)
		{
			m_stops = s_stops[(int)palette];
		}

		/// <summary>
		/// The colour at value, which is clamped to 0 to 1; the stops are spaced evenly and each
		/// channel is interpolated linearly between the two stops around value.
		/// </summary>
		public Color GetColor(float value)
		{
			float position = Math.Max(0f, Math.Min(1f, value)) * (m_stops.Length - 1);
			int i = Math.Min((int)position, m_stops.Length - 2);
			float t = position - i;
			Color a = m_stops[i];
			Color b = m_stops[i + 1];
			return Color.FromArgb(
				(int)Math.Round(a.R + (b.R - a.R) * t),
				(int)Math.Round(a.G + (b.G - a.G) * t),
				(int)Math.Round(a.B + (b.B - a.B) * t));
		}
	}
}
