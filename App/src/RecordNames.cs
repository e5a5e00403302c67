// The records go by two names: the one DataImporter's handlers use and the one DatabaseRepairer's
// use (and a few more the other files use). Each is one class; these are its other names.
global using PointToRecord = App.PointEntry;
global using LineToRecord = App.CircleEntry;
global using ArcSegmentRecord = App.NameRecord;
global using PolygonStartRecord = App.Record04;
global using TextRecord = App.ListRecord;
global using PointObjectRecord = App.Record07;
global using BlockRecord = App.PageRecord;
global using RectangleRecord = App.FileNode;
global using ArcRecord = App.LinkNode;
global using PaletteRecord = App.PassRecord;
global using AttributeRecord = App.Record15;
global using GraphicsRecord = App.Record16;
global using SymbolLineRecord = App.Record27;
global using Batch = App.ListRecord;
global using EntryHandle = App.PageRecord;
