using Leadtools;

namespace Leadtools.Codecs
{
   /// <summary>
   /// The load and save settings of one RasterCodecs: the native load and save option structures,
   /// the load and save flags, and the options of each codec, which keep their flags here.
   /// </summary>
   public class CodecsOptions
   {
      Ltfil.LOADFILEOPTION _loadFileOption;
      SaveFileOption _saveFileOption;
      Ltfil.LoadFileFlags _loadFlags;
      Ltfil.SaveFileFlags _saveFlags;
      CodecsLoadOptions _load;
      CodecsJpegOptions _jpeg;
      CodecsGifOptions _gif;
      CodecsJpeg2000Options _jpeg2000;
      CodecsAbcOptions _abc;
      CodecsJbig2Options _jbig2;

      internal CodecsOptions()
      {
         _loadFileOption = new Ltfil.LOADFILEOPTION();
         // The save options start from the library defaults; the codec options below then write
         // their own defaults into them.
         _saveFileOption = new SaveFileOption();
         _saveFileOption.Reset();
         _loadFlags = Ltfil.LoadFileFlags.None;
         _saveFlags = Ltfil.SaveFileFlags.None;
         _load = new CodecsLoadOptions();
         _jpeg = new CodecsJpegOptions(this);
         _gif = new CodecsGifOptions(this);
         _jpeg2000 = new CodecsJpeg2000Options(this);
         _abc = new CodecsAbcOptions(this);
         _jbig2 = new CodecsJbig2Options(this);
      }

      internal Ltfil.LOADFILEOPTION LoadFileOption
      {
         get { return _loadFileOption; }
      }

      internal SaveFileOption SaveFileOption
      {
         get { return _saveFileOption; }
      }

      internal Ltfil.LoadFileFlags LoadFlags
      {
         get { return _loadFlags; }
         set { _loadFlags = value; }
      }

      internal Ltfil.SaveFileFlags SaveFlags
      {
         get { return _saveFlags; }
      }

      public CodecsLoadOptions Load
      {
         get { return _load; }
      }

      /// <summary>
      /// Load option flags live in the native load options' Flags.
      /// </summary>
      internal bool IsFlagged(Ltfil.LoadOptionsFlags flag)
      {
         return (_loadFileOption.Flags & (uint)flag) == (uint)flag;
      }

      internal void SetFlag(Ltfil.LoadOptionsFlags flag, bool value)
      {
         if (value)
            _loadFileOption.Flags |= (uint)flag;
         else
            _loadFileOption.Flags &= ~(uint)flag;
      }

      /// <summary>
      /// Save option flags live in the native save options' Flags.
      /// </summary>
      internal bool IsFlagged(Ltfil.SaveOptionsFlags flag)
      {
         return (_saveFileOption.Flags & (int)flag) == (int)flag;
      }

      internal void SetFlag(Ltfil.SaveOptionsFlags flag, bool value)
      {
         if (value)
            _saveFileOption.Flags |= (int)flag;
         else
            _saveFileOption.Flags &= ~(int)flag;
      }

      /// <summary>
      /// The quality factor passed to the native save for this format: the ABC quality for the
      /// ABC formats, otherwise the JPEG quality factor, or its predefined CMP quality when it is 0.
      /// </summary>
      internal int GetRealQualityFactor(RasterImageFormat format)
      {
         if (format == RasterImageFormat.Abc || format == RasterImageFormat.TifAbc)
            return (int)_abc.Save.QualityFactor;
         if (_jpeg.Save.QualityFactor == 0)
            return (int)_jpeg.Save.CmpQualityFactorPredefined;
         return _jpeg.Save.QualityFactor;
      }
   }
}
