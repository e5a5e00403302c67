namespace App
{
    /// <summary>
    /// The licensed state of this run: which modules and options the licence turns on. The start
    /// makes one from the licence it checked (Current); until then, and for any run whose licence
    /// did not verify, every module and option is off.
    /// </summary>
    internal sealed class AppHost
    {
        // The licence options (bit numbers of the licence text's opt field).
        public const int ProModule = 0;
        public const int ExpertModule = 1;
        public const int SurveyModule = 2;
        public const int ObjectModule = 3;
        public const int ListBackgroundOption = 4;
        public const int SkipTrialPrompt = 5;
        public const int VersionFactor = 6;

        /// <summary>The id of the rules the map view works by (Registry.Get).</summary>
        public const int DefaultRulesId = 0;

        private static AppHost current = new AppHost(null, false);

        private readonly LicenseBase license;
        private readonly bool licensed;

        /// <summary>The state of a run under license; licensed tells whether the start found it valid.</summary>
        public AppHost(LicenseBase license, bool licensed)
        {
            this.license = license;
            this.licensed = licensed && license != null;
        }

        public static AppHost Current
        {
            get { return current; }
            set { current = value ?? new AppHost(null, false); }
        }

        public static AppHost Instance { get { return current; } }

        /// <summary>The licence of this run (AppHost.License.Modules).</summary>
        public static AppHost License { get { return current; } }

        /// <summary>Whether the run's licence verified, is in date and fits this version.</summary>
        public bool IsLicensed { get { return this.licensed; } }

        public AppHost Options { get { return this; } }
        public AppHost Modules { get { return this; } }
        public AppHost Configuration { get { return this; } }

        /// <summary>Whether the option is on: only a licensed run's licence turns one on.</summary>
        public bool IsSet(int option)
        {
            return this.licensed && this.license.HasOption(option);
        }

        /// <summary>The licence module that lets the profile's reminder be edited (ChannelWizardForm).</summary>
        public const int EditLevel = ExpertModule;

        public static AppHost GetCurrent() { return current; }

        /// <summary>The licence under the names the channel wizard asks it by
        /// (Projects.ActiveProject.CanEdit(level)).</summary>
        public static AppHost Projects { get { return current; } }
        public AppHost ActiveProject { get { return this; } }
        public bool CanEdit(int module) { return IsSet(module); }

        public bool IsEnabled(int module) { return IsSet(module); }

        /// <summary>The rules of this run by id; the map view's (DefaultRulesId) are the
        /// catalogue's rules, ItemRules.Current.</summary>
        public AppHost Registry { get { return this; } }

        public ItemRules Get(int id)
        {
            return ItemRules.Current;
        }
        public bool IsOptionSet(int option) { return IsSet(option); }
    }
}
