/*
 * Defines six named colour palette choices as a plain enumeration.
 */
namespace cylerel.Controls
{
	public enum Palettes
	{
		BlackAndWhite,
		ColdBlue,
		Spectral,
		EQ,
		BlackGrayYellow,
		SpectralBlue
	}
}
