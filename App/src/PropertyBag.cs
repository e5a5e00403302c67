using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace App
{
    internal sealed class PropertyBag
    {
        public string Directory 
        {
            get { return name; }
        }
        public IDictionary Bundles
        {
            get
            {
                // Created on first access, so reading Bundles never returns null.
                if (extras == null)
                {
                    extras = new Hashtable();
                }
                return extras;
            }
        }
        /// <summary>
        /// Reads the field directly, so checking never allocates the table.
        /// </summary>
        internal bool hasBundles
        {
            get
            {
                if (extras != null)
                    return extras.Count > 0;
                return false;
            }
        }
        internal string name;
        internal Hashtable extras;
    }
}
