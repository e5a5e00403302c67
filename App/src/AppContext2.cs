using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GnssReceiver;

namespace App
{
    /// <summary>
    /// The measuring session over the receiver (Instrument): it takes the receiver's epochs while
    /// open and active, turns each into an observation from the station the receiver is set up
    /// on (horizontal angle and zenith angle in radians, slope distance in metres), averages the
    /// epochs of a measurement, records epochs by interval and distance, and raises
    /// ObservationReceived and EpochTaken for each epoch on the thread that opened it. The hub
    /// makes one over its receiver; the serial and network sessions (SessionBase) derive from it.
    /// </summary>
    public class AppContext2
    {
        private const double EarthRadius = 6378137.0;

        private readonly object sync = new object();
        private readonly DataImporter importer;
        private readonly Receiver instrument;
        private readonly SessionSettings settings = new SessionSettings();
        private readonly SessionProject project;
        private readonly List<Epoch> recorded = new List<Epoch>();
        private SynchronizationContext events;
        private bool open;
        private bool active = true;
        private bool running;
        private bool recording;
        private int mode;
        private double recordInterval;
        private double recordDistance;
        private Epoch lastKept;
        private int epochCount;
        private Measurement horizontal;
        private Measurement vertical;
        private Measurement current;
        private Measurement previous;
        private Measurement reference;
        // The epochs summed for the measurement under way (running) or for the next one.
        private int averageCount;
        private double sumLatitude;
        private double sumLongitude;
        private double sumHeight;

        /// <summary>A session without a receiver of its own (the port and network sessions).</summary>
        protected AppContext2()
        {
            this.project = new SessionProject(null);
        }

        public AppContext2(DataImporter importer, Receiver instrument)
        {
            this.importer = importer;
            this.instrument = instrument;
            this.project = new SessionProject(importer);
            if (importer != null)
            {
                this.settings.Load(importer.SettingsFile);
                this.settings.Path = importer.SettingsFile;
            }
        }

        /// <summary>Raised for each epoch taken, after the session's readings have been updated.</summary>
        public event EpochHandler EpochTaken;

        /// <summary>The observation of each epoch taken.</summary>
        public event ObservationCallback ObservationReceived;

        public Receiver Instrument { get { return this.instrument; } }
        public Receiver Receiver { get { return this.instrument; } }
        public Receiver DisplayUnitSys { get { return this.instrument; } }

        public SessionSettings Settings { get { return this.settings; } }
        public SessionSettings Config { get { return this.settings; } }
        public SessionSettings Configuration { get { return this.settings; } }

        /// <summary>The drawing the session measures into.</summary>
        public SessionProject Project { get { return this.project; } }

        // Opening and closing

        /// <summary>Connects the receiver and starts taking its epochs; with wait, returns once
        /// the first epoch is in (or three intervals have passed).</summary>
        public virtual void Open(bool wait, bool quiet)
        {
            if (this.instrument == null)
            {
                return;
            }
            lock (this.sync)
            {
                if (!this.open)
                {
                    this.events = SynchronizationContext.Current;
                    this.instrument.EpochReady += this.OnEpoch;
                    this.open = true;
                }
            }
            this.instrument.Connect();
            if (wait)
            {
                this.WaitForEpoch(this.epochCount);
            }
        }

        public virtual bool IsOpen { get { return this.open; } }

        /// <summary>Open, with a receiver that is connected.</summary>
        public virtual bool IsReady()
        {
            return this.open && this.instrument != null && this.instrument.IsConnected;
        }

        /// <summary>Stops taking epochs and disconnects the receiver.</summary>
        public virtual void Shutdown()
        {
            lock (this.sync)
            {
                if (this.open)
                {
                    this.instrument.EpochReady -= this.OnEpoch;
                    this.open = false;
                }
                this.running = false;
            }
            if (this.instrument != null)
            {
                this.instrument.Disconnect();
            }
        }

        /// <summary>While inactive, epochs are not taken (the receiver stays connected).</summary>
        public virtual void SetActive(bool active)
        {
            this.active = active;
        }

