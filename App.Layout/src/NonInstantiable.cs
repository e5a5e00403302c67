namespace App.Layout
{
	/// <summary>Element type of <see cref="Configuration.Rows"/>: a row kind that is only ever derived from.</summary>
	public abstract class NonInstantiable
	{
	}
}
