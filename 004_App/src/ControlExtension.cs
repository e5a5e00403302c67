namespace App
{
    /// <summary>What a field offers beside its value: a read-only state that still shows it.</summary>
    internal interface ControlExtension
    {
        bool ReadOnly { get; set; }
    }
}
