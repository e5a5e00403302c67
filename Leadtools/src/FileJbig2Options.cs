using System;

namespace Leadtools
{
   /// <summary>
   /// Class that represents the <a>L_FILEJBIG2OPTIONS</a> structure
   /// </summary>
   internal class FileJbig2Options
   {

      private Byte[] _struct;

      /// <summary>
      /// Initializes an instance from the currently set options from the Codecs __JBIG2 image format
      /// </summary>
      public FileJbig2Options()
      {
         // The native helper reports the byte size of the options structure, so this buffer always
         // matches the layout the native side expects.
         int size = Ltkrn.L_CFHelperGetFileJBIG2OptionsSize();
         _struct = new Byte[size];

         // The size member is written before the options are read, so the native reader can tell
         // which structure layout the caller passed in. If it were left at zero, the native call
         // would not get the size it needs.
         Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_STRUCTSIZE, size);

         // This fills the buffer with the options that are currently in effect. Every property
         // below reads and writes this local copy only, and nothing reaches the codec until Set is
         // called.
         int status = Ltfil.L_GetJBIG2Options(_struct, (uint)size);
         // A failure status becomes an exception here, so a half-filled instance is never handed
         // to the caller.
         Lterr.CheckError(status);
      }

      /// <summary>
      /// Check if the given options in the imageFlags member is enabled
      /// </summary>
      /// <param name="flag">Flag to test</param>
      private Boolean IsImageFlagged(Ltfil.FLAG_JBIG2 flag)
      {
         // A flag counts as set only when every bit of the mask is present. This matters if a flag
         // value ever combines several bits.
         int flags = Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_IMAGEFLAGS);
         return (flags & (int)flag) == (int)flag;
      }
      /// <summary>
      /// Sset of Reset the given options in the imageFlags member
      /// </summary>
      /// <param name="flag">Flag to set or reset</param>
      /// <param name="value"><b>true</b> to set the flag, <b>false</b> to reset it</param>
      private void SetImageFlag(Ltfil.FLAG_JBIG2 flag, Boolean value)
      {
         // This is a read-modify-write of the whole flags word, so the other bits keep their
         // current values. Only the bits in the given mask change.
         int flags = Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_IMAGEFLAGS);
         // The mask is OR'ed in to set the flag and AND'ed with its complement to clear it. For
         // example, flags 0x5 with mask 0x4 cleared gives 0x1.
         if (value)
            flags |= (int)flag;
         else
            flags &= ~(int)flag;
         // The whole word is written back in one step. Two instances of this class each keep their
         // own buffer, so edits made through one are not seen by the other.
         Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_IMAGEFLAGS, flags);
      }
      /// <summary>
      /// Gets or sets a value that indicates whether to apply a typical predication technique while running an arithmetic coder
      /// </summary>
      public Boolean ImageTypicalPredictionOn
      {
         get
         {
            return IsImageFlagged(Ltfil.FLAG_JBIG2.FLAG_JBIG2_TPON);
         }
         set
         {
            // The change is kept in the local buffer and only takes effect once Set is called.
            SetImageFlag(Ltfil.FLAG_JBIG2.FLAG_JBIG2_TPON, value);
         }
      }
      /// <summary>
      /// Gets or sets an integer value that specifies a template used by the arithmetic coder during a JBIG2 image filter
      /// </summary>
      public int ImageTemplateType
      {
         get
         {
            // The template type is stored as a single byte in the structure.
            return (int)Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGETEMPLATETYPE);
         }
         set
         {
            // The cast keeps only the low 8 bits of the value, so 260 is stored as 4. Callers must
            // keep the value within a byte.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGETEMPLATETYPE, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the first reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable X1 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatX1
      {
         get
         {
            // The position is stored as one byte. The documented range is -128 to 127, and any
            // sign handling depends on the native byte reader.
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX1);
         }
         set
         {
            // The cast keeps the low 8 bits, so -1 is stored as 0xFF and 200 as 0xC8. Values
            // outside -128 to 127 are not rejected here; they wrap instead.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX1, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the first reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable Y1 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatY1
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY1);
         }
         set
         {
            // The same 8-bit truncation applies: -2 is stored as 0xFE.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY1, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the second reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable X2 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatX2
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX2);
         }
         set
         {
            // Only the low 8 bits are kept. This is the second reference pixel of the generic
            // pattern coder.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX2, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the second reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable Y2 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatY2
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY2);
         }
         set
         {
            // Only the low 8 bits are kept, so out-of-range positions wrap rather than fail.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY2, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the third reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable X3 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatX3
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX3);
         }
         set
         {
            // Only the low 8 bits are kept, and no range check is made before the value is stored.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX3, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the third reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable Y3 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatY3
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY3);
         }
         set
         {
            // Only the low 8 bits are kept, and this value is used by the encoder only.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY3, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the fourth reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable X4 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatX4
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX4);
         }
         set
         {
            // Only the low 8 bits are kept. The X and Y members are separate bytes, so each one
            // has to be set on its own.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATX4, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the fourth reference pixel of the template that is used by the JBIG2 image generic pattern coder. (During encoding only.)
      /// Variable Y4 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int ImageGbatY4
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY4);
         }
         set
         {
            // Only the low 8 bits are kept, with the same wrapping as the other position bytes.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_IMAGEGBATY4, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the quality factor that is used by the JBIG2 image generic pattern coder. Value between 0 and 3. (During encoding only.)
      /// </summary>
      public int ImageQualityFactor
      {
         get
         {
            // Unlike the template positions, this member is a full integer. The documented range
            // of 0 to 3 is not enforced here.
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_IMAGEQFACTOR);
         }
         set
         {
            // The value is stored as given, with no clamping to the documented range.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_IMAGEQFACTOR, value);
         }
      }
      /// <summary>
      /// Check if the given options in the textFlags member is enabled
      /// </summary>
      /// <param name="flag">Flag to test</param>
      private Boolean IsTextFlagged(Ltfil.FLAG_JBIG2 flag)
      {
         // The test follows the same all-bits rule as IsImageFlagged and reads the member named by
         // the constant on this line.
         int flags = Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTFLAGS);
         return (flags & (int)flag) == (int)flag;
      }
      /// <summary>
      /// Sset of Reset the given options in the textFlags member
      /// </summary>
      /// <param name="flag">Flag to set or reset</param>
      /// <param name="value"><b>true</b> to set the flag, <b>false</b> to reset it</param>
      private void SetTextFlag(Ltfil.FLAG_JBIG2 flag, Boolean value)
      {

         // This is a read-modify-write of the text flags word, so the other text flags keep their
         // values.
         int flags = Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTFLAGS);
         if (value)
            flags |= (int)flag;
         else
            flags &= ~(int)flag;
         // The updated word is stored in the local buffer only. Set must be called before it
         // applies.
         Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTFLAGS, flags);
      }
      /// <summary>
      /// Gets or sets a value that indicates whether to remove unrepeated symbols. (During encoding only.)
      /// </summary>
      public Boolean TextRemoveUnrepeatedSymbol
      {
         get
         {
            // This reads the text flags word through IsTextFlagged.
            return IsTextFlagged(Ltfil.FLAG_JBIG2.JBIG2_TEXT_REMOVEUNREPEATEDSYM);
         }
         set
         {
            // This changes one bit in the text flags word and leaves the other bits as they
            // are.
            SetTextFlag(Ltfil.FLAG_JBIG2.JBIG2_TEXT_REMOVEUNREPEATEDSYM, value);
         }
      }
      /// <summary>
      /// Gets or sets a value that indicates whether to keep all symbols. If not set, long symbols (widths &lt; 2) will removed. (During encoding only.)
      /// </summary>
      public Boolean TextKeepAllSymbols
      {
         get
         {
            // When this flag is clear, the summary says that narrow symbols are dropped during
            // encoding.
            return IsTextFlagged(Ltfil.FLAG_JBIG2.JBIG2_TEXT_KEEPALLSYM);
         }
         set
         {
            // This changes one bit in the text flags word through SetTextFlag.
            SetTextFlag(Ltfil.FLAG_JBIG2.JBIG2_TEXT_KEEPALLSYM, value);
         }
      }
      /// <summary>
      /// Gets or sets an integer value that specifies a template used by the arithmetic coder during a JBIG2 image filter
      /// </summary>
      public int TextTemplateType
      {
         get
         {
            // The text template type is stored as one byte, just like the image template type.
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTTEMPLATETYPE);
         }
         set
         {
            // The cast keeps only the low 8 bits of the value.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTTEMPLATETYPE, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the first reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable X1 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatX1
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX1);
         }
         set
         {
            // The text-coder positions are separate bytes from the image-coder positions, so
            // changing one set does not change the other.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX1, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the first reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable Y1 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatY1
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY1);
         }
         set
         {
            // Only the low 8 bits are kept, so -1 becomes 0xFF.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY1, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the second reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable X2 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatX2
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX2);
         }
         set
         {
            // Only the low 8 bits are kept, with no range check.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX2, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the second reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable Y2 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatY2
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY2);
         }
         set
         {
            // Only the low 8 bits are kept.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY2, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the third reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable X3 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatX3
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX3);
         }
         set
         {
            // Only the low 8 bits are kept.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX3, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the third reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable Y3 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatY3
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY3);
         }
         set
         {
            // Only the low 8 bits are kept.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY3, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the x-position of the fourth reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable X4 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The x-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatX4
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX4);
         }
         set
         {
            // Only the low 8 bits are kept.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATX4, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the y-position of the fourth reference pixel of the template that is used by the JBIG2 text coder. (During encoding only.)
      /// Variable Y4 of the template reference pixel
      /// </summary>
      /// <remarks>
      /// The y-position must be greater than or equal to -128 and less than or equal to 127.
      /// If the image is unloaded when this property is set, the position is set immediately. Otherwise, the position takes affect when the next file in loaded.
      /// </remarks>
      public int TextGbatY4
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY4);
         }
         set
         {
            // Only the low 8 bits are kept, and this value is used by the encoder only.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberByte(_struct, Ltkrn.FILEJBIG2OPTIONS_BYTE_MEMBERS.FILEJBIG2OPTIONS_BYTE_TEXTGBATY4, (byte)value);
         }
      }
      /// <summary>
      /// Gets or sets the minimum symbol area that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be greater than or equal to 0 and less than or equal to 255. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextMinimumSymbolArea
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMINSYMAREA);
         }
         set
         {
            // This is a full integer member. The documented range of 0 to 255 is not checked here.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMINSYMAREA, value);
         }
      }
      /// <summary>
      /// Gets or sets the minimum symbol width that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// Minimum width value of the first symbol to be extracted
      /// </summary>
      /// <remarks>
      /// The value must be greater than or equal to 0 and less than or equal to 255. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextMinimumSymbolWidth
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMINSYMWIDTH);
         }
         set
         {
            // The value is stored unchecked. It is the minimum width of the first symbol that is
            // extracted.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMINSYMWIDTH, value);
         }
      }
      /// <summary>
      /// Gets or sets the minimum symbol height that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be greater than or equal to 0 and less than or equal to 255. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextMinimumSymbolHeight
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMINSYMHEIGHT);
         }
         set
         {
            // The value is stored unchecked, with a documented range of 0 to 255.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMINSYMHEIGHT, value);
         }
      }
      /// <summary>
      /// Gets or sets the maximum symbol area that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be less than or equal to 65535. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextMaximumSymbolArea
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMAXSYMAREA);
         }
         set
         {
            // The value is stored unchecked, with a documented upper limit of 65535.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMAXSYMAREA, value);
         }
      }
      /// <summary>
      /// Gets or sets the maximum symbol width that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be less than or equal to 65535. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextMaximumSymbolWidth
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMAXSYMWIDTH);
         }
         set
         {
            // The value is stored unchecked, with a documented upper limit of 65535. For the
            // limits to make sense, it should be no smaller than the minimum width.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMAXSYMWIDTH, value);
         }
      }
      /// <summary>
      /// Gets or sets the maximum symbol height that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be less than or equal to 65535. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextMaximumSymbolHeight
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMAXSYMHEIGHT);
         }
         set
         {
            // The value is stored unchecked, with a documented upper limit of 65535.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTMAXSYMHEIGHT, value);
         }
      }
      /// <summary>
      /// Gets or sets the differential threshold that is used by the JBIG2 text coder during encoding. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be less than or equal to 255. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextDifferentialThreshold
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTDIFTHRESHOLD);
         }
         set
         {
            // The value is stored unchecked, with a documented upper limit of 255.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTDIFTHRESHOLD, value);
         }
      }
      /// <summary>
      /// Gets or sets the quality factor that is used by the JBIG2 text coder. (During encoding only.)
      /// </summary>
      /// <remarks>
      /// The value must be greater than or equal to 0 and less than or equal to 2. 
      /// If the image is unloaded when this property is set, the value is set immediately. Otherwise, the value takes affect when the next file in loaded.
      /// </remarks>
      public int TextQualityFactor
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTQFACTOR);
         }
         set
         {
            // The documented range is 0 to 2, which is narrower than the image coder's range of 0
            // to 3.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_TEXTQFACTOR, value);
         }
      }
      /// <summary>
      /// Check if the given options in the flags member is enabled
      /// </summary>
      /// <param name="flag">Flag to test</param>
      private Boolean IsFlagged(Ltfil.FLAG_JBIG2 flag)
      {
         // This reads the general flags word, which holds the segment, marker and dictionary
         // options.
         int flags = Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_FLAGS);
         return (flags & (int)flag) == (int)flag;
      }
      /// <summary>
      /// Sset of Reset the given options in the flags member
      /// </summary>
      /// <param name="flag">Flag to set or reset</param>
      /// <param name="value"><b>true</b> to set the flag, <b>false</b> to reset it</param>
      private void SetFlag(Ltfil.FLAG_JBIG2 flag, Boolean value)
      {
         // This is a read-modify-write, so the other general flags are preserved.
         int flags = Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_FLAGS);
         if (value)
            flags |= (int)flag;
         else
            flags &= ~(int)flag;
         // The word is written back to the local buffer only. The codec uses it after Set is
         // called.
         Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_FLAGS, flags);
      }

      /// <summary>
      /// Gets or sets a value that indicates whether to remove the marker
      /// </summary>
      public Boolean RemoveMarker
      {
         get
         {
            return IsFlagged(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_MARKER);
         }
         set
         {
            // This changes one bit in the general flags word.
            SetFlag(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_MARKER, value);
         }
      }

      /// <summary>
      /// Gets or sets a value that indicates whether to remove header segment
      /// </summary>
      public Boolean RemoveHeaderSegment
      {
         get
         {
            return IsFlagged(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_HEADER_SEGMENT);
         }
         set
         {
            // This changes one bit in the general flags word.
            SetFlag(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_HEADER_SEGMENT, value);
         }
      }
      /// <summary>
      /// Gets or sets a value that indicates whether to remove EOP segment. (During encoding only.)
      /// </summary>
      public Boolean RemoveEopSegment
      {
         get
         {
            return IsFlagged(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_EOP_SEGMENT);
         }
         set
         {
            // This changes one bit and only affects encoding.
            SetFlag(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_EOP_SEGMENT, value);
         }
      }
      /// <summary>
      /// Gets or sets a value that indicates whether to remove EOF segment. (During encoding only.)
      /// </summary>
      public Boolean RemoveEofSegment
      {
         get
         {
            return IsFlagged(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_EOF_SEGMENT);
         }
         set
         {
            // This changes one bit and only affects encoding.
            SetFlag(Ltfil.FLAG_JBIG2.FLAG_JBIG2_REMOVE_EOF_SEGMENT, value);
         }
      }
      /// <summary>
      /// Gets or sets a value that indicates whether to make the image as a dictionary. (During encoding only.)
      /// </summary>
      public Boolean EnableDictionary
      {
         get
         {
            return IsFlagged(Ltfil.FLAG_JBIG2.JBIG2_ENABLE_DICTIONARY);
         }
         set
         {
            // This changes one bit and only affects encoding.
            SetFlag(Ltfil.FLAG_JBIG2.JBIG2_ENABLE_DICTIONARY, value);
         }
      }

      /// <summary>
      /// Gets or sets the xResolution. (During decoding only.)
      /// </summary>
      public int XResolution
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_XRESOLUTION);
         }
         set
         {
            // The value is stored as a full integer and is used when decoding.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_XRESOLUTION, value);
         }
      }
      /// <summary>
      /// Gets or sets the yResolution. (During decoding only.)
      /// </summary>
      public int YResolution
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_YRESOLUTION);
         }
         set
         {
            // The value is stored as a full integer and is used when decoding.
            Ltkrn.L_CFHelperSetFileJBIG2OptionsMemberInt(_struct, Ltkrn.FILEJBIG2OPTIONS_INT_MEMBERS.FILEJBIG2OPTIONS_INT_YRESOLUTION, value);
         }
      }
      /// <summary>
      /// Set the current format options to the format options specified in this instance
      /// </summary>
      /// <remarks>
      /// This function will apply the given options for the next loaded or saved JBIG2 image
      /// </remarks>
      public void Set()
      {

         // The whole local buffer is pushed to the codec, including any members that were never
         // edited, which still hold the values read in the constructor. The settings apply to the
         // next JBIG2 load or save.
         int status = Ltfil.L_SetJBIG2Options(_struct);
         // A failure status becomes an exception. If that happens, the options in effect are not
         // assumed to have changed.
         Lterr.CheckError(status);
      }

   }
}
