using System.Windows.Forms;

namespace App
{
    /// <summary>What the stake-out screen takes from its session for its field and its records.</summary>
    internal static partial class SymbolFormatter
    {
        /// <summary>The value fields among the controls take values only while the session's
        /// drawing (file) is open.</summary>
        public static void Provide(string file, string manager, Control first, Control second, Control third, Control fourth)
        {
            foreach (Control control in new[] { first, second, third, fourth })
            {
                if (control is IValueEditor)
                {
                    control.Enabled = !string.IsNullOrEmpty(file);
                }
            }
        }

        /// <summary>The distance unit the receiver reads in: metres.</summary>
        public static UnitKind GetUnit(Receiver instrument)
        {
            return UnitKind.Meter;
        }

        /// <summary>The kind of anchor the receiver's readings are taken to: the one kind there is.</summary>
        public static JobKind GetFormat(Receiver instrument)
        {
            return JobKind.Default;
        }

        /// <summary>The name an observation of the session is labelled with: its drawing's newest point's.</summary>
        public static string GetLabel(AppContext2 session)
        {
            return session.Project.Database.LastPointName;
        }
    }
}
