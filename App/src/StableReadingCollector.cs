/*
 * Samples a reading repeatedly until it settles, then passes the collected values to an importer.
 * Start hands CollectReadings and OnCancel to Channel.Run. On each pass, CollectReadings puts the
 * context into mode 1 through EnsureMode, takes a latitude, and stores every value read before
 * IsStable finds a close match. OnCancel sets the cancelled flag, which is checked at many points;
 * a cancel stops the loop and skips the import. The stored values are cleared into the importer's
 * channel and committed only when the loop ends with neither a failure nor a cancel.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace App
{
    internal sealed class StableReadingCollector
    {
        public StableReadingCollector(AppContext2 context, DataImporter importer)
        {
            this.importer = importer;
            this.context = context;
            this.samples = new List<SampleEntry>();
            this.cancelled = false;
            // The class reads labels at indexes 0 through 9, so this array must hold at least ten
            // entries.
            this.labels = ResourceStrings.GetStrings(169);
        }

        public void Start()
        {
            // The first three labels go to Channel.Run together with the work handler and the
            // cancel handler.
            Channel.Run(this.labels[0], this.labels[1], this.labels[2], new ChannelHandler(this.CollectReadings), new ChannelHandler(this.OnCancel), null);
        }

        private void OnCancel(Channel channel, object state)
        {
            this.cancelled = true;
        }

        internal void CollectReadings(Channel channel, object state)
        {
            try
            {
                double latitude = 0.0;
                double longitude = 0.0;
                double firstLatitude = 0.0;
                Measurement accuracyType = default(Measurement);
                bool isFirst = true;
                bool isStable = false;
                bool failed = false;
                int attempts = 0;
                while (!isStable && !this.cancelled && !failed)
                {
                    if (this.cancelled)
                    {
                        break;
                    }
                    this.ShowStatus(channel, this.labels[3]);
                    // If the mode cannot be set, or TryRead fails, the whole collection is marked
                    // failed and ends, rather than only this pass.
                    if (this.EnsureMode(1))
                    {
                        this.ShowStatus(channel, this.labels[4]);
                        if (this.context.TryRead(false))
                        {
                            Thread.Sleep(200);
                            attempts++;
                            this.ShowStatus(channel, this.labels[5] + Strings.Get(28286) + attempts + DisplayMetrics.TextSeparator + this.labels[6]);
                            // A failed read stores nothing; the loop asks again.
                            if (!this.cancelled && this.context.TryGetReading(false, out latitude, out longitude, out accuracyType))
                            {
                                // The first successful reading becomes the reference, and only
                                // later readings are tested. At least two successful readings are
                                // therefore needed before the loop can end as stable.
                                if (isFirst)
                                {
                                    firstLatitude = latitude;
                                    isFirst = false;
                                }
                                else
                                {
                                    isStable = this.IsStable(firstLatitude, latitude);
                                }
                            }
                            else
                                continue;
                            // The reading that proves stable is not stored, but every earlier one
                            // is, including the first. For readings A, B and C where C matches A,
                            // samples ends up holding A and B.
                            if (!this.cancelled && !isStable)
                            {
                                PageRecord record = this.CreateRecord(latitude);
                                if (record != null)
                                {
                                    this.samples.Add(new SampleEntry(record, false));
                                }
                            }
                        }
                        else
                        {
                            failed = true;
                        }
                    }
                    else
                    {
                        failed = true;
                    }
                }
                if (failed)
                {
                    Logger.Log(this.labels[9]);
                }
                else if (!this.cancelled && this.samples.Count > 0)
                {
                    // The channel is emptied first, so after Commit it holds exactly the stored
                    // samples.
                    this.importer.Channel.Clear();
                    using (List<SampleEntry>.Enumerator enumerator = this.samples.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            SampleEntry entry = enumerator.Current;
                            this.importer.Channel.Add(entry.Data.Value, new Measurement(0.0, false));
                        }
                    }
                    this.importer.Channel.Commit(this.importer.Target);
                    Logger.Log(this.labels[7] + DisplayMetrics.ErrorSeparator + this.labels[8] + this.samples.Count);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with labels[1] and its message, and is not rethrown.
                Logger.Error(this.labels[1] + DisplayMetrics.ErrorSeparator + ex.Message);
            }
        }

        private void ShowStatus(Channel channel, string text)
        {
            channel.SetStatus(text);
        }

        private bool IsStable(double first, double current)
        {
            // The absolute difference is passed through Geometry.Scale with ExponentKind.Square,
            // and the result is tested against the range 0.001 to 0.01.
            double difference = Geometry.Scale(Math.Abs(first - current), ExponentKind.Square);
            bool flag = Geometry.InRange(difference, 0.001, 0.01);
            if (!flag && this.samples.Count > 1)
            {
                // The loop starts at 1 because samples[0] holds the first reading, which has
                // already been compared through first.
                for (int i = 1; i < this.samples.Count; i++)
                {
                    difference = Geometry.Scale(Math.Abs(current - this.samples[i].Data.Value), ExponentKind.Square);
                    flag = Geometry.InRange(difference, 0.001, 0.01);
                    if (flag)
                    {
                        break;
                    }
                }
            }
            return flag;
        }

        private bool EnsureMode(int mode)
        {
            if (this.cancelled || this.context == null)
            {
                return false;
            }
            bool flag = false;
            // When the context is already in the requested mode, the method returns true without
            // trying to switch.
            bool needsSwitch = this.context.GetMode() != mode;
            if (needsSwitch)
            {
                int i = 0;
                // It makes at most four switch attempts. A failed TrySwitchMode uses up an attempt
                // without any wait.
                while (!flag && i < 4)
                {
                    if (this.cancelled)
                    {
                        flag = false;
                        break;
                    }
                    if (this.context.TrySwitchMode())
                    {
                        Thread.Sleep(200);
                        double latitude;
                        double longitude;
                        Measurement accuracy;
                        // The reading taken here is discarded, and the mode is checked again only
                        // after it.
                        this.context.TryGetReading(false, out latitude, out longitude, out accuracy);
                        flag = (this.context.GetMode() == mode);
                    }
                    i++;
                }
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Always returns a new record with only Value set, so the caller's null check never skips
        /// a sample.
        /// </summary>
        private PageRecord CreateRecord(double value)
        {
            return new PageRecord
            {
                Value = value
            };
        }

        private DataImporter importer;

        private AppContext2 context;

        private List<StableReadingCollector.SampleEntry> samples;

        private bool cancelled;

        private string[] labels;

        /// <summary>
        /// Pairs a record with Failed and Marked flags. In this class every entry is created with
        /// both flags false, and only Data is read.
        /// </summary>
        private sealed class SampleEntry
        {
            public SampleEntry(PageRecord data, bool failed)
            {
                this.Marked = false;
                this.Failed = failed;
                this.Data = data;
            }

            public bool Failed;

            public bool Marked;

            public PageRecord Data;
        }
    }
}
