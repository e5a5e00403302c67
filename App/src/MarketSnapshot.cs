/*
 * Holds one market record in public fields and moves it to and from an IPathStream record. Load
 * and Save share one fixed field order: channel, kind as a 16-bit value, timestamp ticks, symbol,
 * venue, the bid and ask points, then eight doubles. Load takes the record id and sequence from
 * its caller rather than from the stream. Save creates a new record or reopens an existing one
 * depending on whether RecordId is set. The constructor relies on Reset to give every field its
 * starting value.
 */
namespace App
{
    using System;

    public sealed class MarketSnapshot
    {
        public long RecordId;
        public int Channel;
        public uint Sequence;
        public MessageCode Kind;
        public DateTime Timestamp;
        public string Symbol;
        public string Venue;
        public Point2D Bid;
        public Point2D Ask;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public double Volume;
        public double OpenInterest;
        public double Turnover;
        public double Vwap;

        public MarketSnapshot()
        {
            Reset();
        }

        public void Reset()
        {
            Channel = 0;
            RecordId = 0L;
            Sequence = 0U;
            Kind = MessageCode.None;
            // Unlike the other fields, the timestamp starts at the current UTC time rather than
            // its default value.
            Timestamp = DateTime.Now.ToUniversalTime();
            Symbol = "";
            Venue = "";
            Bid = default(Point2D);
            Ask = default(Point2D);
            Open = 0.0;
            High = 0.0;
            Low = 0.0;
            Close = 0.0;
            Volume = 0.0;
            OpenInterest = 0.0;
            Turnover = 0.0;
            Vwap = 0.0;
        }

        /// <summary>
        /// Reads fields in exactly the order Save writes them, so a change to either method must be
        /// mirrored in the other.
        /// </summary>
        public void Load(IPathStream stream, long recordId, uint sequence)
        {
            RecordId = recordId;
            Sequence = sequence;
            Channel = stream.ReadInt32();
            Kind = (MessageCode)stream.ReadInt16();
            // A DateTime built from raw ticks has Kind Unspecified, even when the ticks were
            // written from a UTC time.
            Timestamp = new DateTime(stream.ReadInt64());
            Symbol = stream.ReadString();
            Venue = stream.ReadString();
            Bid = stream.ReadPoint();
            Ask = stream.ReadPoint();
            Open = stream.ReadDouble();
            High = stream.ReadDouble();
            Low = stream.ReadDouble();
            Close = stream.ReadDouble();
            Volume = stream.ReadDouble();
            OpenInterest = stream.ReadDouble();
            Turnover = stream.ReadDouble();
            Vwap = stream.ReadDouble();
        }

        public void Save(IPathStream stream, uint sequence)
        {
            bool ready;
            object syncRoot;
            // Holding the stream's SyncRoot across the create or open step, all writes and
            // EndRecord keeps other users of the same stream from interleaving with this record.
            System.Threading.Monitor.Enter(syncRoot = stream.SyncRoot);
            try
            {
                ready = false;
                // A RecordId of zero marks a snapshot that was never saved, so a record is created
                // with the fixed arguments 320 and 1, and Timestamp and Sequence are restamped. An
                // id of zero or below counts as failure.
                if (RecordId == 0L)
                {
                    RecordId = stream.CreateRecord((short)320, (ushort)1, sequence);
                    Timestamp = DateTime.Now.ToUniversalTime();
                    Sequence = sequence;
                    ready = RecordId > 0L;
                }
                else
                {
                    // For an existing record the sequence argument is not used and Timestamp keeps
                    // its current value.
                    ready = stream.OpenRecord(RecordId);
                }
                if (!ready)
                {
                    // On failure nothing is written and no error is raised; the finally block
                    // still releases the lock.
                    return;
                }
                stream.WriteInt32(Channel);
                stream.WriteInt16((short)Kind);
                stream.WriteInt64(Timestamp.Ticks);
                stream.WriteString(Symbol);
                stream.WriteString(Venue);
                stream.WritePoint(Bid);
                stream.WritePoint(Ask);
                stream.WriteDouble(Open);
                stream.WriteDouble(High);
                stream.WriteDouble(Low);
                stream.WriteDouble(Close);
                stream.WriteDouble(Volume);
                stream.WriteDouble(OpenInterest);
                stream.WriteDouble(Turnover);
                stream.WriteDouble(Vwap);
                // Closes the record that was created or opened above, after the last field.
                stream.EndRecord();
            }
            finally
            {
                System.Threading.Monitor.Exit(syncRoot);
            }
        }
    }
}
