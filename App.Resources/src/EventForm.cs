namespace App.Resources
{
    /// <summary>The form a FormEventHandler is given.</summary>
    public class EventForm : System.Windows.Forms.Form
    {
    }
}
