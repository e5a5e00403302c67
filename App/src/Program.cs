using System;
using System.IO;
using System.Windows.Forms;

namespace App
{
    /// <summary>The program's start.</summary>
    internal static class Program
    {
        /// <summary>The file in the data folder a licence key is read from, where one was put.</summary>
        internal const string KeyFileName = "License.key";

        /// <summary>
        /// Checks the licence, makes the context over the data folder (the first argument, else
        /// the program's folder) and runs the hub until it is closed.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                NavigationForm.DataFolder = args[0];
            }
            // The device profile: VGA portrait, or VGA landscape where the screen is too low for it.
            if (Screen.PrimaryScreen.WorkingArea.Height < DisplayMetrics.ScreenSize.Height)
            {
                DisplayMetrics.Initialize(DeviceModel.LandscapeScreen, 640, 480, 2);
            }
            string folder = NavigationForm.DataFolder;
            SerialLicense license = new SerialLicense();
            string keyFile = Path.Combine(folder, KeyFileName);
            if (File.Exists(keyFile))
            {
                license.StoredKey = File.ReadAllBytes(keyFile);
            }
            AppHost.Current = CheckLicense(license);
            DataImporter importer = new DataImporter(folder);
            NavigationForm.Configuration = importer;
            NavigationForm hub = new NavigationForm(importer);
            Application.Run(hub);
            // The receiver ends what runs beside it (its caster link) with the program.
            hub.Receiver.Dispose();
        }

        /// <summary>
        /// The licence gate: a key that verifies for this device is then checked for its expiry
        /// (CheckTrial) and its version (ValidateVersion), which show their own prompts; without
        /// a valid key the activation prompt is shown. Any failure counts as unlicensed. The run
        /// goes on either way; only a licence that passes all three turns its modules on.
        /// </summary>
        internal static AppHost CheckLicense(SerialLicense license)
        {
            bool valid;
            try
            {
                valid = license.VerifyKey();
            }
            catch (Exception)
            {
                valid = false;
            }
            if (!valid)
            {
                using (ActivationForm form = new ActivationForm())
                {
                    ScreenBase.ShowModal(form);
                }
                return new AppHost(license, false);
            }
            try
            {
                valid = license.CheckTrial();
                if (valid)
                {
                    int version;
                    bool shown = false;
                    bool cancelled = false;
                    license.ValidateVersion(true, out version, ref shown, ref cancelled);
                    valid = !shown;
                }
            }
            catch (Exception)
            {
                valid = false;
            }
            return new AppHost(license, valid);
        }
    }
}
