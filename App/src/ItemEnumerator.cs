/*
 * Holds an antenna type, two integer indices and a 2D position as mutable state that callers read
 * and write through properties, with no validation or link between them.
 */
namespace App
{
	public sealed class ItemEnumerator
	{
		// Fields
		private AntennaType antennaType;
		private int firstIndex;
		private int secondIndex;
		private Point2D position;

		// Methods
		public ItemEnumerator()
		{
			// Both indices start at -1, outside any zero-based range, and the position starts at
			// the Point2D default.
			this.firstIndex = -1;
			this.secondIndex = -1;
			this.position = default(Point2D);
		}
		
		// Public properties
		public AntennaType AntennaType
		{
			get
			{
				return this.antennaType;
			}
			set
			{
				antennaType = value;
			}
		}
		
		public int FirstIndex
		{
			get
			{
				return this.firstIndex;
			}
			set
			{
				firstIndex = value;
			}
		}
		
		public int SecondIndex
		{
			get
			{
				return this.secondIndex;
			}
			set
			{
				secondIndex = value;
			}
		}
		
		public Point2D Position
		{
			get
			{
				return this.position;
			}
			set
			{
				position = value;
			}
		}
	}
}
