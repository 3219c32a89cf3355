/*
 * Pairs a spectrogram preset selector with a palette; one constructor copies both fields from
 * another instance and the other takes them as arguments, without validation.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Security;

using cylerel;
using cylerel.DSP;

using cylerel.Controls;

namespace cylerel.Controls
{
    internal class SpectrogramDisplayPreset
    {
        // these are the ones that really count
        public SpectrogramDisplayParameters.Preset m_preset;
        public Palette m_palette;

        // ease of use wrappers
        public SpectrogramDisplayPreset(SpectrogramDisplayPreset copy)
        {
            // Reads both fields from the source, which must not be null.
            m_preset = copy.m_preset;
            m_palette = copy.m_palette;
        }
        public SpectrogramDisplayPreset(SpectrogramDisplayParameters.Preset preset , Palette palette)
        {
            m_preset = preset;
            m_palette = palette;
        }
    }
}
