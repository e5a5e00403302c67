namespace App
{
    /// <summary>
    /// Classe métier pour le récepteur GPS
    /// </summary>
    public sealed class ConfiguredSession : ConfiguredSessionBase
    {
        bool supported;
        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        /// <param name="settings"></param>
        public ConfiguredSession(ConnectionSettings2 settings)
            : base(settings)
        {
            labelPending = true;
            labelIndex = 0;
            // The option is treated as on until ReadConfiguration finds a response with at least
            // four fields.
            supported = true;
        }

        /// <summary>
        /// Retourne la valeur du nom du GPS
        /// </summary>
        protected override string Label
        {
            get
            {
                // Until an index is obtained, each read retries TryGetIndex and returns an empty
                // label; once found, the index is cached and never refreshed.
                if (labelPending)
                {
                    byte aa = 0;
                    if (SessionBase.TryGetIndex(ref aa))
                    {
                        labelIndex = aa;
                        labelPending = false;
                        return Strings.Get(5437) + aa.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return Strings.Get(5437) + labelIndex.ToString();
                }
            }
        }

        /// <summary>
        /// Lit la configuration du récepteur 
        /// </summary>
        protected override void ReadConfiguration()
        {
            base.ReadConfiguration();

            int _szLine;
            string[] aa;
            if(TryReadResponse(Strings.Get(35066) + Label + Strings.Get(32705) + DisplayMetrics.NewLine, out _szLine, out aa) )
            {
                // The option is the fourth field of the reply; shorter or failed replies keep the
                // previous value.
                if(aa.Length >= 4 )
                {
                    // Any value other than the one string that marks "off" counts as on.
                    supported = aa[3] != Strings.Get(23473);
                }
            }
        }
        /// <summary>
        /// Retourne l'option lue dans la configuration
        /// </summary>
        /// <returns></returns>
        public override bool IsEnabled()
        {
            // IsEnabled, IsReady and IsAvailable all report the same single option.
            return supported;
        }
        /// <summary>
        /// Retourne l'option lue dans la configuration
        /// </summary>
        /// <returns></returns>
        public override bool IsReady()
        {
            return supported;
        }
        /// <summary>
        /// Retourne l'option lue dans la configuration
        /// </summary>
        /// <returns></returns>
        public override bool IsAvailable()
        {
            return supported;
        }
    }
}
