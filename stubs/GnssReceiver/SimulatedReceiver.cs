// Stand-in for the GNSS receiver the program measures with (a device, not shipped): while it is
// connected it computes one epoch per interval from its settings, the antenna's position scattered
// by the spread (normally distributed, one sigma in metres), with the satellite and precision
// figures that go with that spread. Epoch times step by the interval from the moment of connecting.
// The satellites in view are worked out from a model of the GPS and GLONASS constellations (circular
// orbits on their nominal planes); corrections handed in are timed, and each epoch gives their age.
using System;
using System.Threading;

namespace GnssReceiver
{
    /// <summary>What the receiver is set to: where its antenna stands and how it reports.</summary>
    public sealed class ReceiverSettings
    {
        public ReceiverSettings()
        {
            this.Spread = 0.02;
            this.Interval = 1000;
            this.Satellites = 12;
            this.Quality = FixKind.Fixed;
        }

        /// <summary>The antenna's latitude and longitude in degrees, its ellipsoidal height in metres.</summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Height { get; set; }

        /// <summary>One sigma of the horizontal scatter in metres; the height scatters 1.5 times as much.</summary>
        public double Spread { get; set; }

        /// <summary>Milliseconds between two epochs.</summary>
        public int Interval { get; set; }

        /// <summary>Satellites used in the solution.</summary>
        public int Satellites { get; set; }

        public FixKind Quality { get; set; }

        /// <summary>Seeds the scatter; 0 seeds it from the clock.</summary>
        public int Seed { get; set; }
    }

    public enum FixKind
    {
        None = 0,
        Autonomous = 1,
        Differential = 2,
        Float = 5,
        Fixed = 4
    }

    /// <summary>One position solution.</summary>
    public sealed class Epoch
    {
        public int Number;
        public DateTime Time;
        public double Latitude;
        public double Longitude;
        public double Height;
        public double SigmaNorth;
        public double SigmaEast;
        public double SigmaHeight;
        public int UsedSatellites;
        public int VisibleSatellites;
        public double Pdop;
        public double Hdop;
        public double Vdop;
        public FixKind Quality;

        /// <summary>Seconds since corrections last arrived (TakeCorrections); NaN while none have.</summary>
        public double CorrectionAge;

        /// <summary>The satellites tracked: as many as VisibleSatellites of those above the
        /// horizon, highest first, the first UsedSatellites of them used.</summary>
        public Satellite[] Satellites;
    }

    public enum SatelliteSystem
    {
        Gps,
        Glonass
    }

    /// <summary>A satellite in view: its system and number (GPS 1 to 24, GLONASS 65 to 88), where
    /// it stands (degrees), its signal (dB-Hz) and whether the solution uses it.</summary>
    public sealed class Satellite
    {
        public SatelliteSystem System;
        public int Number;
        public double Elevation;
        public double Azimuth;
        public int Signal;
        public bool Used;
    }

    public delegate void EpochHandler(SimulatedReceiver sender, Epoch epoch);

    public sealed class SimulatedReceiver : IDisposable
    {
        private const double EarthRadius = 6378137.0;
        private readonly object sync = new object();
        private Timer timer;
        private Random random;
        private DateTime start;
        private int number;
        private DateTime correctionsArrived;
        private bool hasCorrections;

        public SimulatedReceiver(ReceiverSettings settings)
        {
            this.Settings = settings;
        }

        public ReceiverSettings Settings { get; private set; }

        /// <summary>Raised on a worker thread for each epoch while connected.</summary>
        public event EpochHandler EpochReady;

        public bool IsConnected { get { return this.timer != null; } }

        /// <summary>Starts the epochs; the first follows one interval after.</summary>
        public void Connect()
        {
            lock (this.sync)
            {
                if (this.timer != null)
                {
                    return;
                }
                this.random = this.Settings.Seed != 0 ? new Random(this.Settings.Seed) : new Random();
                this.start = DateTime.Now;
                this.number = 0;
                int interval = Math.Max(1, this.Settings.Interval);
                this.timer = new Timer(this.Tick, null, interval, interval);
            }
        }

        public void Disconnect()
        {
            lock (this.sync)
            {
                if (this.timer != null)
                {
                    this.timer.Dispose();
                    this.timer = null;
                }
            }
        }

        public void Dispose()
        {
            this.Disconnect();
        }

        /// <summary>Takes correction data (as a caster sends it): the next epochs give the time
        /// since the last data arrived as their correction age.</summary>
        public void TakeCorrections(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            lock (this.sync)
            {
                this.correctionsArrived = DateTime.Now;
                this.hasCorrections = true;
            }
        }

        private void Tick(object state)
        {
            Epoch epoch;
            lock (this.sync)
            {
                if (this.timer == null)
                {
                    return;
                }
                epoch = this.Compute();
            }
            EpochHandler handler = this.EpochReady;
            if (handler != null)
            {
                handler(this, epoch);
            }
        }

