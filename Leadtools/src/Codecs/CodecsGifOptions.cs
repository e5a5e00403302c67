/*
 * Exposes GIF load and save settings as properties that hold no state of their own. Each getter
 * and setter goes through the owning CodecsOptions, either toggling one of its option flags or
 * reading and writing a field of its LoadFileOption or SaveFileOption. The nested load and save
 * objects are created once in the constructor and reach that owner through the outer object's
 * Owner property. On the save side, the palette, loop and background values each pair with a
 * Use... flag that is set separately.
 */
using System;
using System.Drawing;
using Leadtools;
using Leadtools.ImageProcessing;

namespace Leadtools.Codecs
{
   public class CodecsGifOptions
   {
      CodecsOptions _owner;
      CodecsGifLoadOptions _load;
      CodecsGifSaveOptions _save;

      internal CodecsGifOptions(CodecsOptions owner)
      {
         _owner = owner;
         _load = new CodecsGifLoadOptions(this);
         _save = new CodecsGifSaveOptions(this);
      }

      internal CodecsOptions Owner
      {
         get { return _owner; }
      }

      public CodecsGifLoadOptions Load
      {
         get { return _load; }
      }

      public CodecsGifSaveOptions Save
      {
         get { return _save; }
      }

      public class CodecsGifLoadOptions
      {
         CodecsGifOptions _owner;
         internal CodecsGifLoadOptions(CodecsGifOptions owner)
         {
            _owner = owner;
         }

         public int AnimationLoop
         {
            // GlobalLoop is unsigned here, so the casts wrap: a stored value above int.MaxValue
            // reads back negative, and setting -1 stores 0xFFFFFFFF.
            get { return (int)_owner.Owner.LoadFileOption.GlobalLoop; }
            set { _owner.Owner.LoadFileOption.GlobalLoop = (uint)value; }
         }
      }

      public class CodecsGifSaveOptions
      {
         CodecsGifOptions _owner;
         internal CodecsGifSaveOptions(CodecsGifOptions owner)
         {
            _owner = owner;
         }

         public bool UseAnimationPalette
         {
            get { return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_GLOBALPALETTE); }
            set { _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_GLOBALPALETTE, value); }
         }

         public Color[] AnimationPalette
         {
            // Allocates a zero-filled 1024-byte native block, which is 256 entries of 4 bytes.
            // FillGlobalPalette fills it (true here, false in the setter), the 256 entries are
            // converted to Colors, and the block is freed before returning. A failed allocation
            // throws OutOfMemoryException instead of returning null.
            get 
            {
               IntPtr hPal = Windows.LocalAlloc(Windows.LMEM_ZEROINIT, 1024);
               if (hPal != IntPtr.Zero)
               {
                  _owner.Owner.SaveFileOption.FillGlobalPalette(hPal, true);
                  Color[] colors = Tools.PaletteToColors(hPal, 256);
                  Windows.LocalFree(hPal);
                  return colors;
               }
               else
                  throw new OutOfMemoryException();
            }
            set
            {
               // The block returned by ColorsToPalettePtr belongs to this setter, which frees it
               // once FillGlobalPalette returns.
               IntPtr hPal = Tools.ColorsToPalettePtr(value);
               _owner.Owner.SaveFileOption.FillGlobalPalette(hPal, false);
               Windows.LocalFree(hPal);
            }
         }

         public bool Interlaced
         {
            get { return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_INTERLACED); }
            set { _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_INTERLACED, value); }
         }

         public bool UseAnimationLoop
         {
            get { return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_GLOBALLOOP); }
            set { _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_GLOBALLOOP, value); }
         }

         public int AnimationLoop
         {
            get { return _owner.Owner.SaveFileOption.GlobalLoop; }
            set { _owner.Owner.SaveFileOption.GlobalLoop = value; }
         }

         public int AnimationWidth
         {
            get { return _owner.Owner.SaveFileOption.GlobalWidth; }
            set { _owner.Owner.SaveFileOption.GlobalWidth = value; }
         }

         public int AnimationHeight
         {
            get { return _owner.Owner.SaveFileOption.GlobalHeight; }
            set { _owner.Owner.SaveFileOption.GlobalHeight = value; }
         }

         public bool UseAnimationBackground
         {
            get { return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_GLOBALBACKGROUND); }
            set { _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_GLOBALBACKGROUND, value); }
         }

         public Color AnimationBackground
         {
            // The stored value is a Win32 color integer, and Tools converts between it and Color
            // in both directions.
            get { return Tools.ColorFromWin32(_owner.Owner.SaveFileOption.GlobalBackground); }
            set { _owner.Owner.SaveFileOption.GlobalBackground = Tools.ColorToWin32(value); }
         }
      }
   }
}
