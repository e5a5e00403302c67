/*
 * Drives a receiver over a session: when polling finds the session connected and the connection
 * state is not None, it sends a pair of start commands chosen by that state and opens a
 * PortConnection. Shutdown and SetActive first send the matching stop commands and close that
 * port, then defer to the base class. WriteSample numbers each sample and writes it through the
 * open port. ReadConfiguration queries the receiver and stores one flag, which IsEnabled, IsReady
 * and IsAvailable all return. Every command embeds Label, which looks up and caches an index the
 * first time that lookup succeeds.
 */
namespace App
{
    /// <summary>
    /// Classe métier pour le récepteur GPS
    /// </summary>
    public sealed class SerialSession : SessionBase
    {
        /// <summary>
        /// Holds the result of port.Open from the latest StartOutput call.
        /// </summary>
        bool portOpen;
        /// <summary>
        /// Non-null from StartOutput until StopOutput closes it. StopOutput and WriteSample both
        /// skip their work while it is null.
        /// </summary>
        PortConnection port;
        /// <summary>
        /// Running sample number. The constructor sets it to 0 and StopOutput does not reset it, so
        /// numbering continues across restarts of the output.
        /// </summary>
        int sampleCount;
        /// <summary>
        /// Starts true and stays true unless ReadConfiguration gets a response with at least four
        /// fields whose fourth field matches the tested string.
        /// </summary>
        bool supported;

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        /// <param name="settings"></param>
        public SerialSession(ConnectionSettings2 settings)
            : base(settings)
        {
            // Forces the first Label read to look up the index.
            labelPending = true;
            labelIndex = 0;

            portOpen = false;
            port = null;
            sampleCount = 0;
            supported = true;
        }

        /// <summary>
        /// Initialise les paramètres de communication avec un GPS
        /// </summary>
        public override void Poll()
        {
            base.Poll();
            if (connected)
            {
                // With state None, no start commands are sent and no port is opened. Each poll
                // that passes both checks calls StartOutput again.
                if (ConnectionSettings.Connection.State != ConnectionState3.None)
                {
                    StartOutput();
                }
            }
        }
        /// <summary>
        /// libère les ressource utilisées par le GPS
        /// </summary>
        public override void Shutdown()
        {
            // Stop commands and the port close happen before the base shutdown runs. SetActive
            // keeps the same order.
            StopOutput();

            base.Shutdown();
        }

        /// <summary>
        /// démarre le GPS ou le stoppe
        /// </summary>
        /// <param name="active">démarre le GPS ?</param>
        public override void SetActive(bool active)
        {
            StopOutput();

            base.SetActive(active);
        }

