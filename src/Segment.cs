namespace cylerel.DATA
{
	/// <summary>
	/// A labelled range of sample offsets, used for regions, selections and markers.
	/// </summary>
	public class Segment<T>
	{
		public uint StartOffset;
		public uint EndOffset;
		public string Label;
	}
}
