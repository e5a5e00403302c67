/*
 * Writes a text report for one non-empty folder node to this class's writer, one line per
 * WriteLine call. Every line is built in a single StringBuilder, which is cleared by setting its
 * Length to zero before the next line starts, and the literal text between values comes from
 * Strings.Get. Nodes whose item type is in group one or group two first get a block of extra
 * lines: GPS week times, duration, position in degrees, antenna data and description. Every
 * non-empty node then gets the same three lines: identity and position, satellite and precision
 * figures, and covariance values. FormatDate, FormatTime and EscapeText shape dates, times and
 * free text along the way.
 */
using System;
namespace App
{
	internal sealed partial class GpsReportWriter
	{
		/// <summary>
		/// An empty node produces no output at all. Otherwise the group block, when present, always
		/// comes before the common lines, so the output has them in that order.
		/// </summary>
		private void WriteReport(FolderNode node)
		{
			if (!node.IsEmpty)
			{
				var sb = new System.Text.StringBuilder();
				// Only group one and group two item types get the extra block. Any other type
				// skips it and goes straight to the common lines at the reset below.
				if (ItemStorage.IsGroupOne(node.ItemType) || ItemStorage.IsGroupTwo(node.ItemType))
				{
					var sb2 = sb.Append(Strings.Get(22490));
					this.writer.WriteLine(sb.ToString());
					// GPS week and seconds-of-week are counted from the GPS epoch, 6 Jan 1980, with the
					// fixed 16 seconds added first, so a time in a week's last 16 s rolls into the next
					// week. Example: 20 days after it gives week 20/7 = 2 with 6 days left, so 6*86400
					// + 16 = 518416 seconds.
					var timeSpan = node.StartTime.Subtract(new DateTime(1980, 1, 6)).Add(TimeSpan.FromSeconds(16));
					// Integer division drops the partial week, so 20 days gives week 2.
					// Subtracting 2*7 whole days then leaves only the offset into that week.
					var num = timeSpan.Days / 7;
					var timeSpan2 = new TimeSpan(num * 7, 0, 0, 0);
					timeSpan = timeSpan.Subtract(timeSpan2);
					// The cast truncates toward zero, so fractional seconds are dropped rather
					// than rounded; 518416.7 becomes 518416.
					var num2 = (int)timeSpan.TotalSeconds;
					// The end time goes through the same steps on its own, so start and end can
					// fall in different weeks, and each is reported with its own week number.
					timeSpan = node.EndTime.Subtract(new DateTime(1980, 1, 6)).Add(TimeSpan.FromSeconds(16));
					var num3 = timeSpan.Days / 7;
					timeSpan2 = new TimeSpan(num3 * 7, 0, 0, 0);
					timeSpan = timeSpan.Subtract(timeSpan2);
					var num4 = (int)timeSpan.TotalSeconds;
					sb.Length = 0;
					var sb3 = sb.Append(Strings.Get(22519));
					var sb4 = sb.Append(Strings.Get(22542));
					// The values are written in the order start week, start seconds, end week, end
					// seconds, with fetched text between each.
					var sb5 = sb.Append(num.ToString());
					var sb6 = sb.Append(Strings.Get(22563));
					var sb7 = sb.Append(num2.ToString());
					var sb8 = sb.Append(Strings.Get(22584));
					var sb9 = sb.Append(num3.ToString());
					var sb10 = sb.Append(Strings.Get(22605));
					var sb11 = sb.Append(num4.ToString());
					this.writer.WriteLine(sb.ToString());
					sb.Length = 0;
					var sb12 = sb.Append(Strings.Get(22624));
					// At most one type label is appended. A group-one type that is neither
					// PrimaryType nor SecondaryType gets none, and the line goes straight on to
					// the duration text.
					if (node.ItemType == ItemStorage.PrimaryType)
					{
						var sb13 = sb.Append(Strings.Get(22657));
					}
					else if (node.ItemType == ItemStorage.SecondaryType)
					{
						var sb14 = sb.Append(Strings.Get(22694));
					}
					else if (ItemStorage.IsGroupTwo(node.ItemType))
					{
						var sb15 = sb.Append(Strings.Get(22713));
					}
					var sb16 = sb.Append(Strings.Get(22744));
					// The same Duration value is written twice on this line with the same format,
					// and twice again on the next line.
					var sb17 = sb.Append(node.Duration.ToString(Strings.Get(5506)));
					var sb18 = sb.Append(Strings.Get(22757));
					var sb19 = sb.Append(Strings.Get(22760));
					var sb20 = sb.Append(node.Duration.ToString(Strings.Get(5506)));
					var sb21 = sb.Append(Strings.Get(22757));
					var sb22 = sb.Append(Strings.Get(22773));
					this.writer.WriteLine(sb.ToString());
					sb.Length = 0;
					var sb23 = sb.Append(Strings.Get(21491));
					var sb24 = sb.Append(Strings.Get(22939));
					var sb25 = sb.Append(Strings.Get(22948));
					var sb26 = sb.Append(node.Duration.ToString(Strings.Get(5506)));
					var sb27 = sb.Append(Strings.Get(22955));
					var sb28 = sb.Append(Strings.Get(22964));
					var sb29 = sb.Append(node.Duration.ToString(Strings.Get(5506)));
					this.writer.WriteLine(sb.ToString());
					sb.Length = 0;
					var sb30 = sb.Append(Strings.Get(21298));
					var sb31 = sb.Append(Strings.Get(22971));
					var sb32 = sb.Append(FormatTime(node.Timestamp));
					var sb33 = sb.Append(Strings.Get(22978));
					// Latitude and longitude are multiplied by 180/π here, so the stored values
					// are treated as radians and shown in degrees. The common line further down
					// writes the raw stored values with a different format instead.
					var sb34 = sb.Append((node.Position.Latitude * 180.0 / Math.PI).ToString(Strings.Get(15835)));
					var sb35 = sb.Append(Strings.Get(21953));
					var sb36 = sb.Append((node.Position.Longitude * 180.0 / Math.PI).ToString(Strings.Get(15835)));
					var sb37 = sb.Append(Strings.Get(21960));
					var sb38 = sb.Append(node.Position.Height.ToString(Strings.Get(5542)));
					var sb39 = sb.Append(Strings.Get(22985));
					var sb40 = sb.Append(node.HorizontalPrecision.ToString(Strings.Get(5542)));
					var sb41 = sb.Append(Strings.Get(22992));
					var sb42 = sb.Append(node.VerticalPrecision.ToString(Strings.Get(5542)));
					var sb43 = sb.Append(Strings.Get(22999));
					var sb44 = sb.Append(node.Pdop.ToString(Strings.Get(19348)));
					var sb45 = sb.Append(Strings.Get(23006));
					var sb46 = sb.Append(node.Hdop.ToString(Strings.Get(19348)));
					var sb47 = sb.Append(Strings.Get(23013));
					// This mapping has no Sbas branch, so an Sbas fix, like any mode not listed,
					// takes the final else text. The later satellite line maps modes to different
					// strings and does handle Sbas.
					if (node.Mode == FixMode.Autonomous)
					{
						var sb48 = sb.Append(Strings.Get(54));
					}
					else if (node.Mode == FixMode.Differential)
					{
						var sb49 = sb.Append(Strings.Get(2233));
					}
					else if (node.Mode == FixMode.RtkFloat)
					{
						var sb50 = sb.Append(Strings.Get(2230));
					}
					else if (node.Mode == FixMode.RtkFixed)
					{
						var sb51 = sb.Append(Strings.Get(16650));
					}
					else
					{
						var sb52 = sb.Append(Strings.Get(1439));
					}
					var sb53 = sb.Append(Strings.Get(23020));
					this.writer.WriteLine(sb.ToString());
					sb.Length = 0;
					var sb54 = sb.Append(Strings.Get(21511));
					var sb55 = sb.Append(Strings.Get(23029));
					var sb56 = sb.Append(node.Name);
					var sb57 = sb.Append(Strings.Get(23036));
					// The label texts are always written. The antenna height, offset and slant
					// values appear only when the Antenna bit is set in Channels, leaving the
					// field empty otherwise.
					if ((node.Channels & ChannelFlags.Antenna) == ChannelFlags.Antenna)
					{
						var sb58 = sb.Append(node.Antenna.Height.ToString(Strings.Get(5542)));
					}
					var sb59 = sb.Append(Strings.Get(23043));
					if ((node.Channels & ChannelFlags.Antenna) == ChannelFlags.Antenna)
					{
						var sb60 = sb.Append(node.Antenna.Offset.ToString(Strings.Get(5542)));
					}
					// The slant label depends only on Slant.Enabled. An enabled slant without the
					// Antenna bit therefore yields the label with no value after it.
					if (node.Antenna.Slant.Enabled)
					{
						var sb61 = sb.Append(Strings.Get(21848));
						if ((node.Channels & ChannelFlags.Antenna) == ChannelFlags.Antenna)
						{
							var sb62 = sb.Append(node.Antenna.Slant.Value.ToString(Strings.Get(5542)));
						}
					}
					var sb63 = sb.Append(Strings.Get(23050));
					// Description goes through EscapeText here and on the common line, while Name
					// and Code are appended as they are.
					var sb64 = sb.Append(EscapeText(node.Description));
					this.writer.WriteLine(sb.ToString());
					sb.Length = 0;
					var sb65 = sb.Append(Strings.Get(23057));
					this.writer.WriteLine(sb.ToString());
				}
				// Clears the text left over from the group block's last line. For other item types
				// the builder is still empty, so this has no effect.
				sb.Length = 0;
				var sb66 = sb.Append(Strings.Get(20822));
				var sb67 = sb.Append(Strings.Get(21778));
				var sb68 = sb.Append(FormatDate(node.Timestamp));
				var sb69 = sb.Append(Strings.Get(21785));
				var sb70 = sb.Append(FormatTime(node.Timestamp));
				var sb71 = sb.Append(Strings.Get(23082));
				var sb72 = sb.Append(node.Code);
				var sb73 = sb.Append(Strings.Get(22196));
				var sb74 = sb.Append(node.Name);
				var sb75 = sb.Append(Strings.Get(21841));
				var sb76 = sb.Append(EscapeText(node.Description));
				var sb77 = sb.Append(Strings.Get(21946));
				var sb78 = sb.Append(node.Position.Latitude.ToString(Strings.Get(15823)));
				var sb79 = sb.Append(Strings.Get(21953));
				var sb80 = sb.Append(node.Position.Longitude.ToString(Strings.Get(15823)));
				var sb81 = sb.Append(Strings.Get(21960));
				var sb82 = sb.Append(node.Position.Height.ToString(Strings.Get(5542)));
				var sb83 = sb.Append(Strings.Get(23089));
				var sb84 = sb.Append(node.Duration.ToString(Strings.Get(5542)));
				var sb85 = sb.Append(Strings.Get(23096));
				var sb86 = sb.Append(node.Rms.ToString(Strings.Get(5542)));
				// Start and end times are written only when both have nonzero ticks. If either
				// equals the default DateTime, the whole pair is left out rather than written
				// half.
				if (node.StartTime.Ticks > 0L && node.EndTime.Ticks > 0L)
				{
					var sb87 = sb.Append(Strings.Get(23103));
					var sb88 = sb.Append(FormatTime(node.StartTime));
					var sb89 = sb.Append(Strings.Get(23110));
					var sb90 = sb.Append(FormatTime(node.EndTime));
				}
				var sb91 = sb.Append(Strings.Get(21806));
				var sb92 = sb.Append(EscapeText(node.Comment));
				this.writer.WriteLine(sb.ToString());
				sb.Length = 0;
				// Satellite counts and epochs use the default ToString, the dilution values share
				// one fetched format, and the precisions use another.
				var sb93 = sb.Append(Strings.Get(20829));
				var sb94 = sb.Append(Strings.Get(21988));
				var sb95 = sb.Append(node.Satellites.ToString());
				var sb96 = sb.Append(Strings.Get(21939));
				var sb97 = sb.Append(node.UsedSatellites.ToString());
				var sb98 = sb.Append(Strings.Get(23117));
				var sb99 = sb.Append(node.GpsSatellites.ToString());
				var sb100 = sb.Append(Strings.Get(23124));
				var sb101 = sb.Append(node.GlonassSatellites.ToString());
				var sb102 = sb.Append(Strings.Get(23131));
				var sb103 = sb.Append(node.Epochs.ToString());
				var sb104 = sb.Append(Strings.Get(23138));
				var sb105 = sb.Append(node.Pdop.ToString(Strings.Get(5506)));
				var sb106 = sb.Append(Strings.Get(23145));
				var sb107 = sb.Append(node.Hdop.ToString(Strings.Get(5506)));
				var sb108 = sb.Append(Strings.Get(23152));
				var sb109 = sb.Append(node.Vdop.ToString(Strings.Get(5506)));
				var sb110 = sb.Append(Strings.Get(23159));
				var sb111 = sb.Append(node.Tdop.ToString(Strings.Get(5506)));
				var sb112 = sb.Append(Strings.Get(23166));
				var sb113 = sb.Append(node.HorizontalPrecision.ToString(Strings.Get(5542)));
				var sb114 = sb.Append(Strings.Get(23173));
				var sb115 = sb.Append(node.VerticalPrecision.ToString(Strings.Get(5542)));
				var sb116 = sb.Append(Strings.Get(23180));
				if (node.Mode == FixMode.Autonomous)
				{
					var sb117 = sb.Append(Strings.Get(21613));
				}
				else if (node.Mode == FixMode.Sbas)
				{
					var sb118 = sb.Append(Strings.Get(21604));
				}
				else if (node.Mode == FixMode.Differential)
				{
					var sb119 = sb.Append(Strings.Get(21585));
				}
				else if (node.Mode == FixMode.RtkFloat)
				{
					var sb120 = sb.Append(Strings.Get(21566));
				}
				else if (node.Mode == FixMode.RtkFixed)
				{
					var sb121 = sb.Append(Strings.Get(21622));
				}
				else
				{
					var sb122 = sb.Append(Strings.Get(19805));
				}
				// Only group-two nodes carry the flag field. The flag picks one of two fetched
				// texts, and the false case uses the same text as the first block's unmatched
				// mode.
				if (ItemStorage.IsGroupTwo(node.ItemType))
				{
					var sb123 = sb.Append(Strings.Get(23187));
					if (node.IsFlagged)
					{
						var sb124 = sb.Append(Strings.Get(57));
					}
					else
					{
						var sb125 = sb.Append(Strings.Get(1439));
					}
				}
				this.writer.WriteLine(sb.ToString());
				sb.Length = 0;
				// The six covariance values XX, XY, XZ, YY, YZ and ZZ all share one format and
				// make up the node's final line, with no text appended after the last value.
				var sb126 = sb.Append(Strings.Get(20836));
				var sb127 = sb.Append(Strings.Get(23194));
				var sb128 = sb.Append(node.CovarianceXX.ToString(Strings.Get(15835)));
				var sb129 = sb.Append(Strings.Get(23201));
				var sb130 = sb.Append(node.CovarianceXY.ToString(Strings.Get(15835)));
				var sb131 = sb.Append(Strings.Get(23208));
				var sb132 = sb.Append(node.CovarianceXZ.ToString(Strings.Get(15835)));
				var sb133 = sb.Append(Strings.Get(23215));
				var sb134 = sb.Append(node.CovarianceYY.ToString(Strings.Get(15835)));
				var sb135 = sb.Append(Strings.Get(23222));
				var sb136 = sb.Append(node.CovarianceYZ.ToString(Strings.Get(15835)));
				var sb137 = sb.Append(Strings.Get(23229));
				var sb138 = sb.Append(node.CovarianceZZ.ToString(Strings.Get(15835)));
				this.writer.WriteLine(sb.ToString());
			}
		}
	}
}
