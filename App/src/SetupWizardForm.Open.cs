namespace App
{
    internal sealed partial class SetupWizardForm
    {
        // The install folder's name in the data folder: a hidden string no id of the first commit gives.
        private const int InstallFolder = 100332;

        /// <summary>The wizard over the context's setup choices, installing into the data folder's
        /// install folder.</summary>
        internal static SetupWizardForm Open(DataImporter context)
        {
            return new SetupWizardForm(context, System.IO.Path.Combine(NavigationForm.DataFolder, Strings.Get(InstallFolder)));
        }
    }
}
