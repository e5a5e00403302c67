using System;
using OpenNETCF.Drawing;
using LSE;
using System.Collections.Generic;
using OpenNETCF.IO;
using System.Xml.Serialization;
using Resco.Location;
using Geodesy;
using Resco.Controls.OutlookControls;
using Converter;
using Resco.Controls.AdvancedList;
using System.Windows.Forms;
using LSE.Xml;

namespace App
{
	/// <summary>
	/// Non-generic IComparer, so it can be passed to ArrayList.Sort or Array.Sort over PatternData
	/// items.
	/// </summary>
	public sealed class ItemKeyComparer: System.Collections.IComparer
	{
		public ItemKeyComparer()
		{
		}

		int System.Collections.IComparer.Compare(System.Object b, System.Object c)
		{
			// Both arguments must be PatternData; any other type, null included, makes a cast or
			// dereference throw.
			PatternData d = (PatternData)b;
			PatternData e = (PatternData)c;
			return d.Key.CompareTo(e.Key);
		}	
	}
}
