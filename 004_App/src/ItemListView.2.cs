using System.Collections;

namespace App
{
    // What a screen gives the map view besides its drawing: the rules it works by and the
    // records it is about.
    public partial class ItemListView
    {
        /// <summary>The rules the view works by (AppHost.Registry).</summary>
        internal ItemRules Rules { get; set; }

        /// <summary>Gives the view the screen's records (none of them selected: select is clear
        /// for the map); with redraw the view is drawn again.</summary>
        public void SetItems(IList items, bool select, bool redraw)
        {
            if (redraw)
            {
                this.Redraw();
            }
        }
    }
}
