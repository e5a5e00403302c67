/*
 * Subclass of BaseComponent that sets its inherited enabled flag to true on construction.
 */
namespace App
{

	public sealed class EnabledComponent : BaseComponent
	{
		public EnabledComponent()
		{
			enabled = true;
		}
	}

}
