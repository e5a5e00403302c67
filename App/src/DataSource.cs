using System;
using System.Collections.Generic;
using GnssReceiver;

namespace App
{
    /// <summary>
    /// The position source the map and point screens read: it takes the epochs of the measuring
    /// session, keeps the latest fix and the epochs since it was started (their count, times,
    /// spread and error ellipse), and raises EpochReceived with each epoch's number and
    /// ActionRequested when the receiver gains or loses its solution. Positions are latitude and
    /// longitude in radians with the ellipsoidal height (BoundsInfo); a map position comes from
    /// the drawing's projection (DataImporter.Clock).
    /// </summary>
    public sealed partial class DataSource
    {
        private readonly object sync = new object();
        private readonly AppContext2 session;
        private readonly DataImporter importer;
        private readonly List<Epoch> window = new List<Epoch>();
        private readonly CompassSensor compass = new CompassSensor();
        private readonly LSESatView satellites = new LSESatView();
        private EpochCallback epochReceived;
        private BoundsInfo position;
        private bool hasPosition;
        private Epoch latest;
        private bool active = true;

        public DataSource(AppContext2 session, DataImporter importer)
        {
            this.session = session;
            this.importer = importer;
            this.Provider = "";
            if (session != null)
            {
                session.EpochTaken += this.OnEpoch;
            }
        }

        /// <summary>Raised with the number of each epoch taken while the source is active; adding
        /// a listener makes it active again after Stop.</summary>
        public event EpochCallback EpochReceived
        {
            add
            {
                this.epochReceived += value;
                this.active = true;
            }
            remove
            {
                this.epochReceived -= value;
            }
        }

        /// <summary>Raised when the receiver gains or loses its solution, so a screen refreshes.</summary>
        public event ActionCallback ActionRequested;

        /// <summary>The latest position (radians, metres); setting it restores a position kept
        /// from an earlier run until the receiver reports one.</summary>
        public BoundsInfo Position
        {
            get { return this.position; }
            set
            {
                this.position = value;
                this.hasPosition = true;
            }
        }

        public string Provider { get; set; }
        public double Zoom { get; set; }
        public double CurrentValue { get; set; }
        public int DisplayFormat { get; set; }
        public int CoordinateFormat { get; set; }

        /// <summary>The coordinate system positions are given in: 0, the receiver's own (WGS84).</summary>
        public int CoordinateSystem { get { return 0; } }

        /// <summary>The antenna's height over the point measured (metres).</summary>
        public double Offset { get; set; }

        /// <summary>The positioning mode (PositionMode) the session asks the receiver for.</summary>
        public PositionMode Source { get { return this.session == null ? PositionMode.Single : (PositionMode)this.session.GetMode(); } }

        public bool ShowPosition { get; set; }
        public int SymbolSize { get; set; }

        /// <summary>The receiver has no compass, so no orientation is ever read.</summary>
        public CompassSensor Compass { get { return this.compass; } }

        /// <summary>Whether epochs are passed on (until Stop).</summary>
        /// <summary>Whether the source has a position (a fix) to follow.</summary>
        public bool HasFix()
        {
            return this.hasPosition;
        }

        public bool IsActive { get { return this.active && this.session != null && this.session.IsReady(); } }

        /// <summary>While a measurement of the session runs.</summary>
        public bool IsBusy { get { return this.session != null && this.session.IsRunning; } }

        /// <summary>Stops passing epochs on and starts a new set of epochs.</summary>
        public void Stop()
        {
            lock (this.sync)
            {
                this.active = false;
                this.window.Clear();
            }
        }

        /// <summary>The horizontal accuracy (one sigma, metres) of the latest epoch; 0 without one.</summary>
        public double Accuracy
        {
            get
            {
                Epoch epoch = this.latest;
                return epoch == null ? 0d : Math.Sqrt(epoch.SigmaNorth * epoch.SigmaNorth + epoch.SigmaEast * epoch.SigmaEast);
            }
        }

