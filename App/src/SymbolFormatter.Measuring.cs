using System.Windows.Forms;

namespace App
{
    /// <summary>What a measuring screen takes from its session for its fields and records.</summary>
    internal static partial class SymbolFormatter
    {
        /// <summary>Gives the value fields among the controls the unit and the decimals.</summary>
        public static void Apply(UnitKind units, int decimals, Control first, Control second, Control third, Control fourth)
        {
            foreach (Control control in new[] { first, second, third, fourth })
            {
                IValueEditor editor = control as IValueEditor;
                if (editor != null)
                {
                    editor.UnitIndex = (int)units;
                    editor.Decimals = decimals;
                }
            }
        }

        /// <summary>The measuring mode the records keep, as their reflector type.</summary>
        public static short GetReflectorType(Receiver instrument)
        {
            return (short)instrument.Settings.Mode;
        }

        /// <summary>The reference value a measurement's correction starts from, as the records'
        /// reflector constant.</summary>
        public static double GetReflectorConstant(Receiver instrument)
        {
            return instrument.Settings.BaseMeasure;
        }

        /// <summary>How the station is set up: 1 on a known position, 0 not set up.</summary>
        public static short StationSetup(AppContext2 session)
        {
            return (short)(session.Instrument != null && session.Instrument.Station.IsSet ? 1 : 0);
        }
    }
}
