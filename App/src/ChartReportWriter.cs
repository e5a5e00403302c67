/*
 * Holds the cell fields of a list screen whose row layout combines image, label, divider and
 * button cells. The constructor stores the importer it is given and then builds the layout.
 */
using System;
using Resco.Controls.AdvancedList;

namespace App
{
    internal sealed partial class ChartReportWriter : ScreenBase
    {
        private DateCellSet rowTemplate;
        private ImageCell thumbnailCell;
        private ImageCell iconCell;
        private LabelCell titleLabel;
        private LabelCell subtitleLabel;
        private LabelCell dateLabel;
        private LabelCell statusLabel;
        private LabelCell priceLabel;
        private LabelCell countLabel;
        private LabelCell notesLabel;
        private LabelCell footerLabel;
        private DividerLine separatorLine;
        private DividerLine accentLine;
        private ButtonCell editButton;
        private ButtonCell deleteButton;
        private DividerLine topRule;
        private DividerLine bottomRule;
        private ButtonCell shareButton;
        private ButtonCell openButton;
        private ButtonCell moreButton;
        private DividerLine dividerLine;
        private int rowIndex;
        private DataImporter context;
        /// <summary>
        /// Returns the same reference the constructor stored in context.
        /// </summary>
        private DataImporter AppContext { get { return this.context; } }
        private ItemModel selectedItem;
        private string[] itemLabels;
        /// <summary>
        /// Static, so every instance of this screen shares these two delegates over ItemRecord.
        /// </summary>
        private static Func<ChartReportWriter.ItemRecord, bool> hideWhenEmptyFilter;
        private static Func<ChartReportWriter.ItemRecord, bool> hideWhenLockedFilter;

        public ChartReportWriter(DataImporter sender)
        {
            // Labels, context and selection are all set before InitializeComponent runs, so they
            // already hold their values when it executes.
            itemLabels = ResourceStrings.Translate(57);
            context = sender;
            // The screen starts with no item selected.
            selectedItem = null;
            InitializeComponent();
        }
    }
}