        /// <summary>The epochs taken since the source was started.</summary>
        public int EpochCount
        {
            get
            {
                lock (this.sync)
                {
                    return this.window.Count;
                }
            }
        }

        /// <summary>Whether the view turns with the device's heading: never, the receiver gives none (see Compass).</summary>
        public bool IsRotated()
        {
            return false;
        }

        /// <summary>The latest fix (radians, metres); false before the first.</summary>
        public bool TryGetBounds(out BoundsInfo bounds)
        {
            Epoch epoch = this.latest;
            bounds = epoch == null ? default(BoundsInfo) : ToBounds(epoch);
            return epoch != null;
        }

        /// <summary>
        /// The last position known (from an epoch, or restored): its sigmas north, east and up,
        /// whether the drawing's projection placed it on the map, and that map position.
        /// </summary>
        public bool TryGetLastPosition(out BoundsInfo accuracy, out bool placed, out Point2D mapPosition)
        {
            Epoch epoch = this.latest;
            accuracy = default(BoundsInfo);
            mapPosition = default(Point2D);
            placed = false;
            if (!this.hasPosition)
            {
                return false;
            }
            if (epoch != null)
            {
                accuracy.Latitude = epoch.SigmaNorth;
                accuracy.Longitude = epoch.SigmaEast;
                accuracy.Altitude = epoch.SigmaHeight;
            }
            if (this.importer != null)
            {
                double easting, northing;
                Measurement elevation;
                placed = this.importer.Clock.TryConvert(this.position.Latitude, this.position.Longitude, this.position.Altitude, out easting, out northing, out elevation);
                if (placed)
                {
                    mapPosition.X = easting;
                    mapPosition.Y = northing;
                    mapPosition.Z = elevation;
                }
            }
            return true;
        }

        /// <summary>
        /// The latest epoch's solution, satellites (used, visible), reference station, correction
        /// age, dilutions, position (radians), sigmas (north, east, up, position) and the times of
        /// the first and latest epochs since the source was started.
        /// </summary>
        public void ReadStatus(out RecordHeader header, out short usedSatellites, out short visibleSatellites, out short stationId, out short correctionAge,
            out float pdop, out float hdop, out float vdop, out float tdop, out double latitude, out double longitude,
            out float sigmaNorth, out float sigmaEast, out float sigmaHeight, out float sigmaPosition, out DateTime startTime, out DateTime endTime)
        {
            Epoch epoch = this.latest;
            lock (this.sync)
            {
                startTime = this.window.Count > 0 ? this.window[0].Time : DateTime.MinValue;
                endTime = this.window.Count > 0 ? this.window[this.window.Count - 1].Time : DateTime.MinValue;
            }
            stationId = 0;
            correctionAge = epoch == null || double.IsNaN(epoch.CorrectionAge) ? (short)0 : (short)Math.Min(short.MaxValue, Math.Round(epoch.CorrectionAge));
            tdop = 0f;
            if (epoch == null)
            {
                header = RecordHeader.Default;
                usedSatellites = visibleSatellites = 0;
                pdop = hdop = vdop = 0f;
                latitude = longitude = 0d;
                sigmaNorth = sigmaEast = sigmaHeight = sigmaPosition = 0f;
                return;
            }
            header = ToHeader(epoch.Quality);
            usedSatellites = (short)epoch.UsedSatellites;
            visibleSatellites = (short)epoch.VisibleSatellites;
            pdop = (float)epoch.Pdop;
            hdop = (float)epoch.Hdop;
            vdop = (float)epoch.Vdop;
            latitude = Geometry.ToRadians(epoch.Latitude);
            longitude = Geometry.ToRadians(epoch.Longitude);
            sigmaNorth = (float)epoch.SigmaNorth;
            sigmaEast = (float)epoch.SigmaEast;
            sigmaHeight = (float)epoch.SigmaHeight;
            sigmaPosition = (float)Math.Sqrt(epoch.SigmaNorth * epoch.SigmaNorth + epoch.SigmaEast * epoch.SigmaEast + epoch.SigmaHeight * epoch.SigmaHeight);
        }