        /// <summary>
        /// Retourne la valeur du nom du GPS
        /// </summary>
        protected override string Label
        {
            get
            {
                if (labelPending)
                {
                    byte aa = 0;
                    // On success the index is cached and later reads skip the lookup. On failure
                    // an empty string is returned and labelPending stays true, so the next read
                    // tries again.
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

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Toujours vrai
        /// </summary>
        public override bool AlwaysAvailable
        {
            // Fixed at true, independent of the flag that ReadConfiguration sets.
            get { return true; }
        }

        /// <summary>
        /// Envoie les commandes de démarrage au récepteur puis ouvre le port
        /// </summary>
        void StartOutput()
        {
            // Each state sends two commands built from the same pair of prefixes and the label,
            // differing only by suffix. The Third branch appends the newline at send time, which
            // gives the same string shape. Any other state sends nothing but still opens the port.
            if (ConnectionSettings.Connection.State == ConnectionState3.First)
            {
                string command = Strings.Get(34854) + Label + Strings.Get(34873) + 
                    DisplayMetrics.NewLine;
                bool _b = SendCommand(command);

                command = Strings.Get(34890) + Label + Strings.Get(34909) + 
                    DisplayMetrics.NewLine;
                _b = SendCommand(command);
            }
            else if (ConnectionSettings.Connection.State == ConnectionState3.Second)
            {
                string command = Strings.Get(34854) + Label + Strings.Get(34918) + DisplayMetrics.NewLine;
                bool _b = SendCommand(command);

                command = Strings.Get(34890) + Label + Strings.Get(34935) + DisplayMetrics.NewLine;
                _b = SendCommand(command);

            }
            else if (ConnectionSettings.Connection.State == ConnectionState3.Third)
            {
                string command = Strings.Get(34854) + Label + Strings.Get(34944);
                bool _b = SendCommand(command + DisplayMetrics.NewLine);
                command = Strings.Get(34890) + Label + Strings.Get(34961);
                _b = SendCommand(command + DisplayMetrics.NewLine);
            }

            // The port is opened after the commands are sent, whatever SendCommand returned.
            port = new PortConnection();
            portOpen = port.Open(Strings.Get(26398),
                                0, 0, 0, 0, "", Strings.Get(26413),
                                Strings.Get(34970),
                                System.IO.Ports.Handshake.None, 0, NavigationForm.Instance);
        }

        /// <summary>
        /// Indique au récepteur l'arrêt de l'activité de l'application
        /// </summary>
        void StopOutput()
        {
            // A null port means output was never started or is already stopped, so a repeated call
            // sends nothing.
            if (port != null)
            {
                // Every stop command uses the same prefix, and the state picks the two suffixes.
                if (ConnectionSettings.Connection.State == ConnectionState3.First)
                {
                    string command = Strings.Get(34981) + Label + Strings.Get(35000) + 
                        DisplayMetrics.NewLine;
                    bool _b = SendCommand(command);

                    command = Strings.Get(34981) + Label + Strings.Get(35011) + 
                        DisplayMetrics.NewLine;
                    _b = SendCommand(command);
                }
                else if (ConnectionSettings.Connection.State == ConnectionState3.Second)
                {
                    string command = Strings.Get(34981) + Label + Strings.Get(35022) + DisplayMetrics.NewLine;
                    bool _b = SendCommand(command);
                    command = Strings.Get(34981) + Label + Strings.Get(35033) + 
                        DisplayMetrics.NewLine;
                    _b = SendCommand(command);
                }
                else if (ConnectionSettings.Connection.State == ConnectionState3.Third)
                {
                    string command = Strings.Get(34981) + Label + Strings.Get(35044);
                    bool _b = SendCommand(command + DisplayMetrics.NewLine);
                    command = Strings.Get(34981) + Label + Strings.Get(35055);
                    _b = SendCommand(command + DisplayMetrics.NewLine);
                }

                port.Close();
                // Clearing the reference makes WriteSample drop samples until the next
                // StartOutput.
                port = null;
            }
        }

        /// <summary>
        /// Envoie un échantillon numéroté au GPS 
        /// </summary>
        /// <param name="status"></param>
        /// <param name="pointId"></param>
        /// <param name="east"></param>
        /// <param name="north"></param>
        /// <param name="height"></param>
        /// <param name="note"></param>
        public override void WriteSample(EnabledSetting status, string pointId, double east, double north, double height, string note)
        {
            if (port != null)
            {
                // Incremented before formatting, so the first sample written is numbered 1 and the
                // third is numbered 3. Samples dropped while the port is null do not advance the
                // count.
                sampleCount++;
                string command = FormatSample(status, sampleCount, pointId, east, north, height, note);
                bool _b = port.Write(command + DisplayMetrics.NewLine);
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
            // If the query fails or returns fewer than four fields, supported keeps its previous
            // value.
            if(TryReadResponse(Strings.Get(35066) + Label + Strings.Get(32705) + DisplayMetrics.NewLine, out _szLine, out aa) )
            {
                if(aa.Length >= 4 )
                {
                    // For example, if the response splits into five fields and the fourth equals
                    // the tested string, supported becomes false.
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
            // IsEnabled, IsReady and IsAvailable all return this same flag.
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
