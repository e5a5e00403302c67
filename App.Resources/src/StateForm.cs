namespace App.Resources
{
    /// <summary>The form a FormStateHandler is given.</summary>
    public class StateForm : System.Windows.Forms.Form
    {
    }
}
