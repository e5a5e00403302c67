/*
 * Reads and writes lists of records stored as XML elements in one file inside a given folder.
 * Every method follows the same steps: it does nothing unless the file already exists, shows the
 * wait cursor, loads the document with external resolution turned off, walks elements by tag name,
 * and restores the cursor in a finally block. Loaders append records built from element attributes
 * to the caller's list without clearing it. Savers clear the container elements, rebuild them from
 * the list and save the whole document back. Exceptions are logged and swallowed, so callers get
 * no signal of failure.
 */
namespace App {
    using System;
    using System.IO;
    using System.Collections;
    using System.Xml;
    using System.Windows.Forms;
    internal sealed partial class ItemStorage {
/// <summary>
/// Appends one ItemRecord per matching element, in document order and from anywhere in the tree; an
/// absent attribute leaves that field at the record's default. Records are kept only when both Name
/// and Value are non-empty. Each record is added as soon as it is read, so an exception part way
/// through leaves the earlier records in the list.
/// </summary>
public static void LoadItems(string folder, System.Collections.ArrayList items) {
if (System.IO.File.Exists(folder + Strings.Get(80711))) {
System.Windows.Forms.Cursor previousCursor = System.Windows.Forms.Cursor.Current;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
System.Xml.XmlDocument document = new System.Xml.XmlDocument();
// A null resolver keeps Load from fetching any external DTD or entity the file refers to.
document.XmlResolver = null;
try {
document.Load(folder + Strings.Get(80711));
System.Xml.XmlNodeList nodes = document.GetElementsByTagName(XmlName(83446));
if (nodes != null) {
ItemRecord item;
System.Xml.XmlNode node, attribute;
for (int index = 0; index < nodes.Count; index++) {
node = nodes.Item(index);
item = new ItemRecord();
attribute = node.Attributes.GetNamedItem(XmlName(13839));
if (attribute != null) item.Name = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83451));
if (attribute != null) item.Description = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(80789));
if (attribute != null) item.Path = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83458));
if (attribute != null) item.Value = attribute.Value;
if (item.Name.Length > 0 && item.Value.Length > 0) items.Add(item);
}
}
}
catch (Exception exception) {
Logger.Log(Strings.Get(83473) + DisplayMetrics.ErrorSeparator + exception.Message);
}
finally {
// Runs after success and after any exception, so the wait cursor set above is always replaced by
// the previous one.
System.Windows.Forms.Cursor.Current = previousCursor;
}
}
}
/// <summary>
/// The file must already exist, because this method never creates it. Every list item is written in
/// order with all four attributes, empty ones included, so entries that LoadItems would skip are
/// still written.
/// </summary>
public static void SaveItems(string folder, System.Collections.ArrayList items) {
if (System.IO.File.Exists(folder + Strings.Get(80711))) {
System.Windows.Forms.Cursor previousCursor = System.Windows.Forms.Cursor.Current;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
System.Xml.XmlDocument document = new System.Xml.XmlDocument();
document.XmlResolver = null;
try {
document.Load(folder + Strings.Get(80711));
System.Xml.XmlNodeList nodes = document.GetElementsByTagName(XmlName(83536));
if (nodes != null) {
System.Xml.XmlNode parent;
System.Xml.XmlElement element;
System.Xml.XmlAttribute attribute;
for (int index = 0; index < nodes.Count; index++) {
parent = nodes.Item(index);
// RemoveAll drops the children and attributes of every container element, so old entries disappear
// even from containers that get no new ones.
parent.RemoveAll();
}
// New entries go only under the first container. If the document has none, Item(0) is null: with a
// non-empty list AppendChild throws, the catch logs it and Save is never reached; with an empty
// list the file is saved unchanged.
parent = nodes.Item(0);
ItemRecord item;
for (int position = 0; position < items.Count; position++) {
// A list element that is not an ItemRecord makes this cast throw, and the catch below then skips
// the save.
item = (ItemRecord)items[position];
element = document.CreateElement(XmlName(83446));
attribute = document.CreateAttribute(XmlName(13839));
attribute.Value = item.Name;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83451));
attribute.Value = item.Description;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(80789));
attribute.Value = item.Path;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83458));
attribute.Value = item.Value;
element.Attributes.Append(attribute);
parent.AppendChild(element);
}
}
// Overwrites the whole file, so content outside the cleared containers is written back as it was
// loaded.
document.Save(folder + Strings.Get(80711));
}
catch (Exception exception) {
Logger.Log(Strings.Get(83543) + DisplayMetrics.ErrorSeparator + exception.Message);
}
finally {
System.Windows.Forms.Cursor.Current = previousCursor;
}
}
}
/// <summary>
/// Uses the same read loop as LoadItems but builds FlagItemRecord, which needs only a non-empty
/// Name to be kept.
/// </summary>
public static void LoadFlagItems(string folder, System.Collections.ArrayList items) {
if (System.IO.File.Exists(folder + Strings.Get(80711))) {
System.Windows.Forms.Cursor previousCursor = System.Windows.Forms.Cursor.Current;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
System.Xml.XmlDocument document = new System.Xml.XmlDocument();
document.XmlResolver = null;
try {
document.Load(folder + Strings.Get(80711));
System.Xml.XmlNodeList nodes = document.GetElementsByTagName(XmlName(83606));
if (nodes != null) {
FlagItemRecord item;
System.Xml.XmlNode node, attribute;
for (int index = 0; index < nodes.Count; index++) {
node = nodes.Item(index);
item = new FlagItemRecord();
attribute = node.Attributes.GetNamedItem(XmlName(13839));
if (attribute != null) item.Name = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83623));
if (attribute != null) item.Title = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83630));
if (attribute != null) item.FileName = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83643));
if (attribute != null) item.Folder = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83451));
if (attribute != null) item.Description = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83650));
// Enabled becomes true only on an exact, case-sensitive match with Strings.Get(81244); any other
// text gives false, and a missing attribute leaves the default.
if (attribute != null) item.Enabled = (attribute.Value == Strings.Get(81244));
if (item.Name.Length > 0) items.Add(item);
}
}
}
catch (Exception exception) {
Logger.Log(Strings.Get(83675) + DisplayMetrics.ErrorSeparator + exception.Message);
}
finally {
System.Windows.Forms.Cursor.Current = previousCursor;
}
}
}
/// <summary>
/// Mirrors SaveItems for flag records and writes the same tag and attribute names that
/// LoadFlagItems reads, so a record with a non-empty Name survives a save and load.
/// </summary>
public static void SaveFlagItems(string folder, System.Collections.ArrayList items) {
if (System.IO.File.Exists(folder + Strings.Get(80711))) {
System.Windows.Forms.Cursor previousCursor = System.Windows.Forms.Cursor.Current;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
System.Xml.XmlDocument document = new System.Xml.XmlDocument();
document.XmlResolver = null;
try {
document.Load(folder + Strings.Get(80711));
System.Xml.XmlNodeList nodes = document.GetElementsByTagName(XmlName(83738));
if (nodes != null) {
System.Xml.XmlNode parent;
System.Xml.XmlElement element;
System.Xml.XmlAttribute attribute;
for (int index = 0; index < nodes.Count; index++) {
parent = nodes.Item(index);
parent.RemoveAll();
}
parent = nodes.Item(0);
FlagItemRecord item;
for (int position = 0; position < items.Count; position++) {
item = (FlagItemRecord)items[position];
element = document.CreateElement(XmlName(83606));
attribute = document.CreateAttribute(XmlName(13839));
attribute.Value = item.Name;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83623));
attribute.Value = item.Title;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83630));
attribute.Value = item.FileName;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83643));
attribute.Value = item.Folder;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83451));
attribute.Value = item.Description;
element.Attributes.Append(attribute);
attribute = document.CreateAttribute(XmlName(83650));
// Writes the same true marker that LoadFlagItems tests for; whatever is written for false reads
// back as false as long as it differs from that marker.
if (item.Enabled) {
attribute.Value = Strings.Get(81244);
}
else {
attribute.Value = Strings.Get(82057);
}
element.Attributes.Append(attribute);
parent.AppendChild(element);
}
}
document.Save(folder + Strings.Get(80711));
}
catch (Exception exception) {
Logger.Log(Strings.Get(83757) + DisplayMetrics.ErrorSeparator + exception.Message);
}
finally {
System.Windows.Forms.Cursor.Current = previousCursor;
}
}
}
/// <summary>
/// Reads PageEntry records with text, kind, position, size and extra fields. A record is kept
/// whenever its Name is non-empty, whatever its other fields hold.
/// </summary>
public static void LoadTypedItems(string folder, System.Collections.ArrayList items) {
if (System.IO.File.Exists(folder + Strings.Get(80711))) {
System.Windows.Forms.Cursor previousCursor = System.Windows.Forms.Cursor.Current;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
System.Xml.XmlDocument document = new System.Xml.XmlDocument();
document.XmlResolver = null;
try {
document.Load(folder + Strings.Get(80711));
System.Xml.XmlNodeList nodes = document.GetElementsByTagName(XmlName(83820));
if (nodes != null) {
PageEntry item;
System.Xml.XmlNode node, attribute;
for (int index = 0; index < nodes.Count; index++) {
node = nodes.Item(index);
item = new PageEntry();
attribute = node.Attributes.GetNamedItem(XmlName(13839));
if (attribute != null) item.Name = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83843));
if (attribute != null) item.Caption = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83848));
if (attribute != null) item.Target = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83630));
if (attribute != null) item.FileName = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83643));
if (attribute != null) item.Folder = attribute.Value;
attribute = node.Attributes.GetNamedItem(XmlName(83857));
// The parsed integer is cast straight to EntryKind, so a number with no named member is kept as it
// is, not rejected.
if (attribute != null) item.Kind = ((EntryKind)DisplayMetrics.ParseInt(attribute.Value));
attribute = node.Attributes.GetNamedItem(XmlName(83866));
// In the default unchecked context, casting to short keeps only the low 16 bits. A parsed 40000
// becomes -25536, while values from -32768 to 32767 pass through unchanged. Y and Size work the
// same way.
if (attribute != null) item.X = ((short)DisplayMetrics.ParseInt(attribute.Value));
attribute = node.Attributes.GetNamedItem(XmlName(83875));
if (attribute != null) item.Y = ((short)DisplayMetrics.ParseInt(attribute.Value));
attribute = node.Attributes.GetNamedItem(XmlName(83886));
if (attribute != null) item.Size = ((short)DisplayMetrics.ParseInt(attribute.Value));
attribute = node.Attributes.GetNamedItem(XmlName(83895));
if (attribute != null) item.Extra = attribute.Value;
if (item.Name.Length > 0) items.Add(item);
}
}
}
catch (Exception exception) {
// A failure part way through keeps the records already added and drops the rest.
Logger.Log(Strings.Get(83926) + DisplayMetrics.ErrorSeparator + exception.Message);
}
finally {
System.Windows.Forms.Cursor.Current = previousCursor;
}
}
}
}
}
