/*
 * Reads a style record from a path stream in fixed field order; the extended read adds a start
 * tick, value bounds and, if the constructor flag was set, two offsets.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace App{
public sealed class StylePacket:IndexedRecordWriter {
bool hasOffsets;
public StylePacket(bool
b) {
hasOffsets=b;
}
public override void ReadFields(
IPathStream b) {
Id=b.
ReadUInt32();
OwnerId=b.
ReadUInt32();
stepCount=b.
ReadInt32();
DisplayMode2 c;
c=(DisplayMode2) b.
ReadByte();
depth=b.
ReadByte();
string m=b.ReadString() ;
flags=b.
ReadFlags();
// Mode zero is followed by an ARGB colour that builds the tint style.
if(c==0) {
tintStyle=ItemListView.
CreateStyle(
System.Drawing.Color.
FromArgb(
b.ReadInt32()),true);
return;
}
else {
int t=b.
ReadInt32();
}
}
public override void ReadExtended(
IPathStream b,
long c) {
startTick=c;
ReadFields(b) ;
minValue=b.
ReadValue();
maxValue=b.
ReadValue();
if(hasOffsets) {
firstOffset=b.
ReadUInt32() ;
secondOffset=b.
ReadUInt32() ;
}
else {
// Without offsets in the stream, both are zeroed.
firstOffset=0;
secondOffset=0;
}
uint l=b.ReadUInt32() ;
}
}
}