        /// <summary>Connects the receiver (opening the session) or disconnects it.</summary>
        public void SetConnected(bool connected)
        {
            if (connected)
            {
                this.Open(false, true);
            }
            else
            {
                this.Shutdown();
            }
        }

        public virtual void Poll()
        {
        }

        // Readings of the latest epoch

        /// <summary>The horizontal angle and zenith angle of the latest observation (radians).</summary>
        public Measurement StartReading { get { return this.horizontal; } }
        public Measurement EndReading { get { return this.vertical; } }
        public Measurement FromPosition { get { return this.horizontal; } }
        public Measurement ToPosition { get { return this.vertical; } }

        /// <summary>The direction the instrument points (its horizontal angle) and its zenith
        /// angle, as the map's heading line reads them.</summary>
        public Measurement CurrentPosition { get { return this.horizontal; } }
        public Measurement TargetPosition { get { return this.vertical; } }

        /// <summary>The slope distance of the latest observation and of the one before.</summary>
        public Measurement CurrentReading { get { return this.current; } }
        public Measurement PreviousReading { get { return this.previous; } }

        /// <summary>The slope distance of the averaged position of the measurement under way.</summary>
        public Measurement ReferenceReading { get { return this.reference; } }

        public int EpochCount { get { return this.epochCount; } }

        // Measuring

        /// <summary>Set while a manual measurement runs, until Stop.</summary>
        public bool IsRunning { get { return this.running; } }

        /// <summary>
        /// Automatic trigger: the observation of the average of the epochs taken since the last
        /// measurement (waiting for one when there is none and wait is set); false with none.
        /// Manual trigger: starts a measurement that averages the epochs until Stop, and returns
        /// false.
        /// </summary>
        public bool Measure(bool wait, out double horizontalAngle, out double zenithAngle, out Measurement slopeDistance)
        {
            horizontalAngle = 0d;
            zenithAngle = 0d;
            slopeDistance = default(Measurement);
            if (this.instrument == null)
            {
                return false;
            }
            if (this.instrument.Config.TriggerMode == TriggerMode.Manual)
            {
                lock (this.sync)
                {
                    this.ResetAverage();
                    this.running = this.open;
                }
                return false;
            }
            double latitude, longitude;
            Measurement height;
            if (!this.TakeAverage(wait, out latitude, out longitude, out height))
            {
                return false;
            }
            this.Observe(latitude, longitude, height.Value, out horizontalAngle, out zenithAngle, out slopeDistance);
            return true;
        }

        /// <summary>Ends a manual measurement; its averaged observation is raised once more.</summary>
        public void Stop()
        {
            double latitude = 0d, longitude = 0d, height = 0d;
            bool averaged;
            lock (this.sync)
            {
                averaged = this.running && this.averageCount > 0;
                if (averaged)
                {
                    latitude = this.sumLatitude / this.averageCount;
                    longitude = this.sumLongitude / this.averageCount;
                    height = this.sumHeight / this.averageCount;
                }
                this.running = false;
                this.ResetAverage();
            }
            if (averaged)
            {
                double horizontalAngle, zenithAngle;
                Measurement slopeDistance;
                this.Observe(latitude, longitude, height, out horizontalAngle, out zenithAngle, out slopeDistance);
                this.Raise(null, horizontalAngle, zenithAngle, slopeDistance);
            }
        }

        /// <summary>The averaged position (degrees, metres) of the epochs taken since the last
        /// reading; false with none.</summary>
        public bool GetPoint(bool wait, out double latitude, out double longitude, out Measurement height)
        {
            return this.TakeAverage(wait, out latitude, out longitude, out height);
        }

        public bool TryGetReading(bool wait, out double latitude, out double longitude, out Measurement height)
        {
            return this.GetPoint(wait, out latitude, out longitude, out height);
        }

        /// <summary>Asks for a reading: true while the receiver is connected.</summary>
        public virtual bool TryRead(bool wait)
        {
            if (!this.IsReady())
            {
                return false;
            }
            if (wait)
            {
                this.WaitForEpoch(this.epochCount);
            }
            return true;
        }

        /// <summary>The positioning mode (PositionMode) the receiver is asked for.</summary>
        public int GetMode()
        {
            return this.mode;
        }

