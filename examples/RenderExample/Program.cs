using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using cylerel.Controls;
using cylerel.DATA;

namespace RenderExample
{
	/// <summary>
	/// Plays the part of a control's paint code: renders a decaying sine with a region, a
	/// selection and a marker, and saves the bitmap as a PNG.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: mono RenderExample.exe OUTPUT.png");
				return 1;
			}

			float[] signal = new float[4000];
			for (int i = 0; i < signal.Length; i++)
				signal[i] = (float)(Math.Exp(-i / 1500.0) * Math.Sin(i * 1.3));

			SignalDisplayParameters parameters = new SignalDisplayParameters();
			parameters.Signals = signal;
			parameters.DisplayStartOffset = 0;
			parameters.DisplayEndOffset = (uint)signal.Length;
			parameters.BackColor1 = Color.FromArgb(20, 20, 40);
			parameters.BackColor2 = Color.FromArgb(60, 60, 90);
			parameters.BackAngle = 90f;
			parameters.EdgeColor = Color.White;
			parameters.SignalColor1 = Color.DeepSkyBlue;
			parameters.SignalColor2 = Color.Navy;
			parameters.SignalFillingMode = SignalDisplayParameters.FillingMode.Gradient;

			parameters.Regions = new List<Segment<object>> { new Segment<object> { StartOffset = 500, EndOffset = 1500, Label = "Intro" } };
			parameters.RegionParameters.BackColor1 = Color.FromArgb(70, 70, 30);
			parameters.RegionParameters.BackColor2 = Color.FromArgb(90, 90, 40);
			parameters.RegionParameters.SignalColor1 = Color.Gold;
			parameters.RegionParameters.SignalColor2 = Color.DarkOrange;
			parameters.RegionParameters.BorderColor = Color.Yellow;
			parameters.RegionParameters.LabelColor = Color.Yellow;
			parameters.RegionParameters.DisplayBorders = true;
			parameters.RegionParameters.DisplayLabel = true;

			parameters.Selections = new List<Segment<object>> { new Segment<object> { StartOffset = 2200, EndOffset = 2800 } };
			parameters.SelectionParameters.BackColor1 = Color.FromArgb(40, 80, 40);
			parameters.SelectionParameters.BackColor2 = Color.FromArgb(50, 100, 50);
			parameters.SelectionParameters.SignalColor1 = Color.LimeGreen;
			parameters.SelectionParameters.SignalColor2 = Color.DarkGreen;

			parameters.Markers = new List<Segment<float>> { new Segment<float> { StartOffset = 3400, Label = "Cue" } };
			parameters.MarkerParameters.MarkerColor = Color.Red;
			parameters.MarkerParameters.LabelColor = Color.Red;
			parameters.MarkerParameters.DisplayLabel = true;

			// A paint handler passes its own Graphics and client rectangle.
			Rectangle rc = new Rectangle(0, 0, 800, 200);
			using (Bitmap target = new Bitmap(rc.Width, rc.Height))
			using (Graphics g = Graphics.FromImage(target))
			using (Bitmap bitmap = SignalDisplayRenderer.Render(g, ref rc, ref parameters))
			{
				bitmap.Save(args[0], ImageFormat.Png);
			}
			return 0;
		}
	}
}
