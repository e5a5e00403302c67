namespace Reporting
{
    /// <summary>
    /// Shows an error message to the user, as every other error path of this library does.
    /// </summary>
    internal static class ErrorReporter
    {
        public static void Report(string message)
        {
            System.Windows.Forms.MessageBox.Show(message);
        }
    }
}