        /// <summary>Steps the positioning mode to the next one (single, differential, RTK);
        /// false while the receiver is not connected.</summary>
        public bool TrySwitchMode()
        {
            if (!this.IsReady())
            {
                return false;
            }
            this.mode = (this.mode + 1) % 3;
            return true;
        }

        public void SetState(JobState state)
        {
            this.settings.Options.CurrentState = state;
        }

        public void SetAutoZoom(bool autoZoom)
        {
            this.settings.Options.AutoZoom = autoZoom;
        }

        public void SetShowTrack(bool showTrack)
        {
            this.settings.Options.ShowTrack = showTrack;
        }

        /// <summary>Appends a measured point to the log file target (name, x, y, z, code on one line).</summary>
        public void LogPoint(string target, string name, double x, double y, double z, string code)
        {
            if (string.IsNullOrEmpty(target))
            {
                return;
            }
            string separator = DisplayMetrics.TextSeparator;
            File.AppendAllText(target, name + separator + x.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + separator
                + y.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + separator
                + z.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + separator + code + Environment.NewLine);
        }

        // Recording

        /// <summary>Seconds that must pass between two epochs recorded; 0 records each.</summary>
        public void SetRecordInterval(double seconds)
        {
            this.recordInterval = seconds;
            this.settings.Options.RecordInterval = seconds;
        }

        public void SetInterval(double seconds)
        {
            this.SetRecordInterval(seconds);
        }

        /// <summary>Metres the position must have moved from the epoch recorded last; 0 records
        /// regardless of distance.</summary>
        public void SetRecordDistance(double metres)
        {
            this.recordDistance = metres;
            this.settings.Options.RecordDistance = metres;
        }

        /// <summary>Starts or stops recording.</summary>
        public void SetAutoRecord(bool autoRecord)
        {
            this.settings.Options.AutoRecord = autoRecord;
            lock (this.sync)
            {
                if (autoRecord && !this.recording)
                {
                    this.recordInterval = this.settings.Options.RecordInterval;
                    this.recordDistance = this.settings.Options.RecordDistance;
                    this.lastKept = null;
                }
                this.recording = autoRecord;
            }
        }

        /// <summary>The recording mode kept in the settings while recording, else single readings.</summary>
        public RecordMode GetRecordMode()
        {
            return this.recording ? this.settings.Options.RecordMode : RecordMode.Single;
        }

        public bool IsRecording { get { return this.recording; } }

        public void StopRecording()
        {
            this.SetAutoRecord(false);
        }

        /// <summary>The epochs recorded, oldest first.</summary>
        public Epoch[] Recorded
        {
            get
            {
                lock (this.sync)
                {
                    return this.recorded.ToArray();
                }
            }
        }

        // Epochs

        private void OnEpoch(SimulatedReceiver sender, Epoch epoch)
        {
            if (!this.active)
            {
                return;
            }
            double horizontalAngle, zenithAngle;
            Measurement slopeDistance;
            lock (this.sync)
            {
                Receiver.StationSettings station = this.instrument.Station;
                if (!station.IsSet)
                {
                    station.Latitude = epoch.Latitude;
                    station.Longitude = epoch.Longitude;
                    station.Height = epoch.Height;
                    station.IsSet = true;
                }
                this.epochCount++;
                this.Observe(epoch.Latitude, epoch.Longitude, epoch.Height, out horizontalAngle, out zenithAngle, out slopeDistance);
                this.horizontal = new Measurement(horizontalAngle, true);
                this.vertical = new Measurement(zenithAngle, true);
                this.previous = this.current;
                this.current = slopeDistance;
                this.averageCount++;
                this.sumLatitude += epoch.Latitude;
                this.sumLongitude += epoch.Longitude;
                this.sumHeight += epoch.Height;
                if (this.running)
                {
                    double h, v;
                    this.Observe(this.sumLatitude / this.averageCount, this.sumLongitude / this.averageCount, this.sumHeight / this.averageCount, out h, out v, out this.reference);
                }
                if (this.recording && this.Keeps(epoch))
                {
                    this.recorded.Add(epoch);
                    this.lastKept = epoch;
                }
                Monitor.PulseAll(this.sync);
            }
            this.Raise(epoch, horizontalAngle, zenithAngle, slopeDistance);
        }

