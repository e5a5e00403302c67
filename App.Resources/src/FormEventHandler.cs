/*
 * Delegate type taking an EventForm and an object parameter, returning nothing; the parameter is
 * untyped.
 */
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Privitix.BlueTools;

namespace App.Resources {
    public delegate void FormEventHandler(EventForm form, object parameter);
}
