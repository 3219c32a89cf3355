using System.Drawing;

namespace cylerel.Controls
{
	/// <summary>
	/// Look of the regions, or of the selections, drawn by SignalDisplayRenderer.
	/// </summary>
	public class RegionDisplayParameters
	{
		/// <summary>
		/// Where the label is drawn, beside the start of the region.
		/// </summary>
		public enum RegionLabelPosition
		{
			TopLeft,
			BottomLeft
		}

		public Color BackColor1;
		public Color BackColor2;
		/// <summary>
		/// Colours of the signal inside the region.
		/// </summary>
		public Color SignalColor1;
		public Color SignalColor2;
		public Color BorderColor;
		public Color LabelColor;
		public bool DisplayBorders;
		public bool DisplayLabel;
		public string FontName = FontFamily.GenericSansSerif.Name;
		public int FontSize = 8;
		public FontStyle FontStyle = FontStyle.Regular;
		public RegionLabelPosition LabelPosition;
	}
}
