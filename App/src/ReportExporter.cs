/*
 * Restores a ReportExporter's state from a packet read field by field off an IPathStream, then
 * applies it. ReadPacketCore first reads a fixed block: mode, header, envelope segment, channel
 * rows, pattern settings and ten values. It then reads further blocks only when the version number
 * c reaches each threshold from 2 to 8. Afterwards it applies the part chosen by Mode, records
 * lastGain, marks the pattern loaded, and opens or replaces Player when Path changed. ReadPacket
 * is the public entry and passes 107, so every versioned block is read.
 */
using System;

namespace App
{
    public sealed partial class ReportExporter
    {
        /// <summary>
        /// The stream carries no field tags, so reads must happen in exactly this order. c is the
        /// format version, and each nested gate means a version holds all fields of lower versions.
        /// Fields that a lower version lacks keep their current values, except Path, which becomes
        /// empty below 2.
        /// </summary>
        private void ReadPacketCore(IPathStream b, ushort c)
        {
            Mode = (CommandKind)b.ReadInt16();
            Header = (SurveyMethod)b.ReadInt16();
            Envelope.Segment.IsVisible = b.ReadBoolean();
            Envelope.Segment.IsLocked = b.ReadBoolean();
            Envelope.Segment.Name = b.ReadString();
            Envelope.Segment.Description = b.ReadString();
            Envelope.Segment.Bounds = b.ReadBounds();
            Envelope.Segment.Style = b.ReadStyle();
            Envelope.Segment.IsClosed = b.ReadBoolean();
            // Offsets are not stored in the packet and are reset to zero on every read.
            Envelope.Segment.StartOffset = 0;
            Envelope.Segment.EndOffset = 0;
            // The sign of the stored count encodes direction. For example, -3 sets IsReversed to
            // true and, after the Abs step below, RowCount to 3.
            Channel.RowCount = b.ReadInt16();
            Channel.IsReversed = Channel.RowCount < 0;
            // Enabled defaults to true here; only version 8 and later carry a value that overrides
            // it.
            Channel.IsEnabled = true;
            Channel.RowCount = System.Math.Abs(Channel.RowCount);
            // Reads BaseIndex rows whatever RowCount holds; rows from BaseIndex up to EndIndex
            // follow only in version 6 and later.
            for (int d = 0; d < BaseIndex; d++)
            {
                Channel.Rows[d].IsVisible = b.ReadBoolean();
                Channel.Rows[d].IsLocked = b.ReadBoolean();
                Channel.Rows[d].Name = b.ReadString();
                Channel.Rows[d].Description = b.ReadString();
                Channel.Rows[d].Bounds = b.ReadBounds();
                Channel.Rows[d].Style = b.ReadStyle();
            }
            Pattern.Name = b.ReadString();
            Pattern.Comment = b.ReadString();
            Pattern.Options.Name = b.ReadString();
            Pattern.Options.Scale = b.ReadDouble();
            Pattern.Options.OffsetX = b.ReadDouble();
            Pattern.Options.OffsetY = b.ReadDouble();
            Pattern.Options.Rotation = b.ReadDouble();
            Pattern.Options.MinValue = b.ReadDouble();
            Pattern.Options.MaxValue = b.ReadDouble();
            Pattern.Options.Step = b.ReadDouble();
            Pattern.Limits.Name = b.ReadString();
            Pattern.Limits.Lower = b.ReadDouble();
            Pattern.Limits.Upper = b.ReadDouble();
            // Exactly ten values are always present; Values[1] is later passed to TryGetGain in
            // Backward mode.
            for (int e = 0; e < 10; e++)
            {
                Pattern.Values[e] = b.ReadDouble();
            }
            if (c >= 2)
            {
                Path = b.ReadString();
                if (c >= 3)
                {
                    FirstVoice.RowCount = 2;
                    // The stored count is read and discarded to keep the stream position aligned;
                    // the voice is fixed at two rows.
                    b.ReadInt16();
                    for (int f = 0; f < 2; f++)
                    {
                        FirstVoice.Rows[f].IsVisible = b.ReadBoolean();
                        FirstVoice.Rows[f].IsLocked = b.ReadBoolean();
                        FirstVoice.Rows[f].Name = b.ReadString();
                        FirstVoice.Rows[f].Description = b.ReadString();
                        FirstVoice.Rows[f].Bounds = b.ReadBounds();
                        FirstVoice.Rows[f].Style = b.ReadStyle();
                    }
                    SecondVoice.RowCount = 2;
                    b.ReadInt16();
                    for (int g = 0; g < 2; g++)
                    {
                        SecondVoice.Rows[g].IsVisible = b.ReadBoolean();
                        SecondVoice.Rows[g].IsLocked = b.ReadBoolean();
                        SecondVoice.Rows[g].Name = b.ReadString();
                        SecondVoice.Rows[g].Description = b.ReadString();
                        SecondVoice.Rows[g].Bounds = b.ReadBounds();
                        SecondVoice.Rows[g].Style = b.ReadStyle();
                    }
                    if (c >= 4)
                    {
                        // Version 4 adds state, spacing, tolerance and threshold to the same
                        // options read earlier.
                        Pattern.Options.State = (OnOffSetting)b.ReadInt16();
                        Pattern.Options.Spacing = b.ReadDouble();
                        Pattern.Options.Tolerance = b.ReadDouble();
                        Pattern.Options.Threshold = b.ReadDouble();
                        if (c >= 5)
                        {
                            Volume = b.ReadDouble();
                            if (c >= 6)
                            {
                                // Continues the channel rows from where the first loop stopped.
                                for (int h = BaseIndex; h < EndIndex; h++)
                                {
                                    Channel.Rows[h].IsVisible = b.ReadBoolean();
                                    Channel.Rows[h].IsLocked = b.ReadBoolean();
                                    Channel.Rows[h].Name = b.ReadString();
                                    Channel.Rows[h].Description = b.ReadString();
                                    Channel.Rows[h].Bounds = b.ReadBounds();
                                    Channel.Rows[h].Style = b.ReadStyle();
                                }
                                if (c >= 7)
                                {
                                    // Version 7 adds Tempo, and version 8 nests inside it, so a
                                    // version-8 packet reads both.
                                    Tempo = b.ReadBounds();
                                    if (c >= 8)
                                    {
                                        Channel.IsEnabled = b.ReadBoolean();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With an empty path, an existing Player for another path is disposed below and no
                // new one is opened.
                Path = "";
            }
            // One branch applies the loaded data and sets lastGain; a Mode outside these six
            // leaves lastGain unchanged.
            if (Mode == CommandKind.Backward)
            {
                double gain;
                // The && skips TryGetGain when the pattern has no name. Gain is used only when
                // TryGetGain returns true; otherwise Apply gets false and 0.
                if (Pattern.Name.Length > 0 && Pattern.TryGetGain(Pattern.Values[1], Envelope.Segment.Bounds.Width, Envelope.Segment.Bounds.Height, out gain))
                {
                    Envelope.Apply(Envelope.Segment, true, gain);
                }
                else
                {
                    Envelope.Apply(Envelope.Segment, false, 0);
                }
                lastGain = 0;
            }
            else if (Mode == CommandKind.Reverse)
            {
                // Reverse and Repeat differ only in whether Pattern is passed to Apply; both take
                // lastGain from the channel afterwards.
                Channel.Apply(Channel.Rows, Pattern);
                lastGain = Channel.Gain;
            }
            else if (Mode == CommandKind.Repeat)
            {
                Channel.Apply(Channel.Rows, null);
                lastGain = Channel.Gain;
            }
            else if (Mode == CommandKind.Forward)
            {
                Pattern.Apply();
                lastGain = 0;
            }
            else if (Mode == CommandKind.Primary)
            {
                // Primary and Secondary differ only in direction: the first voice is applied
                // reversed and the second not, and both are disabled.
                FirstVoice.IsReversed = true;
                FirstVoice.IsEnabled = false;
                FirstVoice.Apply(FirstVoice.Rows, null);
                lastGain = FirstVoice.Gain;
            }
            else if (Mode == CommandKind.Secondary)
            {
                SecondVoice.IsReversed = false;
                SecondVoice.IsEnabled = false;
                SecondVoice.Apply(SecondVoice.Rows, null);
                lastGain = SecondVoice.Gain;
            }
            Pattern.IsLoaded = true;
            // Player is rebuilt only when the path changed, so a packet with the same path keeps
            // the current player without reloading it.
            if (Player == null || Player.Path != Path)
            {
                if (Player != null)
                {
                    Player.Dispose();
                    Player = null;
                }
                if (Path.Length > 0)
                {
                    Player = new FileSource(NavigationForm.DataFolder, Path);
                    // Sequence is set only in Forward mode, and only when the file opened.
                    if (Player.IsOpen && Mode == CommandKind.Forward)
                    {
                        Player.Sequence = Pattern.BuildSequence();
                    }
                    // A failed Load is logged only when loopEnabled is set; the Player is kept
                    // either way.
                    if (!Player.Load() && loopEnabled)
                    {
                        Logger.Write(labels[64] + DisplayMetrics.ErrorSeparator + Path);
                    }
                }
            }
        }

        public void ReadPacket(IPathStream b)
        {
            // 107 exceeds every version gate, the highest being 8, so the stream must hold all
            // optional blocks.
            ReadPacketCore(b, 107);
        }
    }
}
