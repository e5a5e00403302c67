using System.Collections.Generic;

namespace App
{
    public sealed partial class DataImporter
    {
        private readonly Dictionary<int, HistoryList> historyLists = new Dictionary<int, HistoryList>();

        /// <summary>The databook with the id given, made empty the first time it is asked for.</summary>
        public HistoryList GetHistoryList(int id)
        {
            HistoryList list;
            if (!this.historyLists.TryGetValue(id, out list))
            {
                list = new HistoryList();
                this.historyLists.Add(id, list);
            }
            return list;
        }
    }
}
