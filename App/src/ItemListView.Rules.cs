using System.Collections;

namespace App
{
    // What a screen gives the map view besides its drawing: the rules it works by and the
    // records it is about.
    public partial class ItemListView
    {
        /// <summary>The rules the view works by (AppHost.Registry).</summary>
        internal ItemRules Rules { get; set; }

        /// <summary>The records the screen shows the view for.</summary>
        public IList DataItems { get; private set; }

        /// <summary>Gives the view the screen's records (none of them selected: select is clear
        /// for the map); with redraw the view is drawn again.</summary>
        public void SetItems(IList items, bool select, bool redraw)
        {
            this.DataItems = items;
            if (redraw)
            {
                this.Redraw();
            }
        }
    }
}
