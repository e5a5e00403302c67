/*
 * Keeps a native save-options structure as a managed byte array and reads or writes its integer
 * fields through native helper calls, so no field value is cached on the managed side. The native
 * library reports the structure size, and that size is written into the buffer's own size field
 * when a buffer is made. The parameterless constructor leaves every other field zero, as a new
 * array holds it, while Reset also asks the native library for default options. StructBuffer hands
 * the same array to native calls, and FillGlobalPalette moves the palette between the buffer and
 * an unmanaged pointer.
 */
using System;

namespace Leadtools
{
   /// <summary>
   /// Managed wrapper around the native save file options buffer.
   /// </summary>
   internal class SaveFileOption
   {
      /// <summary>
      /// Raw bytes of the native structure; every property reads and writes straight into this
      /// array, and Reset swaps in a new one.
      /// </summary>
      private byte[] _struct;

      /// <summary>
      /// Builds a zero-filled buffer of the native size with only the size field set; use Reset
      /// when the native defaults are wanted.
      /// </summary>
      public SaveFileOption()
      {
         int size = Ltkrn.L_CFHelperGetSaveFileOptionSize();
         _struct = new byte[size];
         // The size field is stamped so the buffer carries its own length, for example a reported
         // size of 100 stores 100 in the STRUCTSIZE member.
         Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STRUCTSIZE, size);
      }

      /// <summary>
      /// Adopts the caller's array by reference, so later property writes change that same array;
      /// it must already be laid out as the native structure.
      /// </summary>
      public SaveFileOption(byte[] options)
      {
         _struct = options;
      }

      /// <summary>
      /// Setting this changes only the stored size field; the array length stays what it was when
      /// the buffer was created.
      /// </summary>
      public int StructSize
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STRUCTSIZE);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STRUCTSIZE, value);
         }
      }

      /// <summary>
      /// Each integer property is a pass-through: the getter asks the native helper for the member
      /// named by the enum value, and the setter writes it back at once.
      /// </summary>
      public int Reserved1
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.RESERVED1);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.RESERVED1, value);
         }
      }

      public int Reserved2
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.RESERVED2);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.RESERVED2, value);
         }
      }

      public int Flags
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.FLAGS);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.FLAGS, value);
         }
      }

      public int Passes
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PASSES);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PASSES, value);
         }
      }

      public int PageNumber
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PAGENUMBER);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PAGENUMBER, value);
         }
      }

      public int GlobalWidth
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALWIDTH);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALWIDTH, value);
         }
      }

      public int GlobalHeight
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALHEIGHT);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALHEIGHT, value);
         }
      }

      public int GlobalLoop
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALLOOP);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALLOOP, value);
         }
      }

      public int GlobalBackground
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALBACKGROUND);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.GLOBALBACKGROUND, value);
         }
      }

      public int StampWidth
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STAMPWIDTH);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STAMPWIDTH, value);
         }
      }

      public int StampHeight
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STAMPHEIGHT);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STAMPHEIGHT, value);
         }
      }

      public int StampBits
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STAMPBITS);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STAMPBITS, value);
         }
      }

      public int Ifd
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.IFD);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.IFD, value);
         }
      }

      /// <summary>
      /// The stored integer is cast to the enum and back with no range check, so a value outside
      /// the named members comes back as an unnamed enum value.
      /// </summary>
      public Ltfil.PHOTMTRICINTERP PhotometricInterpretation
      {
         get
         {
            return (Ltfil.PHOTMTRICINTERP)Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PHOTOMETRICINTERPRETATION);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PHOTOMETRICINTERPRETATION, (int)value);
         }
      }

      public int TileWidth
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.TILEWIDTH);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.TILEWIDTH, value);
         }
      }

      public int TileHeight
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.TILEHEIGHT);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.TILEHEIGHT, value);
         }
      }

      public int Flags2
      {
         get
         {
            return Ltkrn.L_CFHelperGetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.FLAGS2);
         }
         set
         {
            Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.FLAGS2, value);
         }
      }

      /// <summary>
      /// Returns the live array rather than a copy, so it shows later property writes; after Reset
      /// it is no longer the array in use.
      /// </summary>
      public byte[] StructBuffer
      {
         get
         {
            return _struct;
         }
      }

      /// <summary>
      /// Recreates the buffer and fills it with the default save options.
      /// </summary>
      public void Reset()
      {
         // Repeats the constructor's sizing and size stamp on a fresh array, because the native
         // default fill is given that array and its length.
         int size = Ltkrn.L_CFHelperGetSaveFileOptionSize();
         _struct = new byte[size];
         Ltkrn.L_CFHelperSetSaveFileOptionMemberInt(_struct, Ltkrn.SAVEFILEOPTION_INT_MEMBERS.STRUCTSIZE, size);
         int ret = Ltfil.L_GetDefaultSaveFileOption(_struct, (uint)size);
         // If the check reports a failure, _struct already refers to the new array, holding the
         // size field and whatever the native fill left.
         Lterr.CheckError(ret);
      }

      public void FillGlobalPalette(IntPtr ptr, bool forInput)
      {
         // True calls the get helper and false the set helper, both given this buffer and the
         // unmanaged pointer, which the caller must supply valid for the call.
         if (forInput)
            Ltkrn.L_CFHelperGetSaveFileOptionGlobalPalette(_struct, ptr);
         else
            Ltkrn.L_CFHelperSetSaveFileOptionGlobalPalette(_struct, ptr);
      }
   }
}
