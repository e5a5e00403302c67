// Stand-in for the smaller Resco libraries LorviVel calls (Resco MobileForms Toolkit, not shipped):
// AdvancedComboBox, MessageBox.MenuItem, ProgressBar, RichTextBox and Phone.IMEI.
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedComboBox
{
    /// <summary>An entry of the combo box: its text and a value of the caller's.</summary>
    public class ListItem
    {
        public ListItem(string text) { Text = text; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Text; }
    }

    public class ItemCollection
    {
        readonly ComboBox.ObjectCollection items;
        internal ItemCollection(ComboBox.ObjectCollection items) { this.items = items; }

        public ListItem this[int index] => (ListItem)items[index];
        public int Count => items.Count;
        public int Add(object item) { return items.Add(item as ListItem ?? new ListItem(Convert.ToString(item))); }
        public void Insert(int index, string text) { items.Insert(index, new ListItem(text)); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }

        // An entry, or the first entry whose text is the given text.
        public int IndexOf(object item)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i] == item || ((ListItem)items[i]).Text == item as string) return i;
            return -1;
        }
    }

    /// <summary>A drop-down list whose entries are ListItems; MaxListHeight bounds the open list.</summary>
    public class AdvancedComboBox : ComboBox
    {
        public AdvancedComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Items = new ItemCollection(base.Items);
        }

        public new ItemCollection Items { get; }
        public int MaxListHeight { get => DropDownHeight; set => DropDownHeight = Math.Max(1, value); }
        public int ListHeight { get => DropDownHeight; set => DropDownHeight = Math.Max(1, value); }
        public int CancelButtonHeight => 0;
    }
}

namespace Resco.Controls.MessageBox
{
    /// <summary>A choice of a menu message box: its text, image and the value it returns.</summary>
    public class MenuItem
    {
        public MenuItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; set; }
        public object Value { get; set; }
        public Image Image { get; set; }
    }
}

namespace Resco.Controls.ProgressBar
{
    /// <summary>A bar filled by Value up to Maximum, with its Text (where set, else the percentage) written on
    /// it while ShowText.</summary>
    public class ProgressBar : Control
    {
        int value, maximum = 100;

        public ProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int Maximum { get => maximum; set { maximum = value; Invalidate(); } }
        public bool ShowText { get; set; } = true;

        public int Value
        {
            get => value;
            set
            {
                if (value < 0 || value > maximum) throw new ArgumentOutOfRangeException(nameof(value));
                this.value = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int span = Math.Max(1, maximum);
            Draw.Fill(e.Graphics, SystemColors.Highlight, new Rectangle(0, 0, Width * value / span, Height));
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            if (ShowText) Draw.Text(e.Graphics, string.IsNullOrEmpty(Text) ? (100 * value / span) + "%" : Text, Font, ForeColor, ClientRectangle, 5);
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
    }
}

namespace Resco.Controls.RichTextBox
{
    public class RichTextBox : System.Windows.Forms.RichTextBox { }
}

namespace Resco.Phone
{
    public static class Phone
    {
        /// <summary>This machine's stable device id in the 15 digits of an IMEI, made from its
        /// machine id (or, where there is none, its name).</summary>
        public static string IMEI
        {
            get
            {
                string id = Environment.MachineName;
                foreach (string path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                    if (File.Exists(path)) { id = File.ReadAllText(path).Trim(); break; }
                byte[] hash;
                using (var sha = SHA256.Create()) hash = sha.ComputeHash(Encoding.UTF8.GetBytes(id));
                var digits = new StringBuilder();
                for (int i = 0; digits.Length < 15; i++) digits.Append(hash[i] % 10);
                return digits.ToString();
            }
        }
    }
}