        public void GetStatus(out RecordHeader header, out short usedSatellites, out short visibleSatellites, out short stationId, out short correctionAge,
            out float pdop, out float hdop, out float vdop, out float tdop, out double latitude, out double longitude,
            out float sigmaNorth, out float sigmaEast, out float sigmaHeight, out float sigmaPosition, out DateTime startTime, out DateTime endTime)
        {
            this.ReadStatus(out header, out usedSatellites, out visibleSatellites, out stationId, out correctionAge, out pdop, out hdop, out vdop, out tdop,
                out latitude, out longitude, out sigmaNorth, out sigmaEast, out sigmaHeight, out sigmaPosition, out startTime, out endTime);
        }

        /// <summary>
        /// The scatter of the epochs since the source was started: the error ellipse of their
        /// plan positions (semi-axes in metres, orientation of the major axis as a bearing in
        /// radians) and their standard deviations north, east and up; zeros with fewer than two.
        /// </summary>
        public void GetQuality(out double semiMajor, out double semiMinor, out Measurement orientation, out double stdNorth, out double stdEast, out double stdHeight)
        {
            Epoch[] epochs;
            lock (this.sync)
            {
                epochs = this.window.ToArray();
            }
            semiMajor = semiMinor = stdNorth = stdEast = stdHeight = 0d;
            orientation = default(Measurement);
            int n = epochs.Length;
            if (n < 2)
            {
                return;
            }
            Epoch first = epochs[0];
            double[] north = new double[n], east = new double[n], up = new double[n];
            double meanNorth = 0d, meanEast = 0d, meanUp = 0d;
            for (int i = 0; i < n; i++)
            {
                AppContext2.Offset(first.Latitude, first.Longitude, first.Height, epochs[i].Latitude, epochs[i].Longitude, epochs[i].Height, out north[i], out east[i], out up[i]);
                meanNorth += north[i] / n;
                meanEast += east[i] / n;
                meanUp += up[i] / n;
            }
            double nn = 0d, ee = 0d, uu = 0d, ne = 0d;
            for (int i = 0; i < n; i++)
            {
                double dn = north[i] - meanNorth, de = east[i] - meanEast, du = up[i] - meanUp;
                nn += dn * dn / (n - 1);
                ee += de * de / (n - 1);
                uu += du * du / (n - 1);
                ne += dn * de / (n - 1);
            }
            stdNorth = Math.Sqrt(nn);
            stdEast = Math.Sqrt(ee);
            stdHeight = Math.Sqrt(uu);
            // The eigenvalues of the plan covariance are the squared semi-axes.
            double mean = (nn + ee) / 2d;
            double root = Math.Sqrt((nn - ee) * (nn - ee) / 4d + ne * ne);
            semiMajor = Math.Sqrt(mean + root);
            semiMinor = Math.Sqrt(Math.Max(0d, mean - root));
            orientation = new Measurement(Geometry.NormalizeAngle(0.5 * Math.Atan2(2d * ne, nn - ee)), true);
        }

        // Recording, by the session's interval and distance

        public bool IsRecording { get { return this.session != null && this.session.IsRecording; } }

        /// <summary>The device and account the recorded epochs are taken for.</summary>
        public string DeviceId { get; private set; }
        public string AccountId { get; private set; }

        /// <summary>Starts recording for the device and account given, when the device has a
        /// receiver (useReceiver).</summary>
        public void setRecording(string deviceId, string model, string platform, string userName, string accountId, bool useReceiver, string receiverPort)
        {
            this.DeviceId = deviceId;
            this.AccountId = accountId;
            if (useReceiver && this.session != null)
            {
                this.session.SetAutoRecord(true);
            }
        }

        public void StopRecording()
        {
            if (this.session != null)
            {
                this.session.StopRecording();
            }
        }

