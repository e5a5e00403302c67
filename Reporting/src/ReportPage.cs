/*
 * Holds one report page as an ordered list of row requests.
 */
using System.Collections.Generic;

namespace Reporting
{
    public sealed class ReportPage
    {
        public List<PageRequest> Rows;

        public ReportPage()
        {
	        Rows = new List<PageRequest>();
        }
    }
}
