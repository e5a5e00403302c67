/*
 * Keeps a byte buffer of the size reported by Ltkrn.L_CFHelperGetFileJ2KOptionsSize and gives
 * typed access to the fields inside it. Each property reads or writes one field through an Ltkrn
 * helper, chosen by a FILEJ2KOPTIONS_INT_MEMBERS or FILEJ2KOPTIONS_FLOAT_MEMBERS value. The
 * constructor fills the buffer through Ltfil.L_GetJ2KOptions, and Reset refills it through
 * Ltfil.L_GetDefaultJ2KOptions. Property setters change only this local buffer; nothing reaches
 * Ltfil until Set passes the buffer to Ltfil.L_SetJ2KOptions. The call order is: construct or
 * Reset, then change properties, then Set.
 */
namespace Leadtools
{
   using System;   
   using System.Runtime.InteropServices;
   using Leadtools;


   /// <summary>
   /// Each instance owns its own buffer, so two instances never share state. Changes made on one
   /// are not seen by the other until one of them is applied with Set and the other is rebuilt or
   /// Reset.
   /// </summary>
   internal class FileJ2kOptions
   {
      /// <summary>
      /// This buffer is the only state the class holds. Every property is a view into it rather
      /// than a cached copy, so a getter always shows the latest value set on this instance.
      /// </summary>
      byte[] _struct;
      /// <summary>
      /// Builds the buffer in the same steps as Reset but fills it through L_GetJ2KOptions instead
      /// of L_GetDefaultJ2KOptions. A new instance therefore starts from the options Ltfil
      /// currently holds, not from its defaults.
      /// </summary>
      public FileJ2kOptions()
      {
         // The buffer size comes from the helper at run time rather than from a managed struct
         // definition, so this class never hard-codes the layout.
         Int32 len = Ltkrn.L_CFHelperGetFileJ2KOptionsSize();
         _struct  = new Byte[len];
         // STRUCTSIZE is written into the buffer before the fill call, so the buffer carries its
         // own length along with the explicit length argument on the next line.
         Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.STRUCTSIZE, len);
         // The byte length is passed as an unsigned value. The result code goes to
         // Lterr.CheckError before the constructor returns.
         Int32 retCode = Ltfil.L_GetJ2KOptions(_struct, (UInt32) len);
         Lterr.CheckError(retCode);
      }

