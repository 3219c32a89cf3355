/*
 * Bundles the settings for one spectral bands display look: a preset selector, two background
 * colours with a gradient angle, an edge colour, a band count and a palette. Two constructors fill
 * every field, either from another instance or from separate values, without checks.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Security;

using cylerel;
using cylerel.DSP;

using cylerel.Controls;

namespace cylerel.Controls
{
    internal class SpectralBandsDisplayPreset
    {
        // these are the ones that really count
        public SpectralBandsDisplayParameters.Preset m_preset;
        public Color m_backgroundColor1;
        public Color m_backgroundColor2;
        public float m_gradientAngle;
        public Color m_edgeColor;
        public uint m_numBands;
        public Palette m_palette;

        // ease of use wrappers
        public SpectralBandsDisplayPreset(SpectralBandsDisplayPreset copy)
        {
            // Copies all seven fields from the source, which must not be null.
            m_preset = copy.m_preset;
            m_backgroundColor1 = copy.m_backgroundColor1;
            m_backgroundColor2 = copy.m_backgroundColor2;
            m_edgeColor = copy.m_edgeColor;
            m_gradientAngle = copy.m_gradientAngle;
            m_numBands = copy.m_numBands;
            m_palette = copy.m_palette;
        }
        /// <summary>
        /// Stores each argument as given; a band count of zero is accepted, and the uint type rules
        /// out negatives.
        /// </summary>
        public SpectralBandsDisplayPreset(SpectralBandsDisplayParameters.Preset preset, Color background1, Color background2, float gradientAngle, Color edgeColor, uint numBand, Palette palette)
        {
            m_preset = preset;
            m_backgroundColor1 = background1;
            m_backgroundColor2 = background2;
            m_gradientAngle = gradientAngle;
            m_edgeColor = edgeColor;
            m_numBands = numBand;
            m_palette = palette;
        }
    }
}
