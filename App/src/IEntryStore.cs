using System.Collections;

namespace App
{
    /// <summary>
    /// The stored lists ItemSelectionForm and EntryPickerDialog pick from and edit: the named
    /// coordinate records (ExportRecord, known by Name) and the pattern entries (PatternData,
    /// known by Key) filed under groups. EntryStore is the program's one.
    /// </summary>
    internal interface IEntryStore
    {
        ArrayList GetCapLList();

        void AddCapL(ExportRecord record);

        void CapLUpdate(ExportRecord record);

        bool RemoveCapL(string name);

        ArrayList GetGroups();

        ArrayList GetEntries(string group);

        void Add(string group, PatternData entry);

        void Update(string group, PatternData entry);

        bool Remove(string group, string key);
    }
}