        /// <summary>The next epoch: the set position moved by normally distributed errors.</summary>
        private Epoch Compute()
        {
            ReceiverSettings s = this.Settings;
            this.number++;
            double north = this.Gaussian() * s.Spread;
            double east = this.Gaussian() * s.Spread;
            double up = this.Gaussian() * s.Spread * 1.5;
            double latitude = s.Latitude * Math.PI / 180.0;
            Epoch epoch = new Epoch();
            epoch.Number = this.number;
            epoch.Time = this.start.AddMilliseconds((double)this.number * s.Interval);
            epoch.Latitude = s.Latitude + north / EarthRadius * 180.0 / Math.PI;
            epoch.Longitude = s.Longitude + east / (EarthRadius * Math.Cos(latitude)) * 180.0 / Math.PI;
            epoch.Height = s.Height + up;
            epoch.SigmaNorth = s.Spread;
            epoch.SigmaEast = s.Spread;
            epoch.SigmaHeight = s.Spread * 1.5;
            epoch.UsedSatellites = s.Quality == FixKind.None ? 0 : s.Satellites;
            epoch.VisibleSatellites = s.Satellites + 2;
            // Fewer satellites give a weaker geometry: dilution grows as their number shrinks.
            epoch.Hdop = s.Satellites > 0 ? 6.0 / Math.Sqrt(s.Satellites) : 99.0;
            epoch.Vdop = epoch.Hdop * 1.5;
            epoch.Pdop = Math.Sqrt(epoch.Hdop * epoch.Hdop + epoch.Vdop * epoch.Vdop);
            epoch.Quality = s.Quality;
            epoch.CorrectionAge = this.hasCorrections ? (DateTime.Now - this.correctionsArrived).TotalSeconds : double.NaN;
            epoch.Satellites = Sky(epoch.Time, latitude, s.Longitude * Math.PI / 180.0, s.Height, epoch.VisibleSatellites, epoch.UsedSatellites);
            return epoch;
        }

        // The constellations: GPS on six planes 55 degrees inclined, four satellites each, at
        // 26560 km with half a sidereal day's period; GLONASS on three planes 64.8 degrees
        // inclined, eight each, at 25510 km with 8/17 of a sidereal day.
        private const double SiderealDay = 86164.0905;
        private const double EarthRotation = 2.0 * Math.PI / SiderealDay;

        /// <summary>The count highest satellites above the horizon at time, seen from latitude,
        /// longitude (radians) and height; the first used of them used.</summary>
        private static Satellite[] Sky(DateTime time, double latitude, double longitude, double height, int count, int used)
        {
            double t = (time.ToUniversalTime() - new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            System.Collections.Generic.List<Satellite> up = new System.Collections.Generic.List<Satellite>();
            AddPlanes(up, SatelliteSystem.Gps, 1, 6, 4, 55.0, 26560e3, SiderealDay / 2.0, t, latitude, longitude, height);
            AddPlanes(up, SatelliteSystem.Glonass, 65, 3, 8, 64.8, 25510e3, SiderealDay * 8.0 / 17.0, t, latitude, longitude, height);
            up.Sort(delegate (Satellite a, Satellite b) { return b.Elevation.CompareTo(a.Elevation); });
            if (up.Count > count)
            {
                up.RemoveRange(count, up.Count - count);
            }
            for (int i = 0; i < up.Count; i++)
            {
                up[i].Used = i < used;
            }
            return up.ToArray();
        }

        private static void AddPlanes(System.Collections.Generic.List<Satellite> up, SatelliteSystem system, int firstNumber, int planes, int perPlane, double inclination,
            double radius, double period, double t, double latitude, double longitude, double height)
        {
            double i = inclination * Math.PI / 180.0;
            double sinLat = Math.Sin(latitude), cosLat = Math.Cos(latitude), sinLon = Math.Sin(longitude), cosLon = Math.Cos(longitude);
            double r = EarthRadius + height;
            double rx = r * cosLat * cosLon, ry = r * cosLat * sinLon, rz = r * sinLat;
            for (int p = 0; p < planes; p++)
            {
                // The plane's node in the earth-fixed frame turns back with the earth.
                double node = 2.0 * Math.PI * p / planes - EarthRotation * t;
                for (int k = 0; k < perPlane; k++)
                {
                    double u = 2.0 * Math.PI * (k / (double)perPlane + p / (double)(planes * perPlane)) + 2.0 * Math.PI * t / period;
                    double x = radius * (Math.Cos(u) * Math.Cos(node) - Math.Sin(u) * Math.Cos(i) * Math.Sin(node));
                    double y = radius * (Math.Cos(u) * Math.Sin(node) + Math.Sin(u) * Math.Cos(i) * Math.Cos(node));
                    double z = radius * Math.Sin(u) * Math.Sin(i);
                    double dx = x - rx, dy = y - ry, dz = z - rz;
                    double east = -sinLon * dx + cosLon * dy;
                    double north = -sinLat * cosLon * dx - sinLat * sinLon * dy + cosLat * dz;
                    double upward = cosLat * cosLon * dx + cosLat * sinLon * dy + sinLat * dz;
                    double elevation = Math.Atan2(upward, Math.Sqrt(east * east + north * north)) * 180.0 / Math.PI;
                    if (elevation <= 0.0)
                    {
                        continue;
                    }
                    Satellite satellite = new Satellite();
                    satellite.System = system;
                    satellite.Number = firstNumber + p * perPlane + k;
                    satellite.Elevation = elevation;
                    satellite.Azimuth = (Math.Atan2(east, north) * 180.0 / Math.PI + 360.0) % 360.0;
                    // The signal grows with the elevation, from 30 dB-Hz at the horizon to 50 overhead.
                    satellite.Signal = (int)Math.Round(30.0 + 20.0 * Math.Sin(elevation * Math.PI / 180.0));
                    up.Add(satellite);
                }
            }
        }

        private double Gaussian()
        {
            double u = 1.0 - this.random.NextDouble();
            double v = this.random.NextDouble();
            return Math.Sqrt(-2.0 * Math.Log(u)) * Math.Cos(2.0 * Math.PI * v);
        }
    }
}
