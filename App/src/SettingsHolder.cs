/*
 * Mutable holder for a name and a Point2D position, with plain get/set properties.
 */
namespace App
{

	public sealed class SettingsHolder
	{
		private string name;

		private Point2D position;

		public SettingsHolder()
		{
			// Starts as an empty string rather than null.
			name = "";
			position = default(Point2D);
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Stores any assigned value unchecked, including null.
				name = value;
			}
		}

		public Point2D Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
	}

}
