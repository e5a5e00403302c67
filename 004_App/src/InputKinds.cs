namespace App
{
    /// <summary>What a caption or text box takes: Numeric, a number (digits, a separator, a sign).</summary>
    public enum LabelKind
    {
        Normal,
        Numeric
    }

    /// <summary>What a text box takes: Digits, digits alone.</summary>
    public enum ViewState
    {
        Normal,
        Digits
    }
}
