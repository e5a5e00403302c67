/*
 * Builds XML elements for three kinds of settings records and fills caller-supplied lists with
 * category and item keys. Each of the three writers creates one element from the shared document
 * and sets its attributes in a fixed order. It attaches the element to the given parent only after
 * every attribute is set. Element and attribute names, boolean texts and number formats all come
 * from Strings.Get lookups. The two list builders are static and share no state with the writers:
 * one picks the category keys for a DirectionKind, and the other picks the item keys for one
 * category, using the kind and some runtime checks.
 */
using System;
using System.Collections;
using System.Xml;
namespace App
{
    internal sealed partial class ItemStorage
    {
        /// <summary>
        /// Writes one element with 33 attributes: the entry type, the Primary and Secondary
        /// sub-records, and the layout, range, flag and order fields of the wrapper. The element
        /// must be created by __TempXmlDocument so that AppendChild on __TempXmlNode, a node of
        /// that document, accepts it. Attributes are appended in this order, so a reader that goes
        /// by position depends on it. If two lookup keys resolve to the same name,
        /// XmlAttributeCollection.Append drops the earlier attribute and keeps the later value.
        /// </summary>
        private void WriteDetailedEntry(XmlDocument __TempXmlDocument, XmlNode __TempXmlNode, DetailedSettings __Wrapper)
        {
            XmlElement c__Xml_CreateElement = __TempXmlDocument.CreateElement(Strings.Get(80803));
            XmlAttribute c__Xml_CreateAttribute;
            XmlAttribute c__Xml_AppendAttr;
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82308));
            // Enum values are stored as their integer text rather than their member name, so
            // renaming an enum member does not change the output. Renumbering one does.
            c__Xml_CreateAttribute.Value = ((Int32)__Wrapper.EntryType).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82327));
            c__Xml_CreateAttribute.Value = __Wrapper.Primary.Name;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82352));
            c__Xml_CreateAttribute.Value = __Wrapper.Primary.Code;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82375));
            c__Xml_CreateAttribute.Value = __Wrapper.Primary.Description;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82404));
            c__Xml_CreateAttribute.Value = __Wrapper.Primary.Path;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82437));
            c__Xml_CreateAttribute.Value = __Wrapper.Primary.Label;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82460));
            // Every boolean in this method uses the same pair of lookups: key 81244 when the flag
            // is true and key 82057 when it is false. Readers must compare against those same two
            // texts.
            if (__Wrapper.Primary.IsEnabled)
            {
                c__Xml_CreateAttribute.Value = Strings.Get(81244);
            }
            else
            {
                c__Xml_CreateAttribute.Value = Strings.Get(82057);
            }

            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82501));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Name;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82520));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Title;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82535));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Group;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82554));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Description;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82577));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Path;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82723));
            c__Xml_CreateAttribute.Value = __Wrapper.Caption;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82604));
            // Style is cast to short, not Int32, so its underlying values are expected to fit in
            // 16 bits. For any value that fits, the decimal text is the same either way.
            c__Xml_CreateAttribute.Value = ((short)__Wrapper.Secondary.Style).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82623));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Width.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82642));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Height.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82663));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Size.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82682));
            c__Xml_CreateAttribute.Value = __Wrapper.Secondary.Format;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82754));
            // Layout, Alignment, Units and Mode are written as Int32 text in the same way as
            // EntryType. Scale, MinValue, MaxValue, DefaultValue, Precision and Order use their
            // types' default ToString() with no format argument.
            c__Xml_CreateAttribute.Value = ((Int32)__Wrapper.Layout).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82783));
            c__Xml_CreateAttribute.Value = __Wrapper.Scale.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82873));
            c__Xml_CreateAttribute.Value = __Wrapper.Prefix;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82900));
            c__Xml_CreateAttribute.Value = __Wrapper.Suffix;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82808));
            c__Xml_CreateAttribute.Value = __Wrapper.MinValue.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82827));
            c__Xml_CreateAttribute.Value = __Wrapper.MaxValue.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82852));
            c__Xml_CreateAttribute.Value = __Wrapper.DefaultValue.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82913));
            c__Xml_CreateAttribute.Value = __Wrapper.Precision.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82930));
            c__Xml_CreateAttribute.Value = ((Int32)__Wrapper.Alignment).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82951));
            c__Xml_CreateAttribute.Value = ((Int32)__Wrapper.Units).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82974));
            if (__Wrapper.IsRequired)
            {
                c__Xml_CreateAttribute.Value = Strings.Get(81244);
            }
            else
            {
                c__Xml_CreateAttribute.Value = Strings.Get(82057);
            }

            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(82993));
            c__Xml_CreateAttribute.Value = __Wrapper.Order.ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83026));
            if (__Wrapper.IsVisible)
            {
                c__Xml_CreateAttribute.Value = Strings.Get(81244);
            }
            else
            {
                c__Xml_CreateAttribute.Value = Strings.Get(82057);
            }

            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83039));
            c__Xml_CreateAttribute.Value = ((Int32)__Wrapper.Mode).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83060));
            if (__Wrapper.IsReadOnly)
            {
                c__Xml_CreateAttribute.Value = Strings.Get(81244);
            }
            else
            {
                c__Xml_CreateAttribute.Value = Strings.Get(82057);
            }

            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            // Appending only after all attributes are set means the parent never holds a partly
            // built element. If an attribute assignment throws first, nothing is added to the
            // parent.
            XmlNode c__Xml_AppendedNode = __TempXmlNode.AppendChild(c__Xml_CreateElement);
        }

        /// <summary>
        /// Writes one short element for a BindingData: its Id and the X, Y, Value and Status
        /// fields. All three numeric coordinates and the value are formatted with the same
        /// looked-up format string (key 5506), so they share one textual layout.
        /// </summary>
        private void WriteSummaryEntry(XmlDocument __TempXmlDocument, XmlNode __TempXmlNode, BindingData __Wrapper)
        {
            XmlElement c__Xml_CreateElement = __TempXmlDocument.CreateElement(Strings.Get(80810));
            XmlAttribute c__Xml_CreateAttribute;
            XmlAttribute c__Xml_AppendAttr;
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(57727));
            c__Xml_CreateAttribute.Value = __Wrapper.Id;
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83091));
            // Key 5506 is the format string shared with WriteMeasuredEntry. Changing it alters
            // every formatted number these two methods write.
            c__Xml_CreateAttribute.Value = __Wrapper.X.ToString(Strings.Get(5506));
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83108));
            c__Xml_CreateAttribute.Value = __Wrapper.Y.ToString(Strings.Get(5506));
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(15865));
            c__Xml_CreateAttribute.Value = __Wrapper.Value.ToString(Strings.Get(5506));
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83125));
            // Status is cast to short like Secondary.Style in WriteDetailedEntry, and written as
            // decimal text.
            c__Xml_CreateAttribute.Value = ((short)__Wrapper.Status).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            XmlNode c__Xml_AppendedNode = __TempXmlNode.AppendChild(c__Xml_CreateElement);
        }

        /// <summary>
        /// Writes a BoundsData as an element whose name is a looked-up prefix with idx appended.
        /// The idx text lets one parent hold several such elements with different names. For
        /// example, idx "2" yields the prefix followed by "2".
        /// </summary>
        private void WriteMeasuredEntry(XmlDocument __TempXmlDocument, XmlNode __TempXmlNode, BoundsData __Wrapper, string idx)
        {
            // idx is concatenated exactly as passed, with no trimming or checking, so it has to
            // keep the combined text a usable element name.
            XmlElement c__Xml_CreateElement = __TempXmlDocument.CreateElement(Strings.Get(83192) + idx);
            XmlAttribute c__Xml_CreateAttribute;
            XmlAttribute c__Xml_AppendAttr;
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83142));
            c__Xml_CreateAttribute.Value = __Wrapper.Length.ToString(Strings.Get(5506));
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(15865));
            c__Xml_CreateAttribute.Value = __Wrapper.Value.ToString(Strings.Get(5506));
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(29386));
            // Type is cast to int and written as decimal text. Length, Value and Offset use the
            // shared format from key 5506.
            c__Xml_CreateAttribute.Value = ((int)__Wrapper.Type).ToString();
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            c__Xml_CreateAttribute = __TempXmlDocument.CreateAttribute(Strings.Get(83159));
            c__Xml_CreateAttribute.Value = __Wrapper.Offset.ToString(Strings.Get(5506));
            c__Xml_AppendAttr = c__Xml_CreateElement.Attributes.Append(c__Xml_CreateAttribute);
            XmlNode c__Xml_AppendedNode = __TempXmlNode.AppendChild(c__Xml_CreateElement);
        }

        /// <summary>
        /// Appends the top-level category keys for kind to items. The list is not cleared first, so
        /// a caller that reuses it gets the new keys after whatever it already holds. Each branch
        /// returns right after adding. A kind that matches none of the four checks adds nothing.
        /// </summary>
        public static void AddItemsForKind(DirectionKind kind, ArrayList items)
        {
            // Alpha and Beta add the same three keys in the same order: Category1, Category2,
            // Category3.
            if (kind == DirectionKind.Alpha)
            {
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category1);
                c__Xml_AddIndex = items.Add(Category2);
                c__Xml_AddIndex = items.Add(Category3);
                return;
            }

            if (kind == DirectionKind.Beta)
            {
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category1);
                c__Xml_AddIndex = items.Add(Category2);
                c__Xml_AddIndex = items.Add(Category3);
                return;
            }

            // Gamma gets the longest list, 9 keys. It includes Category1 in third place and
            // Category6, so AddItemsForKey has Gamma-specific branches for both.
            if (kind == DirectionKind.Gamma)
            {
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category4);
                c__Xml_AddIndex = items.Add(Category5);
                c__Xml_AddIndex = items.Add(Category1);
                c__Xml_AddIndex = items.Add(Category6);
                c__Xml_AddIndex = items.Add(Category7);
                c__Xml_AddIndex = items.Add(Category8);
                c__Xml_AddIndex = items.Add(Category9);
                c__Xml_AddIndex = items.Add(Category10);
                c__Xml_AddIndex = items.Add(Category11);
                return;
            }

            // Delta adds only Category6 and Category12. Both have branches in AddItemsForKey that
            // respond to Delta or ignore the kind.
            if (kind == DirectionKind.Delta)
            {
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category6);
                c__Xml_AddIndex = items.Add(Category12);
                return;
            }
        }

        /// <summary>
        /// Appends the item keys for one category key, chosen by kind and by ItemRules and
        /// DisplayMetrics checks. The key tests run in order and string == compares by value, so
        /// the first matching branch decides the output. A key that matches none of them, or a kind
        /// the matched branch does not handle, leaves items unchanged.
        /// </summary>
        public static void AddItemsForKey(DirectionKind kind, string key, ArrayList items)
        {
            // Category2, Category13, Category4 and Category12 ignore kind and always add the same
            // keys.
            if (key == Category2)
            {
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category2Item1);
                c__Xml_AddIndex = items.Add(Category2Item2);
                return;
            }

            if (key == Category13)
            {
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category13Item1);
                return;
            }

            // Category1 has two fixed outcomes: a Gamma list built from runtime checks, and a
            // 7-item list for every other kind. Both end with a return, so nothing below runs for
            // this key.
            if (key == Category1)
            {
                int c__Xml_AddIndex;
                // Trace for Gamma with extended items on, a Landscape mode and the permission
                // present: Item1, Item3, Item4, Item5, then Item6 to Item10, which makes 9 items.
                // With both checks false, only Item6 to Item10 are added, which makes 5.
                if (kind == DirectionKind.Gamma)
                {
                    // The extended block adds at most one display-specific key. Landscape and
                    // SquareScreen are tested as alternatives, and any other mode adds neither.
                    if (ItemRules.HasExtendedItems())
                    {
                        if (DisplayMetrics.Mode == DeviceModel.Landscape)
                        {
                            c__Xml_AddIndex = items.Add(Category1Item1);
                        }
                        else if (DisplayMetrics.Mode == DeviceModel.SquareScreen)
                        {
                            c__Xml_AddIndex = items.Add(Category1Item2);
                        }

                        // Item3 and Item4 are added whenever extended items are enabled, whatever
                        // the display mode was.
                        c__Xml_AddIndex = items.Add(Category1Item3);
                        c__Xml_AddIndex = items.Add(Category1Item4);
                    }

                    // This test is separate from the extended-items test, so Item5 can appear with
                    // or without Item1 to Item4. The required permission is compared as its int
                    // value.
                    if (ItemRules.Current.Permissions.Contains((int)ItemRules.RequiredPermission))
                    {
                        c__Xml_AddIndex = items.Add(Category1Item5);
                    }

                    // These five keys close every Gamma list for Category1, so they always come
                    // after any conditional items.
                    c__Xml_AddIndex = items.Add(Category1Item6);
                    c__Xml_AddIndex = items.Add(Category1Item7);
                    c__Xml_AddIndex = items.Add(Category1Item8);
                    c__Xml_AddIndex = items.Add(Category1Item9);
                    c__Xml_AddIndex = items.Add(Category1Item10);
                    return;
                }

                // All kinds other than Gamma get this fixed list, including kinds that
                // AddItemsForKind never pairs with Category1.
                c__Xml_AddIndex = items.Add(Category1Item11);
                c__Xml_AddIndex = items.Add(Category1Item12);
                c__Xml_AddIndex = items.Add(Category1Item13);
                c__Xml_AddIndex = items.Add(Category1Item14);
                c__Xml_AddIndex = items.Add(Category1Item15);
                c__Xml_AddIndex = items.Add(Category1Item16);
                c__Xml_AddIndex = items.Add(Category1Item17);
                return;
            }

            // Category3 adds items only for Alpha and Beta, the two kinds whose category list
            // contains it. Item1 is always added for them, and Item2 is added only when optional
            // items are enabled.
            if (key == Category3)
            {
                if (kind == DirectionKind.Alpha || kind == DirectionKind.Beta)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category3Item1);
                    // When this check fails, the code falls out of the else-if chain to the end of
                    // the method. The result is the same as an early return, with only Item1
                    // added.
                    if (ItemRules.HasOptionalItems())
                    {
                        c__Xml_AddIndex = items.Add(Category3Item2);
                        return;
                    }
                }
            }

            else if (key == Category6)
            {
                // Gamma gets five fixed Category6 items, plus Item6 at the end when extended items
                // are enabled. That is 5 or 6 keys in total.
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category6Item1);
                    c__Xml_AddIndex = items.Add(Category6Item2);
                    c__Xml_AddIndex = items.Add(Category6Item3);
                    c__Xml_AddIndex = items.Add(Category6Item4);
                    c__Xml_AddIndex = items.Add(Category6Item5);

                    if (ItemRules.HasExtendedItems())
                    {
                        c__Xml_AddIndex = items.Add(Category6Item6);
                        return;
                    }
                }

                else if (kind == DirectionKind.Alpha)
                {
                    // Alpha and Beta match here only to add nothing, which gives the same result
                    // as an unmatched kind.
                    return;
                }

                else if (kind == DirectionKind.Beta)
                {
                    return;
                }

                else if (kind == DirectionKind.Delta)
                {
                    // Delta adds a single Category6 key that is distinct from every Gamma item.
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category6Item7);
                    return;
                }
            }

            else if (key == Category9)
            {
                // Category9, Category11, Category8, Category5 and Category7 add items only for
                // Gamma, the one kind whose category list includes them.
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category9Item1);
                    c__Xml_AddIndex = items.Add(Category9Item2);
                    return;
                }
            }

            else if (key == Category11)
            {
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category11Item1);
                    c__Xml_AddIndex = items.Add(Category11Item2);
                    return;
                }
            }

            else if (key == Category10)
            {
                // Category10 gives Gamma three items and Alpha one different item. Any other kind
                // adds nothing.
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category10Item1);
                    c__Xml_AddIndex = items.Add(Category10Item2);
                    c__Xml_AddIndex = items.Add(Category10Item3);
                    return;
                }

                else if (kind == DirectionKind.Alpha)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category10Item4);
                    return;
                }

            }

            else if (key == Category8)
            {
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category8Item1);
                    return;
                }

            }

            else if (key == Category5)
            {
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category5Item1);
                    return;
                }
            }

            else if (key == Category4)
            {
                // Category4 adds its one item for any kind, even though only the Gamma category
                // list contains Category4.
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category4Item1);
                return;
            }

            else if (key == Category7)
            {
                if (kind == DirectionKind.Gamma)
                {
                    int c__Xml_AddIndex;
                    c__Xml_AddIndex = items.Add(Category7Item1);
                    c__Xml_AddIndex = items.Add(Category7Item2);
                    return;
                }
            }
            else if (key == Category12)
            {
                // Category12 is the last test in the chain and adds one item for any kind. It has
                // no return, but nothing follows it anyway.
                int c__Xml_AddIndex;
                c__Xml_AddIndex = items.Add(Category12Item1);
            }
        }
    }
}
