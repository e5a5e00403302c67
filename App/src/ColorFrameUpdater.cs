/*
 * Reads a node's fields from a path stream in a fixed order, and then reads either an ARGB tint
 * color for Color mode or a plain integer for any other mode.
 */
namespace App {
   using System.Drawing;
   using System.Windows.Forms;
   using System.Xml.Serialization;

public sealed class ColorFrameUpdater : FolderNode {
      public ColorFrameUpdater() {
      }

      /// <summary>
      /// Each read advances the stream, so reordering these steps would misread every later field.
      /// </summary>
      public override void Apply(IPathStream b) {
         Id = b.ReadId();
         OwnerId = b.ReadId();
         stepCount = b.ReadInt32();
         DisplayMode2 mode = (DisplayMode2)(byte)b.ReadByte();
         depth = b.ReadByte();
         string name = b.ReadString();
         payload = b.ReadPayload();
         if (mode == DisplayMode2.Color) {
            tintStyle = ItemListView.CreateTint(System.Drawing.Color.FromArgb(b.ReadInt32()), true);
            return;
         }
         int t = b.ReadInt32();
      }
   }
}
