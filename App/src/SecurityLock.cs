using System.Windows.Forms;

namespace App
{
    /// <summary>Locks controls by the user's rights (DataImporter.Security): without the right
    /// to edit, the controls given are disabled.</summary>
    public sealed class SecurityLock
    {
        private readonly UserSession session;

        public SecurityLock(UserSession session)
        {
            this.session = session;
        }

        /// <summary>Enables each control given (null ones are skipped) only when the user may
        /// edit.</summary>
        public void SecDisable(Control first, Control second, Control third, Control fourth)
        {
            bool editable = (this.session.AccessRights & Access.Edit) == Access.Edit;
            foreach (Control control in new Control[] { first, second, third, fourth })
            {
                if (control != null)
                {
                    control.Enabled = editable;
                }
            }
        }
    }
}
