namespace App
{
    /// <summary>The base of a component that can be switched off (EnabledComponent starts
    /// switched on).</summary>
    public abstract class BaseComponent
    {
        protected bool enabled;
    }
}
