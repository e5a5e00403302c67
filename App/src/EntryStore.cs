using System.Collections;
using System.IO;
using System.Xml.Linq;

namespace App
{
    /// <summary>
    /// The program's IEntryStore: the named coordinate records and the grouped pattern entries,
    /// kept in one XML file in the data folder and written again after each change. The lists it
    /// hands out are copies holding the same objects, so a dialog adds and removes rows in its own
    /// list and tells the store; an object edited in place is saved by the Update call.
    /// </summary>
    internal sealed class EntryStore : IEntryStore
    {
        public const string FileName = "Entries.xml";

        private readonly string path;
        private readonly ArrayList records = new ArrayList();
        private readonly SortedList groups = new SortedList();
        private ArrayList handedOut = new ArrayList();

        public EntryStore(string folder)
        {
            this.path = Path.Combine(folder, FileName);
            if (!File.Exists(this.path))
            {
                return;
            }
            XElement root = XDocument.Load(this.path).Root;
            foreach (XElement e in root.Elements("Record"))
            {
                ExportRecord record = new ExportRecord();
                record.Name = (string)e.Attribute("Name");
                record.Northing = (double)e.Attribute("Northing");
                record.Easting = (double)e.Attribute("Easting");
                record.IsValid = (bool)e.Attribute("IsValid");
                this.records.Add(record);
            }
            foreach (XElement e in root.Elements("Entry"))
            {
                PatternData entry = new PatternData();
                entry.Key = (string)e.Attribute("Key");
                entry.Text = (string)e.Attribute("Text");
                entry.IsActive = (bool)e.Attribute("IsActive");
                GroupList((string)e.Attribute("Group")).Add(entry);
            }
        }

        public ArrayList GetCapLList()
        {
            ArrayList list = new ArrayList(this.records);
            list.Sort(new ExportRecordComparer());
            return list;
        }

        public void AddCapL(ExportRecord record)
        {
            this.records.Add(record);
            Save();
        }

        public void CapLUpdate(ExportRecord record)
        {
            Save();
        }

        public bool RemoveCapL(string name)
        {
            foreach (ExportRecord record in this.records)
            {
                if (record.Name == name)
                {
                    this.records.Remove(record);
                    Save();
                    return true;
                }
            }
            return false;
        }

        public ArrayList GetGroups()
        {
            return new ArrayList(this.groups.Keys);
        }

        public ArrayList GetEntries(string group)
        {
            ArrayList list = new ArrayList(GroupList(group));
            list.Sort(new ItemKeyComparer());
            this.handedOut = list;
            return list;
        }

        public void Add(string group, PatternData entry)
        {
            GroupList(group).Add(entry);
            Save();
        }

        public void Update(string group, PatternData entry)
        {
            Save();
        }

        /// <summary>Removes the row picked: of the entries with the key, the one the list handed
        /// out last no longer holds (a dialog takes it out of its list first), else the first.</summary>
        public bool Remove(string group, string key)
        {
            ArrayList list = GroupList(group);
            PatternData picked = null;
            foreach (PatternData entry in list)
            {
                if (entry.Key == key && (picked == null || !this.handedOut.Contains(entry)))
                {
                    picked = entry;
                }
            }
            if (picked == null)
            {
                return false;
            }
            list.Remove(picked);
            Save();
            return true;
        }

        private ArrayList GroupList(string group)
        {
            ArrayList list = (ArrayList)this.groups[group];
            if (list == null)
            {
                list = new ArrayList();
                this.groups[group] = list;
            }
            return list;
        }

        private void Save()
        {
            XElement root = new XElement("Entries");
            foreach (ExportRecord record in this.records)
            {
                root.Add(new XElement("Record", new XAttribute("Name", record.Name), new XAttribute("Northing", record.Northing),
                    new XAttribute("Easting", record.Easting), new XAttribute("IsValid", record.IsValid)));
            }
            foreach (DictionaryEntry group in this.groups)
            {
                foreach (PatternData entry in (ArrayList)group.Value)
                {
                    root.Add(new XElement("Entry", new XAttribute("Group", group.Key), new XAttribute("Key", entry.Key),
                        new XAttribute("Text", entry.Text), new XAttribute("IsActive", entry.IsActive)));
                }
            }
            new XDocument(root).Save(this.path);
        }
    }
}
