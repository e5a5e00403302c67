/*
 * Names a report and keeps its pages in order, exposing the page count and the highest row index
 * reached on any page.
 */
using System.Collections.Generic;

namespace Reporting
{
    public sealed class ReportDocument
    {
        private string name;
        public List<ReportPage> Pages;

        public ReportDocument(string documentName)
        {
            name = documentName;
	        Pages = new List<ReportPage>();
        }

        public int PageCount
        {
        get
            {
            return Pages.Count;
            }
        }

        public int MaxRowIndex
        {
        get
            {
            // Starts at 1, so documents without rows report 1; a page whose first row has Index 5
            // and holds 3 rows counts as 7.
            int max = 1;

            for (int i = 0; i < Pages.Count; i++)
	            {
                if (Pages[i].Rows.Count > 0)
				 if (Pages[i].Rows[0].Index + Pages[i].Rows.Count-1 > max)
					 max = Pages[i].Rows[0].Index + Pages[i].Rows.Count-1;
                }

            return max;
            }
        }

        public string Name
        {
        get
            {return name;}
        }
    }
}
