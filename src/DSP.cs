// Imported by the spectral presets, which use nothing from it yet.
namespace cylerel.DSP { }
