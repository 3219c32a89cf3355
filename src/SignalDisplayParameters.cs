using System.Collections.Generic;
using System.Drawing;
using cylerel.DATA;

namespace cylerel.Controls
{
	/// <summary>
	/// Everything SignalDisplayRenderer.Render needs to draw a signal: the samples or their peaks,
	/// the displayed range, colours, filling mode, regions, selections, markers and vertical zoom.
	/// </summary>
	public class SignalDisplayParameters
	{
		/// <summary>
		/// How the space between the minimum and maximum peaks is filled.
		/// </summary>
		public enum FillingMode
		{
			Solid,
			Gradient,
			AxisCenteredGradient,
			FeatureBased
		}

		/// <summary>
		/// Names of the saved looks.
		/// </summary>
		public enum Preset
		{
			Default
		}

		public Color BackColor1;
		public Color BackColor2;
		public float BackAngle;

		/// <summary>
		/// Samples from -1 to 1.
		/// </summary>
		public float[] Signals;
		/// <summary>
		/// Peaks of the displayed range; Render computes and stores them when null.
		/// </summary>
		public SignalPeaks Peaks;
		public uint DisplayStartOffset;
		public uint DisplayEndOffset;

		public Color EdgeColor;
		public Color SignalColor1;
		public Color SignalColor2;
		public FillingMode SignalFillingMode;
		/// <summary>
		/// Feature curve for FeatureBased filling: X from 0 to 1 across the width, Y from 0 to 1
		/// through the palette.
		/// </summary>
		public List<PointF> FeatureData;
		public Palettes FeaturePalette;

		public List<Segment<object>> Regions;
		public RegionDisplayParameters RegionParameters = new RegionDisplayParameters();
		public List<Segment<object>> Selections;
		public RegionDisplayParameters SelectionParameters = new RegionDisplayParameters();
		public List<Segment<float>> Markers;
		public MarkerDisplayParameters MarkerParameters = new MarkerDisplayParameters();

		/// <summary>
		/// The band of levels stretched over the whole height; 1 and -1 show it unzoomed.
		/// </summary>
		public float DisplayMaxLevel = 1f;
		public float DisplayMinLevel = -1f;
	}
}
