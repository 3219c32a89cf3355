namespace cylerel.Controls
{
	/// <summary>
	/// Settings of the bands view; for now only the names of its saved looks.
	/// </summary>
	public class SpectralBandsDisplayParameters
	{
		public enum Preset
		{
			Default
		}
	}
}
