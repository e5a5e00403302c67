/*
 * Orders PatternData objects by their Key through the non-generic IComparer interface.
 */
using System;
using OpenNETCF.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using Resco.Controls.OutlookControls;
using Resco.Controls.AdvancedList;
using System.Windows.Forms;

namespace App
{
	public sealed class ItemKeyComparer: System.Collections.IComparer
	{
		public ItemKeyComparer()
		{
		}

		int System.Collections.IComparer.Compare(System.Object b, System.Object c)
		{
			// Both arguments must be non-null PatternData; otherwise the cast or the Key access
			// throws.
			PatternData d = (PatternData)b;
			PatternData e = (PatternData)c;
			return d.Key.CompareTo(e.Key);
		}	
	}
}
