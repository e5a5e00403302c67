/*
 * Builds the whole screen in one pass: a bottom toolbar of ten button items, an item list view
 * filling the space above it, and two hidden panels that overlay the bottom strip, one holding a
 * prompt label, an input box and four action buttons. Every size is a base unit from one of three
 * per-device width tables, chosen by DisplayMetrics, multiplied by DisplayMetrics.Factor. The list
 * view's events and callbacks go to handler methods of this partial class, and the form's
 * lifecycle events are wired the same way. The session reached through AppContext supplies the
 * profile, the rules context and the items that are loaded once layout has resumed.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Resco.Controls;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;

namespace App
{
    public sealed partial class CoordinateEditor : ScreenBase
    {
        /// <summary>
        /// Returns the session field as a DataImporter. InitializeLayout reads the profile's
        /// default headings and translations and the item collection through it, so the session
        /// must already be set when the layout is built.
        /// </summary>
        private DataImporter AppContext { get { return this.session; } }
        /// <summary>
        /// Builds, sizes and wires every control, then loads the items as its last step. It expects
        /// m_FormLocation to hold the area to fill, resources to be a ResourceManager and the
        /// session to be set. All later positions come from the rectangle copied below and the
        /// scale factor.
        /// </summary>
        private void InitializeLayout() {
            // Both flags are cleared first, so each layout build starts with them false whatever
            // they held before.
            m_settingsForm = false;
            m_pictureForm = false;
            // Rectangle is a struct, so this is a copy taken once. Every position and size below
            // is derived from its Top, Width and Height, and a later change to m_FormLocation does
            // not move controls already placed here.
            Rectangle rectangle = m_FormLocation;
            // Direct cast: if resources is not a ResourceManager, this throws InvalidCastException
            // before any control is created.
            ResourceManager resourceManager = (ResourceManager)resources;
            // Smartphone table, in unscaled units: items are 60 or 59 wide and every button width
            // and left is zero. The button values are read only in the non-smartphone block near
            // the end, so on a smartphone the buttons keep the 60*scale width and the positions
            // given when they are created.
            if (DisplayMetrics.IsSmartphone) {
                firstItemWidth = 60;
                secondItemWidth = 59;
                thirdItemWidth = 59;
                fourthItemWidth = 59;
                fifthItemWidth = 60;
                sixthItemWidth = 59;
                seventhItemWidth = 59;
                ninthItemWidth = 59;
                eighthItemWidth = 59;
                routeItemWidth = 59;
                closeButtonWidth = 0;
                cancelButtonWidth = 0;
                startButtonWidth = 0;
                nextButtonWidth = 0;
                cancelButtonLeft = 0;
                startButtonLeft = 0;
                nextButtonLeft = 0;
            }
            else if (DisplayMetrics.Mode == DeviceModel.WideVga) {
                firstItemWidth = 100;
                secondItemWidth = 99;
                thirdItemWidth = 99;
                fourthItemWidth = 99;
                fifthItemWidth = 100;
                sixthItemWidth = 99;
                seventhItemWidth = 99;
                ninthItemWidth = 99;
                eighthItemWidth = 99;
                routeItemWidth = 99;
                closeButtonWidth = 100;
                cancelButtonWidth = 99;
                startButtonWidth = 99;
                nextButtonWidth = 99;
                cancelButtonLeft = 101;
                startButtonLeft = 201;
                nextButtonLeft = 301;
            }
            else {
                firstItemWidth = 80;
                secondItemWidth = 79;
                thirdItemWidth = 79;
                fourthItemWidth = 79;
                fifthItemWidth = 80;
                sixthItemWidth = 79;
                seventhItemWidth = 79;
                ninthItemWidth = 79;
                eighthItemWidth = 79;
                routeItemWidth = 79;
                closeButtonWidth = 80;
                cancelButtonWidth = 80;
                startButtonWidth = 80;
                nextButtonWidth = 80;
                cancelButtonLeft = 80;
                startButtonLeft = 160;
                nextButtonLeft = 240;
            }
            // Every pixel value below is a base unit times this factor. With Factor 2 the toolbar
            // starts 96 px tall (48*2) and a WideVga first item is 200 px wide (100*2).
            int scale = DisplayMetrics.Factor;

            // The ten items are only created here. Their order in the toolbar comes from the
            // Items.Add calls below, not from this creation order, in which ninthToolbarItem comes
            // before eighthToolbarItem.
            toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            firstToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            secondToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            thirdToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            fourthToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            fifthToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            sixthToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            seventhToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            ninthToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            eighthToolbarItem = new Resco.Controls.CommonControls.ToolbarItem();
            routeLabelItem = new Resco.Controls.CommonControls.ToolbarItem();
            // Paired with ResumeLayout near the end, so all the size and position changes in
            // between are applied in one layout pass. The items are loaded only after that pass.
            base.SuspendLayout();
            // A smartphone gets a black toolbar background; other devices get a light gray of
            // 221,221,221.
            if (DisplayMetrics.IsSmartphone) {
                ((System.Windows.Forms.Control)toolbar).BackColor = System.Drawing.Color.Black;
            }
            else {
                ((System.Windows.Forms.Control)toolbar).BackColor = System.Drawing.Color.FromArgb(221, 221, 221);
            }

            // Both arrow bitmaps are looked up in the resource manager under keys from
            // Strings.Get. GetObject returns null for a name it does not find, and casting null to
            // Bitmap succeeds, so a missing key leaves the arrow set to null instead of throwing.
            toolbar.BmpArrowNext = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(195));
            toolbar.BmpArrowPrevious = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(232));
            ((System.Windows.Forms.Control)toolbar).Dock = System.Windows.Forms.DockStyle.Bottom;
            // The add order is the display order: first through eighth, then ninth, then the route
            // item. This is why ninthToolbarItem follows eighthToolbarItem even though their
            // configuration blocks below are in a different order.
            toolbar.Items.Add(firstToolbarItem);
            toolbar.Items.Add(secondToolbarItem);
            toolbar.Items.Add(thirdToolbarItem);
            toolbar.Items.Add(fourthToolbarItem);
            toolbar.Items.Add(fifthToolbarItem);
            toolbar.Items.Add(sixthToolbarItem);
            toolbar.Items.Add(seventhToolbarItem);
            toolbar.Items.Add(eighthToolbarItem);
            toolbar.Items.Add(ninthToolbarItem);
            toolbar.Items.Add(routeLabelItem);
            ((System.Windows.Forms.Control)toolbar).Size = new System.Drawing.Size(rectangle.Width, 48 * scale);
            ((System.Windows.Forms.Control)toolbar).TabStop = false;
            // The gap between items equals the scale factor: 1 px at factor 1, 2 px at factor 2.
            toolbar.ItemSpacing = scale;
            // One ItemEntered handler serves all ten items, so the handler has to tell the items
            // apart itself.
            toolbar.ItemEntered += new System.EventHandler(ToolbarControl_ItemEntered);

            // Each item block follows the same template: transparent background handling, white
            // text in the normal font, the selected color on focus, image above text, button
            // behavior, and a size taken from CustomSize because ItemSizeType is ByCustomSize.
            // Only the width, the text index and the visibility differ from item to item.
            firstToolbarItem.AutoTransparent = true;
            firstToolbarItem.BackColor = System.Drawing.Color.Black;
            // The height is 48*scale here. The non-smartphone block near the end replaces it with
            // 32*scale for the first four items only.
            firstToolbarItem.CustomSize = new System.Drawing.Size(firstItemWidth * scale, 48 * scale);
            firstToolbarItem.FocusedColor = COLOR_SELECTED;
            firstToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            firstToolbarItem.Font = DisplayMetrics.NormalFont;
            firstToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            firstToolbarItem.ForeColor = System.Drawing.Color.White;
            firstToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            firstToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            // The resourceStrings indices are not consecutive across the items: 1, 2, 3, 5, 6, 7,
            // 8 and 10 for first through eighth, 11 for ninth and 191 for the route item.
            firstToolbarItem.Text = resourceStrings[1];
            firstToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            firstToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;

            secondToolbarItem.AutoTransparent = true;
            secondToolbarItem.BackColor = System.Drawing.Color.Black;
            secondToolbarItem.CustomSize = new System.Drawing.Size(secondItemWidth * scale, 48 * scale);
            secondToolbarItem.FocusedColor = COLOR_SELECTED;
            secondToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            secondToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            secondToolbarItem.Font = DisplayMetrics.NormalFont;
            secondToolbarItem.ForeColor = System.Drawing.Color.White;
            secondToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            secondToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            secondToolbarItem.Text = resourceStrings[2];
            secondToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            secondToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;

            thirdToolbarItem.AutoTransparent = true;
            thirdToolbarItem.BackColor = System.Drawing.Color.Black;
            thirdToolbarItem.CustomSize = new System.Drawing.Size(thirdItemWidth * scale, 48 * scale);
            thirdToolbarItem.FocusedColor = COLOR_SELECTED;
            thirdToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            thirdToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            thirdToolbarItem.Font = DisplayMetrics.NormalFont;
            thirdToolbarItem.ForeColor = System.Drawing.Color.White;
            thirdToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            thirdToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            thirdToolbarItem.Text = resourceStrings[3];
            thirdToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            thirdToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;

            fourthToolbarItem.AutoTransparent = true;
            fourthToolbarItem.BackColor = System.Drawing.Color.Black;
            fourthToolbarItem.CustomSize = new System.Drawing.Size(fourthItemWidth * scale, 48 * scale);
            fourthToolbarItem.FocusedColor = COLOR_SELECTED;
            fourthToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            fourthToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            fourthToolbarItem.Font = DisplayMetrics.NormalFont;
            fourthToolbarItem.ForeColor = System.Drawing.Color.White;
            fourthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            fourthToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            // The fourth item takes index 5; index 4 is not read by any item in this method.
            fourthToolbarItem.Text = resourceStrings[5];
            fourthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            fourthToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;

            fifthToolbarItem.AutoTransparent = true;
            fifthToolbarItem.BackColor = System.Drawing.Color.Black;
            fifthToolbarItem.CustomSize = new System.Drawing.Size(fifthItemWidth * scale, 48 * scale);
            fifthToolbarItem.FocusedColor = COLOR_SELECTED;
            fifthToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            fifthToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            fifthToolbarItem.Font = DisplayMetrics.NormalFont;
            fifthToolbarItem.ForeColor = System.Drawing.Color.White;
            fifthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            fifthToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            fifthToolbarItem.Text = resourceStrings[6];
            fifthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            fifthToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;
            // The fifth through ninth items and the route item are created hidden, so only the
            // first four show at build time. UpdateToolbarItems runs after this, once the list
            // view exists.
            fifthToolbarItem.Visible = false;

            sixthToolbarItem.AutoTransparent = true;
            sixthToolbarItem.BackColor = System.Drawing.Color.Black;
            sixthToolbarItem.CustomSize = new System.Drawing.Size(sixthItemWidth * scale, 48 * scale);
            sixthToolbarItem.FocusedColor = COLOR_SELECTED;
            sixthToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            sixthToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            sixthToolbarItem.Font = DisplayMetrics.NormalFont;
            sixthToolbarItem.ForeColor = System.Drawing.Color.White;
            sixthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            sixthToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            sixthToolbarItem.Text = resourceStrings[7];
            sixthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            sixthToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;
            // Hidden at build time like the fifth item.
            sixthToolbarItem.Visible = false;

            seventhToolbarItem.AutoTransparent = true;
            seventhToolbarItem.BackColor = System.Drawing.Color.Black;
            seventhToolbarItem.CustomSize = new System.Drawing.Size(seventhItemWidth * scale, 48 * scale);
            seventhToolbarItem.FocusedColor = COLOR_SELECTED;
            seventhToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            seventhToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            seventhToolbarItem.Font = DisplayMetrics.NormalFont;
            seventhToolbarItem.ForeColor = System.Drawing.Color.White;
            seventhToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            seventhToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            seventhToolbarItem.Text = resourceStrings[8];
            seventhToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            seventhToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;
            seventhToolbarItem.Visible = false;

            eighthToolbarItem.AutoTransparent = true;
            eighthToolbarItem.BackColor = System.Drawing.Color.Black;
            eighthToolbarItem.CustomSize = new System.Drawing.Size(eighthItemWidth * scale, 48 * scale);
            eighthToolbarItem.FocusedColor = COLOR_SELECTED;
            eighthToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            eighthToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            eighthToolbarItem.Font = DisplayMetrics.NormalFont;
            eighthToolbarItem.ForeColor = System.Drawing.Color.White;
            eighthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            eighthToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            // The eighth item reads index 10 and the ninth reads 11, so the text indices follow
            // the item names, not the order of the configuration blocks.
            eighthToolbarItem.Text = resourceStrings[10];
            eighthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            eighthToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;
            eighthToolbarItem.Visible = false;

            routeLabelItem.AutoTransparent = true;
            routeLabelItem.BackColor = System.Drawing.Color.Black;
            // The route item uses its own width from the tables: 59, 99 or 79 units depending on
            // the device.
            routeLabelItem.CustomSize = new System.Drawing.Size(routeItemWidth * scale, 48 * scale);
            routeLabelItem.FocusedColor = COLOR_SELECTED;
            routeLabelItem.FocusedForeColor = System.Drawing.Color.White;
            routeLabelItem.FocusedFont = DisplayMetrics.NormalFont;
            routeLabelItem.Font = DisplayMetrics.NormalFont;
            routeLabelItem.ForeColor = System.Drawing.Color.White;
            routeLabelItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            routeLabelItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            // The route item's text comes from index 191, far from the others.
            routeLabelItem.Text = resourceStrings[191];
            routeLabelItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            routeLabelItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;
            // The route item also starts hidden.
            routeLabelItem.Visible = false;

            ninthToolbarItem.AutoTransparent = true;
            ninthToolbarItem.BackColor = System.Drawing.Color.Black;
            ninthToolbarItem.CustomSize = new System.Drawing.Size(ninthItemWidth * scale, 48 * scale);
            ninthToolbarItem.FocusedColor = COLOR_SELECTED;
            ninthToolbarItem.FocusedForeColor = System.Drawing.Color.White;
            ninthToolbarItem.FocusedFont = DisplayMetrics.NormalFont;
            ninthToolbarItem.Font = DisplayMetrics.NormalFont;
            ninthToolbarItem.ForeColor = System.Drawing.Color.White;
            ninthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.TopCenter;
            ninthToolbarItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByCustomSize;
            ninthToolbarItem.Text = resourceStrings[11];
            ninthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
            ninthToolbarItem.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.ButtonItem;
            ninthToolbarItem.Visible = false;

            // The list view is built from the profile's default headings and translations reached
            // through AppContext. A null session or profile fails here with
            // NullReferenceException, before any handler is attached.
            document = new ItemListView(AppContext.Profile.Headings.Default, AppContext.Profile.Translations.Default);
            ((System.Windows.Forms.Control)document).Location = new System.Drawing.Point(0, rectangle.Top);
            ((System.Windows.Forms.Control)document).Size = new System.Drawing.Size(rectangle.Width, rectangle.Height - ((System.Windows.Forms.Control)toolbar).Height);
            // Asynchronous repaint is turned off for the list view.
            document.AsyncRepaint = false;
            // The list view calls back into this screen through events and delegate hooks: the
            // CallbackQueue hooks ask for focus, input and a run, and the IndexProvider hooks ask
            // for the previous and current index. All of these are attached before any items are
            // loaded at the end of this method.
            document.SelectionChanged += new SelectionChangedHandler(OnSelectionChanged);
            document.FocusRequested += new CallbackQueue(FocusActivePage);
            document.InputRequested += new CallbackQueue(ProcessInput);
            document.RunRequested += new CallbackQueue(RunInput);
            document.PreviousIndexRequested += new IndexProvider(GetPreviousIndex);
            document.CurrentIndexRequested += new IndexProvider(GetCurrentIndex);
            document.ContentChanged += new System.EventHandler(OnContentChanged);
            document.ItemTapped += new ItemEventHandler(OnItemTapped);
            document.ItemChanged += new ItemChangedHandler(OnItemChanged);
            document.LayoutChanged += new System.EventHandler(OnLayoutChanged);
            // The rules are fetched from the application registry by DefaultRulesId, cast to int.
            // They are set before UpdateToolbarItems runs and before SetItems loads the items.
            document.Rules = AppHost.Instance.Registry.Get((int)AppHost.DefaultRulesId);
            // Runs once the list view, its handlers and its rules exist, but before the toolbar
            // images are assigned, before the non-smartphone resize and before SetItems.
            UpdateToolbarItems();

            // The prompt label sits at (2*scale, 4*scale) and is rect.Width minus 4*scale wide,
            // leaving 2*scale on each side. At 16*scale tall it fills rows 4 to 20 of the 24*scale
            // strip at the top of contentPanel.
            promptLabel = new Resco.Controls.CommonControls.TransparentLabel();
            ((System.Windows.Forms.Control)promptLabel).Font = DisplayMetrics.ItalicFont;
            ((System.Windows.Forms.Control)promptLabel).Location = new System.Drawing.Point(2 * scale, 4 * scale);
            ((System.Windows.Forms.Control)promptLabel).Size = new System.Drawing.Size(rectangle.Width - 4 * scale, 16 * scale);

            // The input box is built around promptLabel. It is 110*scale by 20*scale, placed at
            // Width minus 112*scale so its right edge is 2*scale from the panel edge, and at rows
            // 2 to 22 of the top strip. It starts hidden with its button disabled, and its key
            // presses go to OnInputKeyPress.
            busyPanel = new InputBox(promptLabel);
            ((System.Windows.Forms.Control)busyPanel).Size = new System.Drawing.Size(110 * scale, 20 * scale);
            ((System.Windows.Forms.Control)busyPanel).Visible = false;
            ((System.Windows.Forms.Control)busyPanel).KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnInputKeyPress);
            ((System.Windows.Forms.Control)busyPanel).Location = new System.Drawing.Point(rectangle.Width - 112 * scale, 2 * scale);
            ((ControlExtension)busyPanel).ButtonEnabled = false;

            // All four action buttons share a template: gray border, black background, transparent
            // focused border, dark pressed border and ActionButton.PressedColor when pressed. Each
            // is 60*scale by 48*scale at y = 24*scale and starts disabled. The close button alone
            // is at left 0 and alone sets an italic font, white text and image-over-text alignment
            // here.
            closeButton = new ActionButton();
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).FocusedBorderColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)closeButton).BackColor = System.Drawing.Color.Black;
            ((System.Windows.Forms.Control)closeButton).Location = new System.Drawing.Point(0, 24 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).BorderStyle = Resco.Controls.RescoBorderStyle.FixedSingle;
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).PressedBackColor = ActionButton.PressedColor;
            ((System.Windows.Forms.Control)closeButton).Size = new System.Drawing.Size(60 * scale, 48 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).VistaButtonInflate = new System.Drawing.Size(-1, -1);
            ((System.Windows.Forms.Control)closeButton).Click += new System.EventHandler(OnCloseClick);
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).TextAlignment = Resco.Controls.OutlookControls.Alignment.BottomCenter;
            ((System.Windows.Forms.Control)closeButton).Font = DisplayMetrics.ItalicFont;
            ((System.Windows.Forms.Control)closeButton).ForeColor = System.Drawing.Color.White;
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).PressedForeColor = System.Drawing.Color.White;
            ((Resco.Controls.OutlookControls.ImageButton)closeButton).Enabled = false;

            // Cancel, start and next sit at Width minus 180, 120 and 60 times scale. Each is
            // 60*scale wide, so together they tile the rightmost 180*scale. For Width 240 at scale
            // 1: cancel 60–120, start 120–180, next 180–240, meeting close at 0–60 with no
            // overlap.
            cancelButton = new ActionButton();
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).FocusedBorderColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)cancelButton).BackColor = System.Drawing.Color.Black;
            ((System.Windows.Forms.Control)cancelButton).Location = new System.Drawing.Point(rectangle.Width - 180 * scale, 24 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).BorderStyle = Resco.Controls.RescoBorderStyle.FixedSingle;
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).PressedBackColor = ActionButton.PressedColor;
            ((System.Windows.Forms.Control)cancelButton).Size = new System.Drawing.Size(60 * scale, 48 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).VistaButtonInflate = new System.Drawing.Size(-1, -1);
            ((System.Windows.Forms.Control)cancelButton).Click += new System.EventHandler(OnCancelClick);
            ((Resco.Controls.OutlookControls.ImageButton)cancelButton).Enabled = false;

            // Start is the middle button of the right-aligned trio and is handled by OnStartClick.
            startButton = new ActionButton();
            ((Resco.Controls.OutlookControls.ImageButton)startButton).BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
            ((Resco.Controls.OutlookControls.ImageButton)startButton).ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            ((Resco.Controls.OutlookControls.ImageButton)startButton).FocusedBorderColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)startButton).BackColor = System.Drawing.Color.Black;
            ((System.Windows.Forms.Control)startButton).Location = new System.Drawing.Point(rectangle.Width - 120 * scale, 24 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)startButton).BorderStyle = Resco.Controls.RescoBorderStyle.FixedSingle;
            ((Resco.Controls.OutlookControls.ImageButton)startButton).PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ((Resco.Controls.OutlookControls.ImageButton)startButton).PressedBackColor = ActionButton.PressedColor;
            ((System.Windows.Forms.Control)startButton).Size = new System.Drawing.Size(60 * scale, 48 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)startButton).VistaButtonInflate = new System.Drawing.Size(-1, -1);
            ((System.Windows.Forms.Control)startButton).Click += new System.EventHandler(OnStartClick);
            ((Resco.Controls.OutlookControls.ImageButton)startButton).Enabled = false;

            // Next is the rightmost button and is handled by OnNextClick.
            nextButton = new ActionButton();
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).BorderColor = System.Drawing.Color.FromArgb(127, 127, 127);
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).ButtonStyle = Resco.Controls.OutlookControls.ImageButton.ButtonType.NormalButton;
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).FocusedBorderColor = System.Drawing.Color.Transparent;
            ((System.Windows.Forms.Control)nextButton).BackColor = System.Drawing.Color.Black;
            ((System.Windows.Forms.Control)nextButton).Location = new System.Drawing.Point(rectangle.Width - 60 * scale, 24 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).BorderStyle = Resco.Controls.RescoBorderStyle.FixedSingle;
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).PressedBorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).PressedBackColor = ActionButton.PressedColor;
            ((System.Windows.Forms.Control)nextButton).Size = new System.Drawing.Size(60 * scale, 48 * scale);
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).VistaButtonInflate = new System.Drawing.Size(-1, -1);
            ((System.Windows.Forms.Control)nextButton).Click += new System.EventHandler(OnNextClick);
            ((Resco.Controls.OutlookControls.ImageButton)nextButton).Enabled = false;

            // The panel's top is 24*scale above the list view's bottom and its height is 72*scale.
            // The list view ends 48*scale above the rectangle's bottom, so the panel ends exactly
            // at rectangle.Bottom, covering the toolbar strip plus 24*scale of the list. For Top
            // 0, Height 268 and scale 1: the list is 0–220, the toolbar 220–268 and the panel
            // 196–268. The buttons, at rows 24 to 72, line up with the toolbar.
            contentPanel = new BrushStyle();
            ((System.Windows.Forms.Control)contentPanel).Location = new System.Drawing.Point(0, ((System.Windows.Forms.Control)document).Bottom - 24 * scale);
            ((System.Windows.Forms.Control)contentPanel).Size = new System.Drawing.Size(rectangle.Width, 72 * scale);
            // With Leadtools the panel gets a vertical gray gradient. Without it,
            // GradientBackColor is set to null so the flat BackColor of 200,200,200 is used.
            if (DisplayMetrics.UseLeadtools) {
                ((Resco.Controls.CommonControls.TouchPanel)contentPanel).GradientBackColor = new Resco.Controls.CommonControls.GradientColor(System.Drawing.Color.FromArgb(217, 217, 217), System.Drawing.Color.FromArgb(190, 190, 190), Resco.Controls.CommonControls.FillDirection.Vertical);
            }
            else {
                ((System.Windows.Forms.Control)contentPanel).BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                ((Resco.Controls.CommonControls.TouchPanel)contentPanel).GradientBackColor = null;
            }
            ((System.Windows.Forms.Control)contentPanel).Visible = false;
            ((Resco.Controls.CommonControls.TouchPanel)contentPanel).Controls.Add(busyPanel);
            ((Resco.Controls.CommonControls.TouchPanel)contentPanel).Controls.Add(closeButton);
            ((Resco.Controls.CommonControls.TouchPanel)contentPanel).Controls.Add(cancelButton);
            ((Resco.Controls.CommonControls.TouchPanel)contentPanel).Controls.Add(startButton);
            ((Resco.Controls.CommonControls.TouchPanel)contentPanel).Controls.Add(nextButton);
            ((Resco.Controls.CommonControls.TouchPanel)contentPanel).Controls.Add(promptLabel);

            // Same position, size and colors as contentPanel, but with no children; it also starts
            // hidden.
            spacerPanel = new BrushStyle();
            ((System.Windows.Forms.Control)spacerPanel).Location = new System.Drawing.Point(0, ((System.Windows.Forms.Control)document).Bottom - 24 * scale);
            ((System.Windows.Forms.Control)spacerPanel).Size = new System.Drawing.Size(rectangle.Width, 72 * scale);
            if (DisplayMetrics.UseLeadtools) {
                ((Resco.Controls.CommonControls.TouchPanel)spacerPanel).GradientBackColor = new Resco.Controls.CommonControls.GradientColor(System.Drawing.Color.FromArgb(217, 217, 217), System.Drawing.Color.FromArgb(190, 190, 190), Resco.Controls.CommonControls.FillDirection.Vertical);
            }
            else {
                ((System.Windows.Forms.Control)spacerPanel).BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                ((Resco.Controls.CommonControls.TouchPanel)spacerPanel).GradientBackColor = null;
            }
            ((System.Windows.Forms.Control)spacerPanel).Visible = false;

            // Activation, load, close, key-down and dispose events of the form go to handlers of
            // this class.
            base.Activated += new System.EventHandler(OnPageActivated);
            base.Load += new System.EventHandler(OnFormLoad);
            base.Closed += new System.EventHandler(OnFinishPage);
            base.KeyDown += new System.Windows.Forms.KeyEventHandler(OnScreenKeyDown);
            base.Disposed += new System.EventHandler(OnDisposeComponent);
            // In Windows Forms, controls added earlier sit higher in the z-order. When shown,
            // contentPanel covers spacerPanel, and both cover the toolbar and the bottom of the
            // list view.
            base.Controls.Add(contentPanel);
            base.Controls.Add(spacerPanel);
            base.Controls.Add(toolbar);
            base.Controls.Add(document);
            // Three image sets. VGA with Leadtools fills the VGA image properties; VGA without
            // Leadtools puts the same keys into the default image properties; other devices use a
            // separate set of keys. In all three branches the route item's image goes into
            // ImageDefaultVGA.
            if (DisplayMetrics.IsVga) {
                if (DisplayMetrics.UseLeadtools) {
                    firstToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(277));
                    secondToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(328));
                    thirdToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(379));
                    fourthToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(430));
                    fifthToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(481));
                    sixthToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(534));
                    seventhToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(591));
                    eighthToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(642));
                    ninthToolbarItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(661));
                    routeLabelItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(684));
                    ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageVgaDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(713));
                    ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageVgaDisabled = new System.Drawing.Bitmap(1, 1);
                    ((Resco.Controls.OutlookControls.ImageButton)nextButton).ImageVgaDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(722));
                    ((Resco.Controls.OutlookControls.ImageButton)nextButton).ImageVgaDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageVgaDisabled;
                    ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ImageVgaDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(739));
                    ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ImageVgaDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageVgaDisabled;
                    ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageVgaDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(752));
                    ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageVgaDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageVgaDisabled;
                }
                else {
                    // The same resource keys as the Leadtools branch, assigned to ImageDefault
                    // instead of ImageDefaultVGA.
                    firstToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(277));
                    secondToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(328));
                    thirdToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(379));
                    fourthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(430));
                    fifthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(481));
                    sixthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(534));
                    seventhToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(591));
                    eighthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(642));
                    ninthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(661));
                    // As in the other two branches, the route item's image is set through
                    // ImageDefaultVGA.
                    routeLabelItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(684));
                    ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(713));
                    ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled = new System.Drawing.Bitmap(1, 1);
                    ((Resco.Controls.OutlookControls.ImageButton)nextButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(722));
                    ((Resco.Controls.OutlookControls.ImageButton)nextButton).ImageDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled;
                    ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(739));
                    ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ImageDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled;
                    ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(752));
                    ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled;
                }
            }
            else {
                // The non-VGA branch reads a different group of keys, but fills the properties the
                // same way as the VGA branch without Leadtools.
                firstToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(803));
                secondToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(848));
                thirdToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(893));
                fourthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(938));
                fifthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(983));
                sixthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1030));
                seventhToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1081));
                eighthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1126));
                ninthToolbarItem.ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1145));
                routeLabelItem.ImageDefaultVGA = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1168));
                ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1197));
                ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled = new System.Drawing.Bitmap(1, 1);
                ((Resco.Controls.OutlookControls.ImageButton)nextButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1206));
                ((Resco.Controls.OutlookControls.ImageButton)nextButton).ImageDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled;
                ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1223));
                ((Resco.Controls.OutlookControls.ImageButton)cancelButton).ImageDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled;
                ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageDefault = (System.Drawing.Bitmap)resourceManager.GetObject(Strings.Get(1240));
                ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageDisabled = ((Resco.Controls.OutlookControls.ImageButton)startButton).ImageDisabled;
            }
            // Re-lays the bottom strip for every device except a smartphone. The toolbar shrinks
            // to 32*scale and the list view's height is recomputed so it still ends at the
            // toolbar's top. For Height 268 at scale 1 the list becomes 0–236 and the toolbar
            // 236–268.
            if (!DisplayMetrics.IsSmartphone) {
                ((System.Windows.Forms.Control)toolbar).Height = 32 * scale;
                ((System.Windows.Forms.Control)document).Height = rectangle.Height - ((System.Windows.Forms.Control)toolbar).Height;
                // Only the first four items get the 32*scale CustomSize; the hidden items keep the
                // 48*scale size set above. All ten switch to image on the left and text on the
                // right, and each text has Strings.Get(1285) appended.
                firstToolbarItem.CustomSize = new System.Drawing.Size(firstItemWidth * scale, 32 * scale);
                firstToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                firstToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                firstToolbarItem.Text = firstToolbarItem.Text + Strings.Get(1285);
                secondToolbarItem.CustomSize = new System.Drawing.Size(secondItemWidth * scale, 32 * scale);
                secondToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                secondToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                secondToolbarItem.Text = secondToolbarItem.Text + Strings.Get(1285);
                thirdToolbarItem.CustomSize = new System.Drawing.Size(thirdItemWidth * scale, 32 * scale);
                thirdToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                thirdToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                thirdToolbarItem.Text = thirdToolbarItem.Text + Strings.Get(1285);
                fourthToolbarItem.CustomSize = new System.Drawing.Size(fourthItemWidth * scale, 32 * scale);
                fourthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                fourthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                fourthToolbarItem.Text = fourthToolbarItem.Text + Strings.Get(1285);
                fifthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                fifthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                fifthToolbarItem.Text = fifthToolbarItem.Text + Strings.Get(1285);
                sixthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                sixthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                sixthToolbarItem.Text = sixthToolbarItem.Text + Strings.Get(1285);
                seventhToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                seventhToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                seventhToolbarItem.Text = seventhToolbarItem.Text + Strings.Get(1285);
                eighthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                eighthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                eighthToolbarItem.Text = eighthToolbarItem.Text + Strings.Get(1285);
                ninthToolbarItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                ninthToolbarItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                ninthToolbarItem.Text = ninthToolbarItem.Text + Strings.Get(1285);
                routeLabelItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleLeft;
                routeLabelItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
                routeLabelItem.Text = routeLabelItem.Text + Strings.Get(1285);
                ((System.Windows.Forms.Control)contentPanel).Location = new System.Drawing.Point(0, ((System.Windows.Forms.Control)document).Bottom - 24 * scale);
                ((System.Windows.Forms.Control)contentPanel).Height = 56 * scale;
                ((System.Windows.Forms.Control)closeButton).Width = closeButtonWidth * scale;
                ((Resco.Controls.OutlookControls.ImageButton)closeButton).TextAlignment = Resco.Controls.OutlookControls.Alignment.MiddleRight;
                ((Resco.Controls.OutlookControls.ImageButton)closeButton).ImageAlignment = Resco.Controls.OutlookControls.Alignment.MiddleLeft;
                ((System.Windows.Forms.Control)closeButton).Height = 32 * scale;
                ((System.Windows.Forms.Control)closeButton).Text = ((System.Windows.Forms.Control)closeButton).Text + Strings.Get(1285);
                ((System.Windows.Forms.Control)cancelButton).Width = cancelButtonWidth * scale;
                ((System.Windows.Forms.Control)cancelButton).Height = 32 * scale;
                ((System.Windows.Forms.Control)cancelButton).Left = cancelButtonLeft * scale;
                ((System.Windows.Forms.Control)startButton).Width = startButtonWidth * scale;
                ((System.Windows.Forms.Control)startButton).Height = 32 * scale;
                ((System.Windows.Forms.Control)startButton).Left = startButtonLeft * scale;
                ((System.Windows.Forms.Control)nextButton).Width = nextButtonWidth * scale;
                ((System.Windows.Forms.Control)nextButton).Height = 32 * scale;
                ((System.Windows.Forms.Control)nextButton).Left = nextButtonLeft * scale;
            }
            // Applies every pending layout change made since SuspendLayout in one pass.
            base.ResumeLayout();
            // The items from the session are loaded last, after layout has resumed. Any event the
            // list view raises while loading reaches handlers already attached and finds the
            // toolbar and panels built.
            document.SetItems(AppContext.Data.Items, false, true);
        }
    }
}
