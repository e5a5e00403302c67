namespace App
{
    /// <summary>What a field offers beside its value: a read-only state that still shows it, and
    /// its side button, shown or not.</summary>
    internal interface ControlExtension
    {
        bool ReadOnly { get; set; }
        bool ButtonEnabled { get; set; }
    }
}
