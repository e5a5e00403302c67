using System.Windows.Forms;
using MenuItem = Resco.Controls.MessageBox.MenuItem;

namespace App
{
    /// <summary>
    /// A menu message box: a title, a text and one button per menu item. It gives the picked
    /// item's value, or defaultValue when the box is closed without a pick. It is shown through
    /// Logger's choice box; the icon, the item images and the two flags (false at every caller)
    /// do not change it.
    /// </summary>
    internal static class MessageDialog
    {
        public static T ShowMenu<T>(MessageBoxIcon icon, string title, string text, T defaultValue, bool flag1, bool flag2, MenuItem[] items)
        {
            string[] answers = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                answers[i] = items[i].Text;
            }
            int picked = Logger.Choice(text, title, answers);
            return picked >= 0 && picked < items.Length ? (T)items[picked].Value : defaultValue;
        }

        public static T Show<T>(MessageBoxIcon icon, string title, string text, T defaultValue, bool flag1, bool flag2, MenuItem[] items)
        {
            return ShowMenu(icon, title, text, defaultValue, flag1, flag2, items);
        }
    }
}