      /// <summary>
      /// Every Boolean property below uses this encoding: the setter writes 1 or 0, and the getter
      /// treats any nonzero value as true. A stored 2, for example, reads back as true.
      /// </summary>
      public Boolean UseColorTransform
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USECOLORTRANSFORM) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USECOLORTRANSFORM, value ? 1 : 0); }
      }

      public Boolean DerivedQuantization
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DERIVEDQUANTIZATION) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DERIVEDQUANTIZATION, value ? 1 : 0); }
      }

      /// <summary>
      /// The casts in both directions do no range checking, so an integer with no matching
      /// J2KCOMPRESSIONCONTROL member passes through unchanged.
      /// </summary>
      public Ltfil.J2KCOMPRESSIONCONTROL CompressionControl
      {
         get { return (Ltfil.J2KCOMPRESSIONCONTROL) Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.COMPRESSIONCONTROL); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.COMPRESSIONCONTROL, (Int32) value); }
      }

      /// <summary>
      /// Float fields move as raw bytes. BitConverter uses the machine's byte order on both the
      /// read and the write, so a value survives a round trip unchanged.
      /// </summary>
      public Single CompressionRatio
      {
         get
         {
            // Marshal.SizeOf(typeof(Single)) is 4, so the helper receives a 4-byte array to fill,
            // and ToSingle decodes it starting at offset 0.
            byte[] bytes = new byte[Marshal.SizeOf(typeof(Single))];
            Ltkrn.L_CFHelperGetFileJ2KOptionsMemberFloat(_struct, Ltkrn.FILEJ2KOPTIONS_FLOAT_MEMBERS.COMPRESSIONRATIO, bytes);
            return BitConverter.ToSingle(bytes, 0);
         }

         set
         {
            // GetBytes yields the 4 bytes of the float. For example, 20.0f is passed as its IEEE
            // single-precision bytes, not as a rounded integer.
            Byte[] bytes = BitConverter.GetBytes(value);
            Ltkrn.L_CFHelperSetFileJ2KOptionsMemberFloat(_struct, Ltkrn.FILEJ2KOPTIONS_FLOAT_MEMBERS.COMPRESSIONRATIO, bytes);
         }
      }

      public Int32 TargetFileSize
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.TARGETFILESIZE); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.TARGETFILESIZE, value); }
      }

      public Int32 XOsiz
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.XOSIZ); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.XOSIZ, value); }
      }

      public Int32 YOsiz
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.YOSIZ); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.YOSIZ, value); }
      }

      public Int32 XTsiz
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.XTSIZ); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.XTSIZ, value); }
      }

      public Int32 YTsiz
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.YTSIZ); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.YTSIZ, value); }
      }

      public Int32 XTOsiz
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.XTOSIZ); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.XTOSIZ, value); }
      }

      public Int32 YTOsiz
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.YTOSIZ); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.YTOSIZ, value); }
      }

      /// <summary>
      /// The value is handled as a whole array, so writing to an element of the returned array does
      /// not change the buffer. To change one entry, read the array, modify it, and assign it back.
      /// </summary>
      public Int32[] XRsiz
      {
         get
         {
            // A new 3-element array is allocated on every read, so each caller gets its own copy.
            Int32[] array = new Int32[3];
            Ltkrn.L_CFHelperGetFileJ2KOptionsXRsiz(_struct, array);
            return array;
         }

         set
         {
            // A null array or one with fewer than 3 entries is rejected before the helper is
            // called. A longer array is accepted and handed to the helper as is.
            if (value == null || value.Length < 3)
               throw new ArgumentException();

            Ltkrn.L_CFHelperSetFileJ2KOptionsXRsiz(_struct, value);
         }
      }

      /// <summary>
      /// Works the same way as XRsiz: a fresh 3-element copy on read, and at least 3 entries
      /// required on write.
      /// </summary>
      public Int32[] YRsiz
      {
         get
         {
            Int32[] array = new Int32[3];
            Ltkrn.L_CFHelperGetFileJ2KOptionsYRsiz(_struct, array);
            return array;
         }

         set
         {
            if (value == null || value.Length < 3)
               throw new ArgumentException();

            Ltkrn.L_CFHelperSetFileJ2KOptionsYRsiz(_struct, value);
         }
      }

      /// <summary>
      /// Like the other Int32 properties, this one stores the value as given, with no range check
      /// on the managed side.
      /// </summary>
      public Int32 DecompLevel
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DECOMPLEVEL); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DECOMPLEVEL, value); }
      }

      public Int32 ProgressOrder
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.PROGRESSORDER); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.PROGRESSORDER, value); }
      }


      public Int32 CodBlockWidth
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.CODBLOCKWIDTH); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.CODBLOCKWIDTH, value); }
      }

      public Int32 CodBlockHeight
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.CODBLOCKHEIGHT); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.CODBLOCKHEIGHT, value); }
      }

      public Boolean SelectiveAcBypass
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.SELECTIVEACBYPASS) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.SELECTIVEACBYPASS, value ? 1 : 0); }
      }

      public Boolean ResetContextOnBoundaries
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.RESETCONTEXTONBOUNDARIES) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.RESETCONTEXTONBOUNDARIES, value ? 1 : 0); }
      }

      public Boolean TerminationOnEachPass
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.TERMINATIONONEACHPASS) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.TERMINATIONONEACHPASS, value ? 1 : 0); }
      }

      public Boolean VerticallyCausalContext
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.VERTICALLYCAUSALCONTEXT) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.VERTICALLYCAUSALCONTEXT, value ? 1 : 0); }
      }

      public Boolean PredictableTermination
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.PREDICTABLETERMINATION) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.PREDICTABLETERMINATION, value ? 1 : 0); }
      }

      public Boolean ErrorResilienceSymbol
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ERRORRESILIENCESYMBOL) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ERRORRESILIENCESYMBOL, value ? 1 : 0); }
      }

      public Int32 GuardBits
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.GUARDBITS); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.GUARDBITS, value); }
      }

      public Int32 DerivedBaseMantissa
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DERIVEDBASEMANTISSA); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DERIVEDBASEMANTISSA, value); }
      }

      public Int32 DerivedBaseExponent
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DERIVEDBASEEXPONENT); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.DERIVEDBASEEXPONENT, value); }
      }

      public Boolean UseSopMarker
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USESOPMARKER) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USESOPMARKER, value ? 1 : 0); }
      }

      public Boolean UseEphMarker
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USEEPHMARKER) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USEEPHMARKER, value ? 1 : 0); }
      }

      /// <summary>
      /// The cast does not check the value, so any Int32 maps to a J2KREGIONOFINTEREST value and
      /// back without validation.
      /// </summary>
      public Ltfil.J2KREGIONOFINTEREST RegionOfInterest
      {
         get { return (Ltfil.J2KREGIONOFINTEREST) Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ROICONTROL); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ROICONTROL, (Int32) value); }
      }

      /// <summary>
      /// This flag is stored separately from RegionOfInterest, RegionOfInterestWeight and
      /// RegionOfInterestRectangle. Setting any of those does not change this flag.
      /// </summary>
      public Boolean UseRegionOfInterest
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USEROI) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.USEROI, value ? 1 : 0); }
      }

      /// <summary>
      /// Uses the same 4-byte BitConverter round trip as CompressionRatio, under the ROIWEIGHT
      /// float member.
      /// </summary>
      public Single RegionOfInterestWeight
      {
         get
         {
            Byte[] bytes = new Byte[Marshal.SizeOf(typeof(Single))];
            Ltkrn.L_CFHelperGetFileJ2KOptionsMemberFloat(_struct, Ltkrn.FILEJ2KOPTIONS_FLOAT_MEMBERS.ROIWEIGHT, bytes);
            return BitConverter.ToSingle(bytes, 0);
         }

         set
         {
            Byte[] bytes = BitConverter.GetBytes(value);
            Ltkrn.L_CFHelperSetFileJ2KOptionsMemberFloat(_struct, Ltkrn.FILEJ2KOPTIONS_FLOAT_MEMBERS.ROIWEIGHT, bytes);
         }
      }
      /// <summary>
      /// The getter builds a new RECT and hands it to the ROI helper, which fills it. The setter
      /// passes the given RECT straight to the helper, with no managed check.
      /// </summary>
      public Leadtools.Windows.RECT RegionOfInterestRectangle
      {
         get
         {
            Windows.RECT rect = new Windows.RECT();
            Ltkrn.L_CFHelperGetFileJ2KOptionsROI(_struct, rect);
            return rect;
         }

         set
         {
            Ltkrn.L_CFHelperSetFileJ2KOptionsROI(_struct, value);
         }
      }

      public Boolean LosslessAlphaChannel
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ALPHACHANNELLOSSLESS) != 0; }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ALPHACHANNELLOSSLESS, value ? 1 : 0); }
      }

      /// <summary>
      /// This value is stored apart from LosslessAlphaChannel, and the managed side does not check
      /// how the two relate.
      /// </summary>
      public Int32 AlphaChannelActiveBits
      {
         get { return Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ALPHACHANNELACTIVEBITS); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.ALPHACHANNELACTIVEBITS, value); }
      }

      /// <summary>
      /// Like the other enum-typed properties, this one casts the stored integer without
      /// validation.
      /// </summary>
      public Ltfil.J2KPRECINCTSIZE PrecinctSize
      {
         get { return (Ltfil.J2KPRECINCTSIZE) Ltkrn.L_CFHelperGetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.PRECINCTSIZE); }

         set { Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.PRECINCTSIZE, (Int32) value); }
      }

      /// <summary>
      /// All property changes take effect only here, when the whole buffer is passed to
      /// L_SetJ2KOptions. If Set is not called, the changes are lost when the instance is
      /// discarded.
      /// </summary>
      public void Set()
      {
         // Only the buffer is passed, with no length argument. The length travels inside the
         // buffer through the STRUCTSIZE field written when the buffer was created.
         Int32 retCode = Ltfil.L_SetJ2KOptions(_struct);
         Lterr.CheckError(retCode);
      }


      /// <summary>
      /// Replaces the buffer instead of clearing it in place. Any property changes not yet applied
      /// with Set are discarded, and later reads show the values from L_GetDefaultJ2KOptions.
      /// </summary>
      public void Reset()
      {
         Int32 len = Ltkrn.L_CFHelperGetFileJ2KOptionsSize();
         // The size is queried again rather than reusing the old buffer's length, so the new
         // buffer always matches the size the helper reports now.
         _struct = new Byte[len];
         Ltkrn.L_CFHelperSetFileJ2KOptionsMemberInt(_struct, Ltkrn.FILEJ2KOPTIONS_INT_MEMBERS.STRUCTSIZE, len);
         // Follows the constructor's sequence: STRUCTSIZE is set first, then the fill call gets
         // the length, and its result code goes to Lterr.CheckError.
         Int32 retCode = Ltfil.L_GetDefaultJ2KOptions(_struct, (UInt32) len);
         Lterr.CheckError(retCode);
      }


   }
}
