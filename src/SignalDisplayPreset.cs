/*
 * Bundles a preset value with a display color set (two background colors, a gradient angle, an
 * edge color and two wave colors), built from explicit values or copied from another instance.
 */
using System.Drawing;

namespace cylerel.Controls
{
    internal class SignalDisplayPreset
    {
        public SignalDisplayParameters.Preset m_preset;

        public Color m_backgroundColor1;
        public Color m_backgroundColor2;
        public float m_gradientAngle;
        public Color m_edgeColor;
        public Color m_waveColor1;
        public Color m_waveColor2;

        /// <summary>
        /// Copies each field one by one. A null copy throws NullReferenceException on the first
        /// read.
        /// </summary>
        public SignalDisplayPreset(SignalDisplayPreset copy)
        {
            m_preset = copy.m_preset;
            m_backgroundColor1 = copy.m_backgroundColor1;
            m_backgroundColor2 = copy.m_backgroundColor2;
            m_edgeColor = copy.m_edgeColor;
            m_gradientAngle = copy.m_gradientAngle;
            m_waveColor1 = copy.m_waveColor1;
            m_waveColor2 = copy.m_waveColor2;
        }

        /// <summary>
        /// The parameter order differs from the field order: edgeColor comes before the wave
        /// colors, and gradientAngle is last.
        /// </summary>
        public SignalDisplayPreset(SignalDisplayParameters.Preset preset, Color background1, Color background2, Color edgeColor, Color waveColor1, Color waveColor2, float gradientAngle)
        {
            m_preset = preset;
            m_backgroundColor1 = background1;
            m_backgroundColor2 = background2;
            m_gradientAngle = gradientAngle;
            m_edgeColor = edgeColor;
            m_waveColor1 = waveColor1;
            m_waveColor2 = waveColor2;
        }
    }
}
