using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace App
{
    /// <summary>
    /// Orders list items for sorting: two items of the same kind (302 or 306) go by group, then
    /// priority, then "PF" prefix, then number; a 302 item sorts before every other kind; all other
    /// pairs go by number alone.
    /// </summary>
    public sealed class ItemComparer : IComparer
    {
        public delegate bool PriorityTest(string sPoint);

        private PriorityTest priorityTest;

        /// <summary>
        /// Handlers are combined into one multicast delegate, so the comparer uses only the result
        /// of the last handler added.
        /// </summary>
        public event PriorityTest PriorityCheck
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                priorityTest = (PriorityTest)System.Delegate.Combine(
                                                priorityTest,
                                                value
                                            );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                priorityTest = (PriorityTest)System.Delegate.Remove(
                                                priorityTest,
                                                value
                                            );
            }
        }

        /// <summary>
        /// Both arguments must implement IListItem; a null or other type throws on the cast.
        /// </summary>
        int System.Collections.IComparer.Compare(
            object objectA,
            object objectB)
        {
            IListItem objPointXYA = (IListItem)objectA;
            IListItem objPointXYB = (IListItem)objectB;

            bool bGeoPointA = objPointXYA.GetItemType() == 302;
            bool bGeoPointB = objPointXYB.GetItemType() == 302;

            bool bHybridPointA = objPointXYA.GetItemType() == 306;
            bool bHybridPointB = objPointXYB.GetItemType() == 306;

            // Beide vom gleichen Typ: erst nach Gruppe, dann nach Prioritaet, dann nach Nummer
            if (bGeoPointA && bGeoPointB || bHybridPointA && bHybridPointB)
            {
                string sGroupA;
                string sGroupB;
                string sNumberA;
                string sNumberB;
                if (bGeoPointA && bGeoPointB)
                {
                    FolderNode objFolderA = (FolderNode)objectA;
                    FolderNode objFolderB = (FolderNode)objectB;

                    sGroupA = objFolderA.Category;
                    sGroupB = objFolderB.Category;
                    sNumberA = objFolderA.Number;
                    sNumberB = objFolderB.Number;
                }
                else
                {
                    ExportEntry objEntryA = (ExportEntry)objectA;
                    ExportEntry objEntryB = (ExportEntry)objectB;

                    sGroupA = objEntryA.Category;
                    sGroupB = objEntryB.Category;
                    sNumberA = objEntryA.Number;
                    sNumberB = objEntryB.Number;
                }

                // Plain string comparison, so a null group on the left item throws.
                int iReturnGroup = sGroupA.CompareTo(sGroupB);

                if (iReturnGroup < 0)
                {
                    return -1;
                }

                if (iReturnGroup > 0)
                {
                    return 1;
                }

                // A handler must be attached before same-kind items are compared, otherwise this
                // call throws NullReferenceException.
                bool bPriorityA = priorityTest(sNumberA);
                bool bPriorityB = priorityTest(sNumberB);

                // Two prioritised points skip the "PF" check and go straight to number order.
                if (bPriorityA && bPriorityB)
                {
                    return CompareNumbers(sNumberA, sNumberB);
                }
                else if (bPriorityA && !bPriorityB)
                {
                    return -1;
                }
                else if (!bPriorityA && bPriorityB)
                {
                    return 1;
                }

                bool bPfA = IsPfPoint(sNumberA);
                bool bPfB = IsPfPoint(sNumberB);

                // "PF" points come first only when exactly one side has the prefix; otherwise
                // number order decides.
                if (bPfA && bPfB || !bPfA && !bPfB)
                {
                    return CompareNumbers(sNumberA, sNumberB);
                }
                else if (bPfA && !bPfB)
                {
                    return -1;
                }

                return 1;
            }
            else if (bGeoPointA && !bGeoPointB)
            {
                return -1;
            }
            else if (!bGeoPointA && bGeoPointB)
            {
                return 1;
            }
            else
            {
                // Kinds other than 303, 304 and 306 get an empty number, so they sort ahead of any
                // non-empty number.
                string sA;
                if (objPointXYA.GetItemType() == 306)
                {
                    ExportEntry objPointA = (ExportEntry)objectA;

                    sA = objPointA.Number;
                }
                else if (objPointXYA.GetItemType() == 303)
                {
                    FileNode objPointA = (FileNode)objectA;

                    sA = objPointA.Number;
                }
                else if (objPointXYA.GetItemType() == 304)
                {
                    LinkNode objPointA = (LinkNode)objectA;

                    sA = objPointA.Number;
                }
                else
                {
                    sA = "";
                }

                string sB;
                if (objPointXYB.GetItemType() == 306)
                {
                    ExportEntry objPointB = (ExportEntry)objectB;

                    sB = objPointB.Number;
                }
                else if (objPointXYB.GetItemType() == 303)
                {
                    FileNode objPointB = (FileNode)objectB;

                    sB = objPointB.Number;
                }
                else if (objPointXYB.GetItemType() == 304)
                {
                    LinkNode objPointB = (LinkNode)objectB;

                    sB = objPointB.Number;
                }
                else
                {
                    sB = "";
                }


                return CompareNumbers(sA, sB);
            }
        }

        /// <summary>
        /// Clamps CompareTo to -1, 0 or 1; numbers compare as strings, so "10" sorts before "9".
        /// </summary>
        private static int CompareNumbers(string sA, string sB)
        {
            int iReturn = sA.CompareTo(sB);

            if (iReturn < 0)
            {
                return -1;
            }

            if (iReturn > 0)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// The prefix counts only with at least one more character: "PF1" matches, "PF" alone does
        /// not. A null number throws.
        /// </summary>
        private bool IsPfPoint(string sPoint)
        {
            sPoint = sPoint.ToUpper();
            if (sPoint.Length > 2)
            {
                if (sPoint[0] == 'P' && sPoint[1] == 'F')
                {
                    return true;
                }
            }

            return false;
        }
    }
}
