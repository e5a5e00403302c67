using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The side menu a main screen shows in landscape in place of its footer buttons: a header
    /// (HeaderPanel) with the back button (BackButton, BackClicked), then the buttons home
    /// (HomeClicked), add (AddClicked), settings (SettingsClicked, also OptionsClicked), the
    /// menu button (MenuButton, whose Click the screen binds) and the readings' mode, raw or
    /// reduced (ModeChanged). Compact buttons are half as high.
    /// </summary>
    internal sealed class SideMenu : BrushStyle
    {
        private readonly Panel header = new Panel();
        private readonly ActionButton back = new ActionButton();
        private readonly ActionButton home = new ActionButton();
        private readonly ActionButton add = new ActionButton();
        private readonly ActionButton settings = new ActionButton();
        private readonly ActionButton menu = new ActionButton();
        private readonly ActionButton mode = new ActionButton();
        private ReductionMode reduction = ReductionMode.Normal;
        private bool compact;

        public SideMenu(DocumentModel profile, AppContext2 session)
        {
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.header.BackColor = Color.FromArgb(229, 229, 229);
            this.back.ImageDefault = ImageResources4.ArrowLeft;
            this.header.Controls.Add(this.back);
            this.Controls.Add(this.header);
            foreach (ActionButton button in new[] { this.home, this.add, this.settings, this.menu, this.mode })
            {
                button.BackColor = Color.FromArgb(51, 51, 51);
                button.ForeColor = Color.White;
                button.Font = DisplayMetrics.ButtonFont;
                this.Controls.Add(button);
            }
            this.back.Click += delegate { Raise(this.BackClicked); };
            this.home.Click += delegate { Raise(this.HomeClicked); };
            this.add.Click += delegate { Raise(this.AddClicked); };
            this.settings.Click += delegate { Raise(this.SettingsClicked); };
            this.mode.Click += delegate
            {
                this.reduction = this.reduction == ReductionMode.Normal ? ReductionMode.Reduced : ReductionMode.Normal;
                if (this.ModeChanged != null)
                {
                    this.ModeChanged(this.reduction, this.reduction == ReductionMode.Reduced);
                }
            };
        }

        public event EventHandler BackClicked;
        public event EventHandler HomeClicked;
        public event EventHandler AddClicked;
        public event EventHandler SettingsClicked;
        public event ModeChangedHandler ModeChanged;

        public event EventHandler OptionsClicked
        {
            add { this.SettingsClicked += value; }
            remove { this.SettingsClicked -= value; }
        }

        public Control HeaderPanel { get { return this.header; } }
        public Control BackButton { get { return this.back; } }
        public Control MenuButton { get { return this.menu; } }

        public bool Compact
        {
            get { return this.compact; }
            set
            {
                this.compact = value;
                this.OnResize(EventArgs.Empty);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int width = this.ClientSize.Width;
            int row = (this.compact ? 24 : 48) * DisplayMetrics.Factor;
            this.header.Bounds = new Rectangle(0, 0, width, row);
            this.back.Bounds = new Rectangle(0, 0, width, row);
            int top = row;
            foreach (ActionButton button in new[] { this.home, this.add, this.settings, this.menu, this.mode })
            {
                button.Bounds = new Rectangle(0, top, width, row);
                top += row;
            }
        }
    }
}
