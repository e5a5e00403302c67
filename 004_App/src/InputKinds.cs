namespace App
{
    /// <summary>What a caption or text box takes: Numeric, a number (digits, a separator, a sign);
    /// Inline, a caption beside the box.</summary>
    public enum LabelKind
    {
        Normal,
        Numeric,
        Inline
    }

    /// <summary>What a text box takes: Digits, digits alone; Active, a box that is being edited.</summary>
    public enum ViewState
    {
        Normal,
        Digits,
        Active
    }

    /// <summary>The frame a text box is drawn with.</summary>
    public enum BorderKind
    {
        None,
        Single
    }
}
