namespace App
{
    /// <summary>What a caption or text box takes: Numeric, a number (digits, a separator, a sign);
    /// Inline and Left, a caption beside the box.</summary>
    public enum LabelKind
    {
        Normal,
        Numeric,
        Inline,
        Left,
        // A name (of a feature or layer): any text.
        Feature
    }

    /// <summary>What a text box takes: Digits, digits alone; Numeric, a number; Active, a box that
    /// is being edited.</summary>
    public enum ViewState
    {
        Normal,
        Digits,
        Active,
        Numeric,
        OnlyNumeric = Digits
    }

    /// <summary>The frame a text box is drawn with.</summary>
    public enum BorderKind
    {
        None,
        Single
    }
}
