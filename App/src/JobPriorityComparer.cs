/*
 * Orders jobs by Priority, lowest first, for sorting lists of jobs.
 */
using System.Collections.Generic;

namespace App
{
    public sealed class JobPriorityComparer : IComparer<Job>
    {
        public JobPriorityComparer()
        {
        }
        
        int System.Collections.Generic.IComparer<Job>.Compare(Job b, Job c)
        {
            if(b.Priority < c.Priority)
            {
            	return -1;
            }
            if(b.Priority > c.Priority)
            {
            	return 1;
            }
            // Also reached when either priority is NaN, since both tests are then false.
            return 0;
        }
    }
}
