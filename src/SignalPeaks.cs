namespace cylerel.DATA
{
	/// <summary>
	/// Minimum and maximum samples of a range of a signal, one pair for each horizontal position.
	/// </summary>
	public class SignalPeaks
	{
		public float[] Min;
		public float[] Max;

		/// <summary>
		/// Clamps the end offset to the signal's length and the start offset to the end. A range of
		/// at least width samples gives width pairs, pair i the extremes of the i-th equal share of
		/// the range; a shorter range gives one pair a sample, both values the sample itself.
		/// </summary>
		public SignalPeaks(float[] signals, uint width, ref uint startOffset, ref uint endOffset)
		{
			if (endOffset > signals.Length) endOffset = (uint)signals.Length;
			if (startOffset > endOffset) startOffset = endOffset;
			uint count = endOffset - startOffset;

			if (count < width)
			{
				Min = new float[count];
				System.Array.Copy(signals, startOffset, Min, 0, count);
				Max = (float[])Min.Clone();
				return;
			}

			Min = new float[width];
			Max = new float[width];
			for (uint i = 0; i < width; i++)
			{
				ulong first = startOffset + (ulong)i * count / width;
				ulong last = startOffset + ((ulong)i + 1) * count / width;
				float min = signals[first];
				float max = min;
				for (ulong s = first + 1; s < last; s++)
				{
					if (signals[s] < min) min = signals[s];
					if (signals[s] > max) max = signals[s];
				}
				Min[i] = min;
				Max[i] = max;
			}
		}
	}
}
