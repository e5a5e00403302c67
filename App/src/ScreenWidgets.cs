namespace App
{
    // The names the list page gives to the controls it places.

    /// <summary>One of the buttons that choose what the list page shows.</summary>
    internal sealed class NavButton : ActionButton
    {
    }

    /// <summary>The progress bar under the list page's map.</summary>
    internal sealed class ProgressStrip : ProgressIndicator
    {
    }

    /// <summary>The panel under the list page's map that holds its readings.</summary>
    internal sealed class FooterPanel : BrushStyle
    {
    }

    /// <summary>The list page's map, on which its points and objects are picked.</summary>
    internal sealed class DetailList : ItemListView
    {
        public DetailList(OptionLimit limit, PlotUnit unit) : base(limit, unit)
        {
        }
    }
}
