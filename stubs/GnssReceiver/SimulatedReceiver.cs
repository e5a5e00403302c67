// Stand-in for the GNSS receiver the program measures with (a device, not shipped): while it is
// connected it computes one epoch per interval from its settings, the antenna's position scattered
// by the spread (normally distributed, one sigma in metres), with the satellite and precision
// figures that go with that spread. Epoch times step by the interval from the moment of connecting.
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
            return epoch;
        }

        private double Gaussian()
        {
            double u = 1.0 - this.random.NextDouble();
            double v = this.random.NextDouble();
            return Math.Sqrt(-2.0 * Math.Log(u)) * Math.Cos(2.0 * Math.PI * v);
        }
    }
}
