using System;
using System.IO;
using Microsoft.Win32;

namespace App
{
    /// <summary>
    /// Installs the program as the first-run wizard (SetupWizardForm) asks: copies the program's
    /// files into the target folder, reporting the share done through ProgressChanged, checks
    /// each copy byte for byte when asked, and registers the drawing files to open with the
    /// installed program.
    /// </summary>
    internal class Installer
    {
        // The file type's registry key and the drawing file extension are hidden strings that no
        // id of the first commit gives.
        private const int FileTypeKey = 100331;

        protected readonly DataImporter context;

        public Installer(DataImporter context)
        {
            this.context = context;
        }

        public event ProgressCallback ProgressChanged;

        /// <summary>The files to copy: the program folder's, with its subfolders.</summary>
        protected virtual string[] GetFiles(string source)
        {
            return Directory.GetFiles(source, "*", SearchOption.AllDirectories);
        }

        /// <summary>Copies the program into target; false when a copy fails or does not match.</summary>
        public bool Install(string target, bool registerFileTypes, bool verify)
        {
            string source = NavigationForm.AppPath;
            string[] files = GetFiles(source);
            Directory.CreateDirectory(target);
            for (int i = 0; i < files.Length; i++)
            {
                string copy = Path.Combine(target, files[i].Substring(source.Length));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(files[i], copy, true);
                if (verify && !SameBytes(files[i], copy))
                {
                    return false;
                }
                ProgressChanged?.Invoke((i + 1) * 100 / files.Length);
            }
            if (registerFileTypes)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Strings.Get(FileTypeKey)))
                {
                    key.SetValue("", Path.Combine(target, Path.GetFileName(typeof(Installer).Assembly.Location)));
                }
            }
            ProgressChanged?.Invoke(100);
            return true;
        }

        private static bool SameBytes(string first, string second)
        {
            byte[] a = File.ReadAllBytes(first);
            byte[] b = File.ReadAllBytes(second);
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>The older install types: only the program folder's own files, no subfolders.</summary>
    internal sealed class LegacyInstaller : Installer
    {
        public LegacyInstaller(DataImporter context)
            : base(context)
        {
        }

        protected override string[] GetFiles(string source)
        {
            return Directory.GetFiles(source);
        }
    }
}
