namespace cylerel.Controls
{
	/// <summary>
	/// Settings of the spectrogram view; for now only the names of its saved looks.
	/// </summary>
	public class SpectrogramDisplayParameters
	{
		public enum Preset
		{
			Default
		}
	}
}
