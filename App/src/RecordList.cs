using System.Collections;

namespace App
{
    /// <summary>
    /// A list of the drawing's records (a Project's points, entries, layers, ...), newest first
    /// where the callers insert at 0, with the other names the screens read and change it by.
    /// </summary>
    public sealed class RecordList : ArrayList
    {
        public object GetItem(int index)
        {
            return this[index];
        }

        public object GetAt(int index)
        {
            return this[index];
        }

        public void InsertAt(int index, object record)
        {
            this.Insert(index, record);
        }

        public void Append(object record)
        {
            this.Add(record);
        }

        public int c51e1d1d4764895bcad6cd34c3c9fb24b { get { return this.Count; } }

        public object c175cbacc76af63cc2cc54c55dc49bc77(int index)
        {
            return this[index];
        }
    }
}
