/*
 * Paints a waveform view into a new bitmap as large as rc and returns it. The layers go in a fixed
 * order, each covering the last: gradient background, region and selection fills, min/max peak
 * strokes with an edge outline, region and selection borders, region labels, markers, and finally
 * an optional vertical zoom of the whole image. Peaks already set in parameters are reused.
 * Otherwise SignalPeaks computes them from the signals, and the peaks and any offsets it adjusted
 * are written back through the ref parameter for the next call. One drawing path handles exactly
 * one peak per pixel column; another handles any other peak count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using cylerel.DATA;

namespace cylerel.Controls
{
	/// <summary>
	/// Manages the rendering of signals an all required decoration on a System.Drawing.Graphics object
	/// </summary>
	public class SignalDisplayRenderer
	{
		/// <summary>
		///  Static rendering function to draw on a System.Drawing.Graphics object according to a set 
		///  of display parameters and using signal peaks.
		/// </summary>    
		public static System.Drawing.Bitmap Render(System.Drawing.Graphics g,
			ref Rectangle rc, ref SignalDisplayParameters parameters)
		{
			// The caller receives this bitmap and owns it; backg is disposed before each of the
			// three returns.
			System.Drawing.Bitmap back = new Bitmap(rc.Width, rc.Height);
			Graphics backg = Graphics.FromImage(back);
			// Antialiasing applies to every later line drawn through backg, including the thin
			// per-column peak strokes.
			backg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// cy is the vertical centre in pixels, and a sample value v is drawn at y = cy - v*cy,
			// so +1 reaches the top row and -1 reaches 2*cy. For example, a height of 200 gives cy
			// 100, so v 0.5 lands at y 50.
			int cy = rc.Height / 2;

			// The background is painted before the early exits, so even a view with nothing to
			// plot returns a filled bitmap.
			LinearGradientBrush backgroundBrush = new LinearGradientBrush(rc, parameters.BackColor1, parameters.BackColor2, parameters.BackAngle);
			backg.FillRectangle(backgroundBrush, rc);
			backgroundBrush.Dispose();

			// With neither raw signals nor cached peaks there is nothing to plot, so only the
			// background is returned.
			if (parameters.Signals == null && parameters.Peaks == null)
			{
				backg.Dispose();
				return back;
			}

			// This is the column count requested from SignalPeaks; comparing it with the peak
			// count later chooses the drawing path.
			UInt32 displayWidth = (uint)rc.Width;
			SignalPeaks peaks = null;

			// These start as the requested range; all offset-to-pixel conversions below use them,
			// including any adjustment SignalPeaks makes.
			UInt32 actualStartOffset = parameters.DisplayStartOffset;
			UInt32 actualEndOffset = parameters.DisplayEndOffset;

			// A non-null Peaks is used without checking it against Signals or the offsets, so a
			// new range only takes effect once Peaks is null again.
			if (parameters.Peaks != null)
			{
				peaks = parameters.Peaks;
			}
			else
			{
				// SignalPeaks may move the offsets through ref; copying them back keeps parameters
				// consistent with the peaks stored alongside them.
				peaks = new SignalPeaks(parameters.Signals, displayWidth, ref actualStartOffset, ref actualEndOffset);
				parameters.DisplayStartOffset = actualStartOffset;
				parameters.DisplayEndOffset = actualEndOffset;
				parameters.Peaks = peaks;
			}

			// A range of zero or one offset cannot be spread across the width, and the conversions
			// below divide by End minus Start, so a flat centre line in EdgeColor is drawn
			// instead.
			if ( parameters.DisplayStartOffset == parameters.DisplayEndOffset || parameters.DisplayStartOffset + 1 == parameters.DisplayEndOffset)
			{
				Pen linePen = new Pen(parameters.EdgeColor);
				backg.DrawLine(linePen, new Point(0, cy), new Point(back.Width - 1, cy));
				linePen.Dispose();
				backg.Dispose();
				return back;
			}


			// Display Regions
			if (parameters.Regions != null)
			{
				// Region fills come before the signal so the waveform stays visible on top; the
				// test keeps only segments that overlap the visible range.
				foreach (Segment<object> r in parameters.Regions)
				{
					if (r.StartOffset < actualEndOffset && r.EndOffset > actualStartOffset)
					{
						// Offset to pixel: x = (offset - start) * width / (end - start), done in
						// float so an earlier offset gives a negative x. For example, start 1000,
						// end 2000 and width 500 give 250 for offset 1500, and -100 for offset
						// 800, clamped to 0.
						int x1 = (int)(((float)r.StartOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x1 < 0) x1 = 0;
						int x2 = (int)(((float)r.EndOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						// The end is clamped to the last column, so a region running past the view
						// ends at the right edge.
						if (x2 >= rc.Width) x2 = rc.Width - 1;
						Rectangle rectRgn = new Rectangle(x1, 0, x2 - x1, rc.Height);
						// Regions whose ends map to the same column are skipped, since a
						// LinearGradientBrush cannot be built on an empty rectangle.
						if (rectRgn.Width > 0 && rectRgn.Height > 0)
						{
							// Region fills always use a 45 degree gradient, independent of
							// BackAngle.
							LinearGradientBrush rgnFill = new LinearGradientBrush(rectRgn, parameters.RegionParameters.BackColor1, parameters.RegionParameters.BackColor2, 45f);
							backg.FillRectangle(rgnFill, rectRgn);
							rgnFill.Dispose();
						}

					}
				}
			}

			// Display Selections
			if (parameters.Selections != null)
			{
				// Selections use the same mapping and are painted after regions, so where both
				// overlap, the selection colours cover the region fill.
				foreach (Segment<object> r in parameters.Selections)
				{
					if (r.StartOffset < actualEndOffset && r.EndOffset > actualStartOffset)
					{

						int x1 = (int)(((float)r.StartOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x1 < 0) x1 = 0;
						int x2 = (int)(((float)r.EndOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x2 >= rc.Width) x2 = rc.Width - 1;
						Rectangle rectRgn = new Rectangle(x1, 0, x2 - x1, rc.Height);
						if (rectRgn.Width > 0 && rectRgn.Height > 0)
						{
							LinearGradientBrush rgnFill = new LinearGradientBrush(rectRgn, parameters.SelectionParameters.BackColor1, parameters.SelectionParameters.BackColor2, 45f);
							backg.FillRectangle(rgnFill, rectRgn);
							rgnFill.Dispose();
						}

					}
				}
			}

			// Render signal peaks

			if (peaks.Min.Length == displayWidth)
			{

				// Not downsampled : 1 peak for each horisontal point
				Palette palette = new Palette(parameters.FeaturePalette);
				// Integer points: X is the column itself and Y comes from the cy mapping,
				// truncated toward zero.
				Point[] pMin = new Point[displayWidth];
				Point[] pMax = new Point[displayWidth];

				for (int n = 0; n < displayWidth; n++)
				{
					pMin[n].X = pMax[n].X = n;
					pMin[n].Y = (int)((double)cy - (peaks.Min[n] * (double)cy));
					pMax[n].Y = (int)((double)cy - (peaks.Max[n] * (double)cy));
					// These flags choose each column's colours, and in every filling mode a
					// selection takes precedence over a region.
					bool sel = false;
					bool reg = false;
					if (parameters.Regions != null)
					{
						// Pixel to offset; the int n times the uint range is computed as a long,
						// so it cannot overflow.
						UInt32 offset = (UInt32)((n * (actualEndOffset - actualStartOffset) / displayWidth) + actualStartOffset);
						// Unlike the overlap test used for fills, this test includes both ends, so
						// a column whose offset equals EndOffset is coloured as inside.
						foreach (Segment<object> r in parameters.Regions)
						{
							if (offset >= r.StartOffset && offset <= r.EndOffset)
							{
								reg = true;
								break;
							}
						}
					}
					if (parameters.Selections != null)
					{
						UInt32 offset = (UInt32)((n * (actualEndOffset - actualStartOffset) / displayWidth) + actualStartOffset);
						foreach (Segment<object> r in parameters.Selections)
						{
							if (offset >= r.StartOffset && offset <= r.EndOffset)
							{
								sel = true;
								break;
							}
						}
					}

					// Solid, Gradient and FeatureBased draw one stroke from the min point to the
					// max point; AxisCenteredGradient draws two strokes outward from the centre.
					// Any other mode leaves only the edge outline.
					switch (parameters.SignalFillingMode)
					{
						case SignalDisplayParameters.FillingMode.Solid:
							{
								Pen p = null;
								if (sel)
									p = new Pen(parameters.SelectionParameters.SignalColor1);
								else if (reg)
									p = new Pen(parameters.RegionParameters.SignalColor1);
								else
									p = new Pen(parameters.SignalColor1);
								backg.DrawLine(p, pMin[n], pMax[n]);
								// Pens and brushes hold GDI+ handles, so each one is disposed
								// right after its single stroke.
								p.Dispose();
							}
							break;
						case SignalDisplayParameters.FillingMode.Gradient:
							{
								// Both gradient points sit on the same x, so colour varies with
								// height only: Color1 at the top row fades to Color2 at the bottom
								// row, whatever the column.
								Brush b = null;
								if (sel)
									b = new LinearGradientBrush(new Point(rc.Width / 2, 0), new Point(rc.Width / 2, rc.Height - 1), parameters.SelectionParameters.SignalColor1, parameters.SelectionParameters.SignalColor2);
								else if (reg)
									b = new LinearGradientBrush(new Point(rc.Width / 2, 0), new Point(rc.Width / 2, rc.Height - 1), parameters.RegionParameters.SignalColor1, parameters.RegionParameters.SignalColor2);
								else
									b = new LinearGradientBrush(new Point(rc.Width / 2, 0), new Point(rc.Width / 2, rc.Height - 1), parameters.SignalColor1, parameters.SignalColor2);
								Pen p = new Pen(b);
								backg.DrawLine(p, pMin[n], pMax[n]);
								p.Dispose();
								b.Dispose();
							}
							break;
						case SignalDisplayParameters.FillingMode.AxisCenteredGradient:
							{
								Brush b = null;
								// The gradient runs from Color1 at the centre line down to Color2
								// at the bottom row.
								if (sel)
									b = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, rc.Height - 1), parameters.SelectionParameters.SignalColor1, parameters.SelectionParameters.SignalColor2);
								else if (reg)
									b = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, rc.Height - 1), parameters.RegionParameters.SignalColor1, parameters.RegionParameters.SignalColor2);
								else
									b = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, rc.Height - 1), parameters.SignalColor1, parameters.SignalColor2);
								Pen p = new Pen(b);
								// The lower half runs from the centre axis down to the minimum
								// peak using the selection or region colours; the upper half
								// always uses the plain signal colours.
								backg.DrawLine(p, new Point(pMin[n].X, rc.Height / 2), pMin[n]);
								p.Dispose();
								b.Dispose();
								// This brush mirrors the first one upward, from Color1 at the
								// centre to Color2 at the top row.
								Brush b2 = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, 0), parameters.SignalColor1, parameters.SignalColor2);
								Pen p2 = new Pen(b2);
								backg.DrawLine(p2, new Point(pMax[n].X, rc.Height / 2), pMax[n]);
								p2.Dispose();
								b2.Dispose();
							}
							break;
						case SignalDisplayParameters.FillingMode.FeatureBased:
							{
								// The value stays 0 when FeatureData is empty.
								float featureVal = 0;
								// Feature data holds points with X as a 0 to 1 fraction of the
								// width; one point gives a constant value, none gives 0.
								if (parameters.FeatureData.Count == 1)
								{
									featureVal = parameters.FeatureData[0].Y;
								}
								else if (parameters.FeatureData.Count > 1)
								{
									// The column's 0 to 1 fraction: the first column is 0 and the
									// last is 1; for example, width 501 and n 250 give 0.5.
									float  xpp = (float)n / (float)(displayWidth - 1);
									int featurepointidx = 1;
									// From the second point on, finds the first point beyond xpp,
									// stopping at the last point, then interpolates linearly from
									// the point before it; e.g. points (0,0) and (1,10) give 5 at
									// xpp 0.5.
									while (featurepointidx < parameters.FeatureData.Count - 1 && parameters.FeatureData[featurepointidx].X <= xpp)
										featurepointidx++;
									// Past the last point, the search stops at the final pair and
									// extrapolates. For example, points (0,0), (0.5,10) and
									// (0.8,4) at xpp 0.9 use the last two points: 10 - 6*0.4/0.3 =
									// 2.
									featureVal = parameters.FeatureData[featurepointidx - 1].Y + (parameters.FeatureData[featurepointidx].Y - parameters.FeatureData[featurepointidx - 1].Y) * (xpp - parameters.FeatureData[featurepointidx - 1].X) / (parameters.FeatureData[featurepointidx].X - parameters.FeatureData[featurepointidx - 1].X);
								}

								// The interpolated value picks the stroke colour from the palette
								// built from FeaturePalette.
								Pen p = new Pen(palette.GetColor(featureVal));
								backg.DrawLine(p, pMin[n], pMax[n]);
								p.Dispose();
							}
							break;
					}

				}
				// The outline is drawn after all strokes, joining the min points and the max
				// points into two polylines that form the envelope.
				Pen edgePen = new Pen(parameters.EdgeColor);
				backg.DrawLines(edgePen, pMin);
				backg.DrawLines(edgePen, pMax);
				edgePen.Dispose();
			}
			else
			{
				// Subsampled : more than one peak for each horizontal position
				// This is where the magic occurs
				Palette palette = new Palette(parameters.FeaturePalette);
				// Positions are fractional here, because the peak count and the pixel width
				// differ.
				PointF[] pMin = new PointF[peaks.Min.Length];
				PointF[] pMax = new PointF[peaks.Max.Length];

				for (int n = 0; n < pMin.Length; n++)
				{
					// x = n * width / (count - 1), so the first peak lands at 0 and the last at
					// displayWidth itself. For example, 1001 peaks over a width of 500 put peak
					// 500 at x 250.
					pMin[n].X = (float)(n) * (float)displayWidth / (float)(pMin.Length - 1);
					pMax[n].X = (float)(n) * (float)displayWidth / (float)(pMax.Length - 1);
					// Y is truncated to a whole pixel before being stored as float, matching the
					// other path, while X stays fractional.
					pMin[n].Y = (float)(int)((double)cy - (peaks.Min[n] * (double)cy));
					pMax[n].Y = (float)(int)((double)cy - (peaks.Max[n] * (double)cy));
					bool sel = false;
					bool reg = false;
					if (parameters.Regions != null)
					{
						// Peak n stands for the n-th share of the range, so the offset divides by
						// the number of peaks.
						UInt32 offset = (UInt32)((n * (actualEndOffset - actualStartOffset) / pMin.Length) + actualStartOffset);
						foreach (Segment<object> r in parameters.Regions)
						{
							if (offset >= r.StartOffset && offset <= r.EndOffset)
							{
								reg = true;
								break;
							}
						}
					}
					if (parameters.Selections != null)
					{
						UInt32 offset = (UInt32)((n * (actualEndOffset - actualStartOffset) / pMin.Length) + actualStartOffset);
						foreach (Segment<object> r in parameters.Selections)
						{
							if (offset >= r.StartOffset && offset <= r.EndOffset)
							{
								sel = true;
								break;
							}
						}
					}

					// Same modes as above, now with float points; where several peaks fall inside
					// one pixel column, their strokes overlap and antialiasing blends them.
					switch (parameters.SignalFillingMode)
					{
						case SignalDisplayParameters.FillingMode.Solid:
							{
								Pen p = null;
								if (sel)
									p = new Pen(parameters.SelectionParameters.SignalColor1);
								else if (reg)
									p = new Pen(parameters.RegionParameters.SignalColor1);
								else
									p = new Pen(parameters.SignalColor1);
								backg.DrawLine(p, pMin[n], pMax[n]);
								p.Dispose();
							}
							break;
						case SignalDisplayParameters.FillingMode.Gradient:
							{
								Brush b = null;
								if (sel)
									b = new LinearGradientBrush(new Point(rc.Width / 2, 0), new Point(rc.Width / 2, rc.Height - 1), parameters.SelectionParameters.SignalColor1, parameters.SelectionParameters.SignalColor2);
								else if (reg)
									b = new LinearGradientBrush(new Point(rc.Width / 2, 0), new Point(rc.Width / 2, rc.Height - 1), parameters.RegionParameters.SignalColor1, parameters.RegionParameters.SignalColor2);
								else
									b = new LinearGradientBrush(new Point(rc.Width / 2, 0), new Point(rc.Width / 2, rc.Height - 1), parameters.SignalColor1, parameters.SignalColor2);
								Pen p = new Pen(b);
								backg.DrawLine(p, pMin[n], pMax[n]);
								p.Dispose();
								b.Dispose();
							}
							break;
						case SignalDisplayParameters.FillingMode.AxisCenteredGradient:
							{
								Brush b = null;
								if (sel)
									b = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, rc.Height - 1), parameters.SelectionParameters.SignalColor1, parameters.SelectionParameters.SignalColor2);
								else if (reg)
									b = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, rc.Height - 1), parameters.RegionParameters.SignalColor1, parameters.RegionParameters.SignalColor2);
								else
									b = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, rc.Height - 1), parameters.SignalColor1, parameters.SignalColor2);
								Pen p = new Pen(b);
								// The centre row is the integer rc.Height / 2 converted to float,
								// the same row the other path uses.
								backg.DrawLine(p, new PointF(pMin[n].X, rc.Height / 2), pMin[n]);
								p.Dispose();
								b.Dispose();
								Brush b2 = new LinearGradientBrush(new Point(rc.Width / 2, rc.Height / 2), new Point(rc.Width / 2, 0), parameters.SignalColor1, parameters.SignalColor2);
								Pen p2 = new Pen(b2);
								backg.DrawLine(p2, new PointF(pMax[n].X, rc.Height / 2), pMax[n]);
								p2.Dispose();
								b2.Dispose();
							}
							break;
						case SignalDisplayParameters.FillingMode.FeatureBased:
							{
								float featureVal = 0;
								if (parameters.FeatureData.Count == 1)
								{
									featureVal = parameters.FeatureData[0].Y;
								}
								else if (parameters.FeatureData.Count > 1)
								{
									// Like the x positions above, this fraction divides by the
									// number of peaks minus one.
									float xpp = (float)n / (float)(pMin.Length - 1);
									int featurepointidx = 1;
									while (featurepointidx < parameters.FeatureData.Count - 1 && parameters.FeatureData[featurepointidx].X <= xpp)
										featurepointidx++;
									featureVal = parameters.FeatureData[featurepointidx - 1].Y + (parameters.FeatureData[featurepointidx].Y - parameters.FeatureData[featurepointidx - 1].Y) * (xpp - parameters.FeatureData[featurepointidx - 1].X) / (parameters.FeatureData[featurepointidx].X - parameters.FeatureData[featurepointidx - 1].X);
								}

								Pen p = new Pen(palette.GetColor(featureVal));
								backg.DrawLine(p, pMin[n], pMax[n]);
								p.Dispose();

							}
							break;
					}
				}
				Pen edgePen = new Pen(parameters.EdgeColor);
				// With many peaks per column, these polylines trace the outer min and max envelope
				// at sub-pixel x positions.
				backg.DrawLines(edgePen, pMin);
				backg.DrawLines(edgePen, pMax);
				edgePen.Dispose();
			}

			// Display Region extremity and label
			if (parameters.Regions != null)
			{
				// Borders and labels are drawn after the signal so they sit on top of it; font,
				// pen and brush are created once and disposed after the loop.
				Font f = new Font(parameters.RegionParameters.FontName,
					parameters.RegionParameters.FontSize,
					parameters.RegionParameters.FontStyle);
				Pen borderPen = new Pen(parameters.RegionParameters.BorderColor);
				SolidBrush labelBrush = new SolidBrush(parameters.RegionParameters.LabelColor);
				foreach (Segment<object> r in parameters.Regions)
				{
					// Unlike the fill pass, no width check applies here, so a region inside a
					// single column still draws its borders.
					if (r.StartOffset < actualEndOffset && r.EndOffset > actualStartOffset)
					{
						int x1 = (int)(((float)r.StartOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x1 < 0) x1 = 0;
						int x2 = (int)(((float)r.EndOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x2 >= rc.Width) x2 = rc.Width - 1;
						if (parameters.RegionParameters.DisplayBorders)
						{
							// Because x1 and x2 are clamped, a region extending beyond the view
							// gets a border at the view edge, for example at x 0 when it starts
							// before the visible range.
							backg.DrawLine(borderPen, x1, 0, x1, rc.Height);
							backg.DrawLine(borderPen, x2, 0, x2, rc.Height);
						}
						if (parameters.RegionParameters.DisplayLabel)
						{
							// Labels sit 4 pixels right of the start border, either 2 pixels below
							// the top or a fixed 16 pixels above the bottom regardless of font
							// size; any other position value draws no label.
							switch (parameters.RegionParameters.LabelPosition)
							{
								case RegionDisplayParameters.RegionLabelPosition.TopLeft:
									backg.DrawString(r.Label, f, labelBrush, x1 + 4, 2);
									break;

								case RegionDisplayParameters.RegionLabelPosition.BottomLeft:
									backg.DrawString(r.Label, f, labelBrush, x1 + 4, rc.Height - 16);
									break;
							}
						}
					}
				}
				f.Dispose();
				borderPen.Dispose();
				labelBrush.Dispose();
			}

			// Display Selections extremity and label
			if (parameters.Selections != null)
			{
				// Selections get borders only, with no labels.
				Pen borderPen = new Pen(parameters.SelectionParameters.BorderColor);
				foreach (Segment<object> r in parameters.Selections)
				{
					if (r.StartOffset < actualEndOffset && r.EndOffset > actualStartOffset)
					{

						int x1 = (int)(((float)r.StartOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x1 < 0) x1 = 0;
						int x2 = (int)(((float)r.EndOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x2 >= rc.Width) x2 = rc.Width - 1;
						if (parameters.SelectionParameters.DisplayBorders)
						{
							backg.DrawLine(borderPen, x1, 0, x1, rc.Height);
							backg.DrawLine(borderPen, x2, 0, x2, rc.Height);
						}
					}
				}
				borderPen.Dispose();
			}

			// Display markers
			if (parameters.Markers != null)
			{
				Font f = new Font(
					parameters.MarkerParameters.FontName,
					parameters.MarkerParameters.FontSize,
					parameters.MarkerParameters.FontStyle);
				Pen markerPen = new Pen(parameters.MarkerParameters.MarkerColor);
				SolidBrush labelBrush = new SolidBrush(parameters.MarkerParameters.LabelColor);

				foreach (Segment<float> m in parameters.Markers)
				{
					// A marker is placed by its StartOffset alone and is shown only when start <=
					// offset < end, so a marker exactly at the end offset is hidden.
					if (m.StartOffset >= actualStartOffset && m.StartOffset < actualEndOffset)
					{
						int x1 = (int)(((float)m.StartOffset - (float)actualStartOffset) * (float)rc.Width / ((float)actualEndOffset - (float)actualStartOffset));
						if (x1 < 0) x1 = 0;
						// The marker line spans the full height and is drawn after regions and
						// selections, so it stays on top of their borders.
						backg.DrawLine(markerPen, x1, 0, x1, rc.Height);
						if (parameters.MarkerParameters.DisplayLabel)
						{
							switch (parameters.MarkerParameters.LabelPosition)
							{
								case MarkerDisplayParameters.MarkerLabelPosition.TopLeft:
									backg.DrawString(m.Label, f, labelBrush, x1 + 4, 2);
									break;
								case MarkerDisplayParameters.MarkerLabelPosition.BottomLeft:
									backg.DrawString(m.Label, f, labelBrush, x1 + 4, rc.Height - 16);
									break;
							}
						}
					}
				}
				f.Dispose();
				markerPen.Dispose();
				labelBrush.Dispose();
			}
			// Levels other than the default -1 to 1 crop the band between them and stretch it over
			// the full height. Because this runs last, it zooms the labels and markers too.
			if (parameters.DisplayMaxLevel != 1f || parameters.DisplayMinLevel != -1f)
			{
				// z1 is the row of DisplayMaxLevel and z2 the band height. For example, height 200
				// with Max 0.5 and Min -0.5 gives z1 50 and z2 100, so rows 50 to 149 fill the
				// image. The crop has to lie inside the bitmap, so the levels need to stay within
				// -1 to 1 with Max above Min.
				float z1 = (1f - parameters.DisplayMaxLevel) / 2f * back.Height;
				float z2 = (parameters.DisplayMaxLevel - parameters.DisplayMinLevel) / 2f * back.Height;
				Rectangle r = new Rectangle(0, (int)z1, back.Width, (int)z2);
				// A copy is taken so the source pixels are not overwritten while the bitmap is
				// drawn back onto itself.
				Bitmap b = back.Clone(r, back.PixelFormat);
				// The three points are the destination's upper-left, upper-right and lower-left
				// corners, so the copy is scaled to cover the whole bitmap.
				backg.DrawImage(b, new Point[3]{ 
					new Point(0,0),
					new Point(back.Width,0),
					new Point(0,back.Height)
				});
				b.Dispose();
			}
			backg.Dispose();
			return back;
		}



	}


}
