namespace App.Resources
{
    /// <summary>The form a FormCommandHandler is given.</summary>
    public class CommandForm : System.Windows.Forms.Form
    {
    }
}
