using System;

namespace App
{
    /// <summary>
    /// The field as a point picker (the intersection screen's points): the point of the project
    /// whose name is typed in it (SelectedEntry, its Shape), looked up in the context's project
    /// when the field is left; a name no point has leaves it without a point. Changed
    /// (SelectionChanged) is raised when the point picked changes that way.
    /// </summary>
    internal partial class CurveSeries
    {
        private DataImporter context;
        private EntryEventArgs selectedEntry;

        public event EventHandler Changed;

        public event EventHandler SelectionChanged { add { this.Changed += value; } remove { this.Changed -= value; } }

        /// <summary>The context whose project the names are looked up in.</summary>
        public DataImporter Source { get { return this.context; } set { this.context = value; } }

        /// <summary>The point picked; setting it shows its name.</summary>
        public EntryEventArgs SelectedEntry
        {
            get { return this.selectedEntry; }
            set
            {
                this.selectedEntry = value;
                this.Text = value == null ? "" : value.Name;
            }
        }

        /// <summary>The point picked, as the screen draws it (null: none).</summary>
        public EntryEventArgs Shape { get { return this.selectedEntry; } }

        /// <summary>Whether a name can be typed in (else the field only shows it).</summary>
        public bool Editable { get { return !this.ReadOnly; } set { this.ReadOnly = !value; } }

        /// <summary>Whether the name is selected whole when the field is entered.</summary>
        public bool AutoSelect { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (this.AutoSelect)
            {
                this.SelectAll();
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            string name = this.Text.Trim();
            EntryEventArgs found = null;
            if (name.Length > 0 && this.context != null)
            {
                this.context.Project.TryFindPoint(name, true, true, out found);
            }
            if (found != this.selectedEntry)
            {
                this.selectedEntry = found;
                if (this.Changed != null)
                {
                    this.Changed(this, EventArgs.Empty);
                }
            }
        }
    }
}