        /// <summary>Whether a recorded epoch follows the one kept last by the interval and the distance.</summary>
        private bool Keeps(Epoch epoch)
        {
            if (this.lastKept == null)
            {
                return true;
            }
            if ((epoch.Time - this.lastKept.Time).TotalSeconds < this.recordInterval - 0.0005)
            {
                return false;
            }
            if (this.recordDistance > 0d)
            {
                double north, east, up;
                Offset(this.lastKept.Latitude, this.lastKept.Longitude, 0d, epoch.Latitude, epoch.Longitude, 0d, out north, out east, out up);
                return Math.Sqrt(north * north + east * east) >= this.recordDistance;
            }
            return true;
        }

        /// <summary>Raises the events on the thread that opened the session, if it has a message loop.</summary>
        private void Raise(Epoch epoch, double horizontalAngle, double zenithAngle, Measurement slopeDistance)
        {
            SendOrPostCallback raise = delegate
            {
                ObservationCallback observation = this.ObservationReceived;
                if (observation != null)
                {
                    observation(horizontalAngle, zenithAngle, slopeDistance);
                }
                EpochHandler taken = this.EpochTaken;
                if (epoch != null && taken != null)
                {
                    taken(null, epoch);
                }
            };
            SynchronizationContext context = this.events;
            if (context != null)
            {
                context.Post(raise, null);
            }
            else
            {
                raise(null);
            }
        }

        private void ResetAverage()
        {
            this.averageCount = 0;
            this.sumLatitude = 0d;
            this.sumLongitude = 0d;
            this.sumHeight = 0d;
            this.reference = default(Measurement);
        }

        private bool TakeAverage(bool wait, out double latitude, out double longitude, out Measurement height)
        {
            lock (this.sync)
            {
                if (wait && this.averageCount == 0 && this.IsReady())
                {
                    this.WaitForEpoch(this.epochCount);
                }
                if (this.averageCount == 0)
                {
                    latitude = 0d;
                    longitude = 0d;
                    height = default(Measurement);
                    return false;
                }
                latitude = this.sumLatitude / this.averageCount;
                longitude = this.sumLongitude / this.averageCount;
                height = new Measurement(this.sumHeight / this.averageCount, true);
                if (!this.running)
                {
                    this.ResetAverage();
                }
                return true;
            }
        }

        /// <summary>Waits (at most three receiver intervals) for an epoch after the count given.</summary>
        private void WaitForEpoch(int count)
        {
            int interval = this.instrument == null ? 1000 : this.instrument.DeviceSettings.Interval;
            DateTime until = DateTime.Now.AddMilliseconds(3 * interval + 100);
            lock (this.sync)
            {
                while (this.epochCount == count && DateTime.Now < until)
                {
                    Monitor.Wait(this.sync, until - DateTime.Now > TimeSpan.Zero ? until - DateTime.Now : TimeSpan.Zero);
                }
            }
        }

        /// <summary>The observation of a position (degrees, metres) from the station.</summary>
        private void Observe(double latitude, double longitude, double height, out double horizontalAngle, out double zenithAngle, out Measurement slopeDistance)
        {
            Receiver.StationSettings station = this.instrument.Station;
            double north, east, up;
            Offset(station.Latitude, station.Longitude, station.Height, latitude, longitude, height, out north, out east, out up);
            double level = Math.Sqrt(north * north + east * east);
            horizontalAngle = Geometry.Bearing(east, north);
            zenithAngle = Math.Atan2(level, up);
            slopeDistance = new Measurement(Math.Sqrt(level * level + up * up), true);
        }

        /// <summary>North, east and up (metres) from the first position to the second, on the
        /// plane that touches the earth at the first.</summary>
        internal static void Offset(double latitude0, double longitude0, double height0, double latitude, double longitude, double height, out double north, out double east, out double up)
        {
            north = Geometry.ToRadians(latitude - latitude0) * EarthRadius;
            east = Geometry.ToRadians(longitude - longitude0) * EarthRadius * Math.Cos(Geometry.ToRadians(latitude0));
            up = height - height0;
        }
    }
}
