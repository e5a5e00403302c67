using System.Windows.Forms;

namespace App
{
    /// <summary>The choice as the recording mode the hub keeps: GPS (OK) records continuously,
    /// steps (Cancel) single readings, pedestrian (Retry) as a pedestrian. Set, it shows the
    /// dialog with that option picked.</summary>
    internal sealed partial class ChoiceDialog
    {
        public RecordMode Mode
        {
            get
            {
                return DialogResult == DialogResult.OK ? RecordMode.Continuous
                    : DialogResult == DialogResult.Retry ? RecordMode.Pedestrian : RecordMode.Single;
            }
            set
            {
                gpsButton.IsSelected = value == RecordMode.Continuous;
                stepsButton.IsSelected = value == RecordMode.Single;
                pedestrianButton.IsSelected = value == RecordMode.Pedestrian;
            }
        }
    }
}
