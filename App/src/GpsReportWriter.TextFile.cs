using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace App
{
    /// <summary>
    /// The export of the drawing as a comma-separated text file (Save) and the import of its
    /// arcs (Import): the record lines after the settings are the layers (RT6), the
    /// observations, the traverses with their observations, the arcs through three points
    /// (RT7), the GNSS points, and a closing line (RT8). Import reads the arc lines back.
    /// </summary>
    internal sealed partial class GpsReportWriter
    {
        private const string LayerTag = "RT6";
        private const string ArcTag = "RT7";
        private const string TrailerTag = "RT8";

        private readonly DataImporter host;
        private StreamWriter writer;

        public GpsReportWriter(DataImporter host)
        {
            this.host = host;
        }

        /// <summary>
        /// Reads the file at path and adds each arc line's arc to the drawing (written to the
        /// open drawing and put in the project's entries); other lines are passed over. An error
        /// reading the file is thrown to the caller.
        /// </summary>
        public void Import(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] args = line.Split(',');
                    if (args[0] == ArcTag)
                    {
                        ParseArguments(args);
                    }
                }
            }
        }

        private void WriteLayers()
        {
            foreach (object item in host.Project.Layers)
            {
                EntryEventArgs layer = item as EntryEventArgs;
                if (layer != null)
                {
                    writer.WriteLine(LayerTag + ",LN=" + EscapeText(layer.Key) + ",LV=" + (layer.IsVisible ? "1" : "0"));
                }
            }
        }

        private void WritePoints()
        {
            foreach (object item in host.Project.Measurements)
            {
                WriteRecord((PageRecord)item);
            }
        }

        /// <summary>The traverses, then the arcs through three points (imported, or read back
        /// with the drawing's constructions): each with the name of its kind (VU) and the names
        /// of its three points (U1..U3), as Import reads them.</summary>
        private void WriteLines()
        {
            foreach (object item in host.Project.Items)
            {
                WriteGroup((PassRecord)item);
            }
            foreach (object item in host.Project.Entries.Cast<object>().Concat(host.Aggregator.Entries.Cast<object>()))
            {
                PointEntry arc = item as PointEntry;
                if (arc != null && arc.ThirdId != 0u)
                {
                    string kind = arc.Index >= 0 && arc.Index < host.Replay.Names.Count ? host.Replay.Names[arc.Index] : "";
                    writer.WriteLine(ArcTag + ",VU" + kind + ",U1" + GetEntryName(arc.FirstId) + ",U2" + GetEntryName(arc.SecondId) + ",U3" + GetEntryName(arc.ThirdId));
                }
            }
        }

        private void WriteAreas()
        {
            foreach (FolderNode node in host.Project.Records.OfType<FolderNode>())
            {
                WriteReport(node);
            }
        }

        private void WriteTrailer()
        {
            writer.WriteLine(TrailerTag);
        }

        /// <summary>The name of the entry with the id ("" when there is none).</summary>
        private string GetEntryName(uint id)
        {
            foreach (object item in host.Project.Entries)
            {
                EntryEventArgs entry = item as EntryEventArgs;
                if (entry != null && entry.Id == id)
                {
                    return entry.Key;
                }
            }
            return "";
        }

        private static string FormatDate(DateTime time)
        {
            return time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static string FormatTime(DateTime time)
        {
            return time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string FormatNumber(double value)
        {
            return value.ToString("0.000", CultureInfo.InvariantCulture);
        }

        private static string FormatText(string text)
        {
            return EscapeText(text);
        }

        /// <summary>Free text as one field of a line: its commas and line breaks would end the
        /// field or the line, so they become semicolons and spaces.</summary>
        private static string EscapeText(string text)
        {
            if (text == null)
            {
                return "";
            }
            return text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Replace(',', ';');
        }
    }
}
