/*
 * Stores a new point from the screen's current state and records it in the project. A name comes
 * either from the search text, substituted into the name template and made unique, or from the
 * host's next point name. When the entry dialog is enabled, nothing is stored unless the user
 * confirms with OK. Once confirmed, an entry, a measurement record and a message are each saved to
 * host.Store and inserted at the front of the project's lists. Along the way the name template or
 * last name, the layoutMode flags, the map view and the point log are updated.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace App
{
    internal sealed partial class MainScreen2 : ScreenBase
    {
        /// <summary>
        /// Returns false only when the dialog is shown and not confirmed. By then currentItem has
        /// been created and prepared, and the name template may already have been reset.
        /// </summary>
        private bool TrySave()
        {
            // currentItem is created lazily and kept for later calls, so Prepare and Update always
            // act on the same Snapshot.
            if (currentItem == null)
            {
                currentItem = new Snapshot(host);
            }

            EntryEventArgs existing;
            string name, description;
            if (searchText.Length > 0)
            {
                // The template must contain the Strings.Get(1470) token for the Replace below to
                // insert searchText. An empty template, or one without the token, is reset to the
                // token followed by historyItems[30].
                if (NavigationForm.Options.NameTemplate.Length == 0 || NavigationForm.Options.NameTemplate.IndexOf(Strings.Get(1470)) < 0)
                {
                    NavigationForm.Options.NameTemplate = Strings.Get(1470) + historyItems[30];
                }
                name = NavigationForm.Options.NameTemplate.Replace(Strings.Get(1470), searchText);
                // A name that clashes with an existing point is passed to host.GetUniqueName, so
                // the proposed name is not a duplicate.
                if (host.Project.TryFindPoint(name, true, true, out existing))
                {
                    name = host.GetUniqueName(name);
                }
                description = historyItems[31] + searchText;
            }
            else
            {
                // Without search text the host supplies the next point name, and the description
                // is left empty.
                name = host.GetNextPointName();
                description = "";
            }

            currentItem.Prepare(name, description, currentPosition);
            // The || short-circuits, so when ShowEntryDialog is false the dialog is skipped and
            // the point is stored directly.
            if (!host.Chat.ShowEntryDialog || NavigationForm.ShowDialog(currentItem) == DialogResult.OK)
            {
                EntryEventArgs entry = new EntryEventArgs();
                currentItem.Fill(ref entry);
                // With the dialog shown the user may have edited the name, so the uniqueness check
                // is repeated for the name confirmed.
                if (host.Project.TryFindPoint(entry.Name, true, true, out existing))
                {
                    entry.Name = host.GetUniqueName(entry.Name);
                }
                // The position is set only while isBusy is true; otherwise HasPosition stays
                // false.
                entry.HasPosition = isBusy;
                if (isBusy)
                {
                    entry.Position = currentPosition;
                }
                entry.IsReference = false;
                entry.Filter = FilterKind.Point;
                entry.Initialize(host.Store);
                // Inserting at index 0 keeps the newest point first, as with Measurements and
                // Messages below.
                host.Project.Points.Insert(0, entry);
                currentItem.Update(entry);

                // The record combines channel settings, the instrument station's state and the
                // confirmed entry's name, code, description and position.
                PageRecord record = new PageRecord();
                record.JobId = host.Dataset.Id;
                record.StationName = host.Channel.StationName;
                record.AirTemperature = context.Instrument.Station.Temperature;
                record.X = offsetX;
                record.Y = offsetY;
                record.Elevation = format;
                record.InstrumentHeight = host.Channel.InstrumentHeight;
                record.Operator = host.Channel.Operator;
                record.Weather = host.Channel.Weather;
                record.Choices = host.Channel.Choices;
                record.Name = entry.Name;
                record.Code = entry.Code;
                record.Description = entry.Description;
                record.Coordinates = entry.Position;
                record.SourceChannel = entry.Channel;
                record.Timestamp = CreateTimestamp();
                record.InstrumentId = context.Instrument.Station.InstrumentId;
                record.State = StateKind.Measured;
                record.Face = (short)context.Instrument.Face;
                record.ReflectorType = (short)SymbolFormatter.GetReflectorType(context.Instrument);
                record.ReflectorConstant = SymbolFormatter.GetReflectorConstant(context.Instrument);
                record.StationSetup = SymbolFormatter.StationSetup(context);
                // The ppm correction is derived from the station temperature together with the
                // chat's pressure and humidity.
                record.CorrectionPpm = GeodeticMath.ComputeCorrectionPpm(true, context.Instrument.Station.Temperature, host.Chat.Pressure, host.Chat.Humidity);
                if (layoutMode != null)
                {
                    record.TargetChannel = layoutMode.Channel;
                }
                record.Save(host.Store);
                host.Project.Measurements.Insert(0, record);

                if (NavigationForm.Instance.MapView.IsActive)
                {
                    NavigationForm.Instance.MapView.AddPoint(record.X, record.Y, record.Elevation.Value);
                }

                int index;
                // Learns the naming pattern for the next save by putting the token back where
                // searchText occurs. For example, the name "A-12" with search text "12" becomes
                // "A-" followed by the token. Without search text, the name is stored as LastName
                // instead.
                if (searchText.Length > 0)
                {
                    index = entry.Name.IndexOf(searchText);
                    if (index >= 0)
                    {
                        NavigationForm.Options.NameTemplate = entry.Name.Replace(searchText, Strings.Get(1470));
                    }
                }
                else
                {
                    host.Items2.Defaults.LastName = entry.Name;
                }

                if (layoutMode != null)
                {
                    // Used is added with OR so existing flags survive, and the entry is saved
                    // again to persist it.
                    layoutMode.Flags = layoutMode.Flags | EntryFlags.Used;
                    layoutMode.Save(host.Store);
                }

                if (context.Instrument.Station.LogMode != LogMode.Off)
                {
                    context.LogPoint(context.Instrument.Station.LogTarget, record.Name, record.X, record.Y, record.Elevation.Value, record.Code);
                }

                // A PointStored message is also stored; Symbol is set only when search text was
                // used.
                MarketSnapshot snapshot = new MarketSnapshot();
                snapshot.Kind = MessageCode.PointStored;
                if (searchText.Length > 0)
                {
                    snapshot.Symbol = entry.Name;
                }
                snapshot.Venue = searchText;
                snapshot.Bid = entry.Position;
                snapshot.Ask = location;
                snapshot.Save(host.Store, 0u);
                host.Project.Messages.Insert(0, snapshot);
                return true;
            }
            return false;
        }
    }
}
