using System.Drawing;

namespace cylerel.Controls
{
	/// <summary>
	/// Look of the markers drawn by SignalDisplayRenderer.
	/// </summary>
	public class MarkerDisplayParameters
	{
		/// <summary>
		/// Where the label is drawn, beside the marker line.
		/// </summary>
		public enum MarkerLabelPosition
		{
			TopLeft,
			BottomLeft
		}

		public Color MarkerColor;
		public Color LabelColor;
		public bool DisplayLabel;
		public string FontName = FontFamily.GenericSansSerif.Name;
		public int FontSize = 8;
		public FontStyle FontStyle = FontStyle.Regular;
		public MarkerLabelPosition LabelPosition;
	}
}