        /// <summary>Applies the receiver link settings: the interval (seconds) sets how often the
        /// receiver reports; the position symbol is shown as given.</summary>
        public void ApplySettings(string portName, int baudRate, int timeout, string protocol, int interval, bool showPosition, int symbolSize)
        {
            if (this.session != null && this.session.Instrument != null && interval > 0)
            {
                this.session.Instrument.DeviceSettings.Interval = interval * 1000;
            }
            this.ShowPosition = showPosition;
            this.SymbolSize = symbolSize;
        }

        /// <summary>Told the program's memory state as a screen starts: while memory is low (on
        /// battery), or where the session releases memory on a screen's start, the epochs kept
        /// since the source was started are let go, all but the latest.</summary>
        public void RegisterMemoryObserver(int imageCache, int datasetCache, int layerCache, long memoryUsage, long memoryLimit, bool isLowMemory, bool releaseOnInit)
        {
            if (isLowMemory || releaseOnInit)
            {
                lock (this.sync)
                {
                    this.window.RemoveRange(0, Math.Max(0, this.window.Count - 1));
                }
            }
        }

        /// <summary>The name of a unit of the records (UnitKind).</summary>
        public static string GetUnitName(int unitId)
        {
            return ((UnitKind)unitId).ToString();
        }

        private void OnEpoch(SimulatedReceiver sender, Epoch epoch)
        {
            if (!this.active)
            {
                return;
            }
            Epoch before = this.latest;
            lock (this.sync)
            {
                this.window.Add(epoch);
                this.latest = epoch;
                this.position = ToBounds(epoch);
                this.hasPosition = true;
                this.ShowSatellites(epoch);
            }
            ActionCallback action = this.ActionRequested;
            if (action != null && (before == null || (before.Quality == FixKind.None) != (epoch.Quality == FixKind.None)))
            {
                action();
            }
            EpochCallback received = this.epochReceived;
            if (received != null)
            {
                received((short)epoch.Number);
            }
        }

        /// <summary>The satellites of the latest epoch, per system, with their use, elevation,
        /// azimuth and signal (for a sky view); read under SyncRoot.</summary>
        public LSESatView Satellites { get { return this.satellites; } }

        public object SyncRoot { get { return this.sync; } }

        private void ShowSatellites(Epoch epoch)
        {
            foreach (GnssReceiver.Satellite satellite in epoch.Satellites ?? new GnssReceiver.Satellite[0])
            {
                this.satellites.AddSatellite(ToSystem(satellite.System), satellite.Number, satellite.Used, satellite.Elevation, satellite.Azimuth, satellite.Signal);
            }
            this.satellites.CompleteUpdate(GPSsat_ID_SYS.GpsNAVSTAR);
            this.satellites.CompleteUpdate(GPSsat_ID_SYS.GpsGLONASS);
        }

        private static GPSsat_ID_SYS ToSystem(GnssReceiver.SatelliteSystem system)
        {
            return system == GnssReceiver.SatelliteSystem.Glonass ? GPSsat_ID_SYS.GpsGLONASS : GPSsat_ID_SYS.GpsNAVSTAR;
        }

        private static BoundsInfo ToBounds(Epoch epoch)
        {
            BoundsInfo bounds = default(BoundsInfo);
            bounds.Latitude = Geometry.ToRadians(epoch.Latitude);
            bounds.Longitude = Geometry.ToRadians(epoch.Longitude);
            bounds.Altitude = epoch.Height;
            return bounds;
        }

        private static RecordHeader ToHeader(FixKind quality)
        {
            switch (quality)
            {
                case FixKind.Autonomous: return RecordHeader.Autonomous;
                case FixKind.Differential: return RecordHeader.Differential;
                case FixKind.Float: return RecordHeader.Float;
                case FixKind.Fixed: return RecordHeader.Fixed;
                default: return RecordHeader.Default;
            }
        }

        /// <summary>A compass the receiver does not have: no orientation is read.</summary>
        public sealed class CompassSensor
        {
            public bool TryGetOrientation(out float x, out float y, out float z, out bool hasFix)
            {
                x = y = z = 0f;
                hasFix = false;
                return false;
            }
        }
    }
}
