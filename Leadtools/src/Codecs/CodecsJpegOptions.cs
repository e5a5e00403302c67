using System;
using Ltfil = Leadtools.Ltfil;

namespace Leadtools.Codecs
{
   /// <summary>
   /// A class to support JPEG codec options.
   /// </summary> 
   /// <example>This example loads a JPEG image in progressive mode, and saves it back in non-progressive mode. 
   ///    <code>RasterCodecs codecs = new RasterCodecs();
   ///    codecs.Options.Jpeg.Load.DecodeProgressive = true;
   ///    RasterImage image = codecs.Load(@"C:\LEADTOOLS16\Images\progres.jpg");
   ///    codecs.Options.Jpeg.Load.DecodeProgressive = false;
   ///    codecs.Save(image, @"C:\LEADTOOLS16\Images\notprogres.jpg", RasterImageFormat.Jpeg, 0);</code>
   /// </example>
   public class CodecsJpegOptions
   {
      CodecsOptions _owner;
      CodecsJpegLoadOptions _load;
      CodecsJpegSaveOptions _save;

      /// <summary>
      /// The load and save option objects are created once here and share this container as their
      /// owner.
      /// </summary>
      internal CodecsJpegOptions(CodecsOptions owner)
      {
         _owner = owner;
         _load = new CodecsJpegLoadOptions(this);
         _save = new CodecsJpegSaveOptions(this);
      }

      internal CodecsOptions Owner
      {
         get { return _owner; }
      }

      /// <summary>
      /// Load options.
      /// </summary>
      public CodecsJpegLoadOptions Load
      {
         get { return _load; }
      }

      /// <summary>
      /// Save options.
      /// </summary>
      public CodecsJpegSaveOptions Save
      {
         get { return _save; }
      }

      /// <summary>
      /// A class to support loading JPEG and JPEG 2000 images.
      /// </summary>
      public class CodecsJpegLoadOptions
      {
         CodecsJpegOptions _owner;

         internal CodecsJpegLoadOptions(CodecsJpegOptions owner)
         {
            _owner = owner;
         }

         /// <summary>
         /// Load JPEG images without utilizing available hardware MMX instructions.
         /// </summary>
         public bool DisableMmx
         {
            get
            {
               // The load flags live in the shared CodecsOptions, so this setting is held there
               // and not in this object.
               return _owner.Owner.IsFlagged(Ltfil.LoadOptionsFlags.ELO_DISABLEMMX);
            }

            set
            {
               // Only this one flag is changed; any other load flags held by the owner keep their
               // values.
               _owner.Owner.SetFlag(Ltfil.LoadOptionsFlags.ELO_DISABLEMMX, value);
            }
         }

         /// <summary>
         /// Load JPEG images without utilizing the available Pentium III instruction set.
         /// </summary>
         public bool DisableP3
         {
            get
            {
               // Kept separately from the save DisableP3 flag: this uses the load flag set, and
               // the save property uses the save flag set.
               return _owner.Owner.IsFlagged(Ltfil.LoadOptionsFlags.ELO_DISABLEP3);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.LoadOptionsFlags.ELO_DISABLEP3, value);
            }
         }

         /// <summary>
         /// Force loeading of CMYK JPEG images with CIELab color fidelity in the saved file.
         /// </summary>
         public bool ForceCieLab
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.LoadOptionsFlags.ELO_FORCECIELAB);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.LoadOptionsFlags.ELO_FORCECIELAB, value);
            }
         }

         /// <summary>
         /// Use bad JPEG predictor.
         /// </summary>
         public bool UseBadJpegPredictor
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.LoadOptionsFlags.ELO_USEBADJPEGPREDICTOR);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.LoadOptionsFlags.ELO_USEBADJPEGPREDICTOR, value);
            }
         }

         /// <summary>
         /// Force uncompression of color JPEG files into RGB format.
         /// </summary>
         public bool ForceRgbFile
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.LoadOptionsFlags.ELO_FORCERGBFILE);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.LoadOptionsFlags.ELO_FORCERGBFILE, value);
            }
         }
      }

      /// <summary>
      /// A class to support saving JPEG images.
      /// </summary>
      public class CodecsJpegSaveOptions
      {
         CodecsJpegOptions _owner;
         int _qualityFactor;
         CodecsCmpQualityFactorPredefined _cmpQualityFactorPredefined;

         /// <summary>
         /// These defaults are applied when the object is built; the last four go straight into the
         /// owner's shared SaveFileOption.
         /// </summary>
         internal CodecsJpegSaveOptions(CodecsJpegOptions owner)
         {
            _owner = owner;
            // Starts at 2, the lowest compression the QualityFactor setter accepts, and not at 0,
            // so CmpQualityFactorPredefined is ignored until QualityFactor is set to 0.
            _qualityFactor = 2;
            // Only takes effect once QualityFactor is 0.
            _cmpQualityFactorPredefined = CodecsCmpQualityFactorPredefined.Custom;

            // Passes is set through its property, so building this object overwrites whatever
            // Passes value SaveFileOption already held.
            Passes = 0;
            // The stamp width, height and bits per pixel are also written to the shared
            // SaveFileOption when this object is built.
            StampWidth = 120;
            StampHeight = 120;
            StampBitsPerPixel = 8;
         }

         /// <summary>
         /// The JPEG quality factor. 
         /// </summary>
         /// <remarks> 
         /// <b>Valid Values:</b>
         /// 2  excellent quality
         /// 25 good quality
         /// 50 fair quality
         /// 75 poor quality
         /// 255 worst quality
         /// <para>
         /// The .JPG format accepts a quality factor number between 2 and 255.
         /// The number 2 represents the least compression while 255 represents 
         /// the maximum compression. The higher the compression, the poorer 
         /// the image quality.
         /// </para>
         /// <para>
         /// The QualityFactor can also be 0, in which case the codecs uses the  
         /// CmpQualityFactorPredefined setting instead.
         /// </para>
         /// </remarks>
         public int QualityFactor
         {
            get
            {
               return _qualityFactor;
            }

            set
            {
               // 0 is allowed as a special value. Anything else must be between 2 and 255
               // inclusive, so 1, 256 and negative values throw, and the stored value stays as it
               // was.
               if (value != 0 && (value < 2 || value > 255))
                  throw new ArgumentOutOfRangeException();
               _qualityFactor = value;
            }
         }

         /// <summary>
         /// Quality factor predefined option
         /// </summary>
         /// <remarks>
         /// This option is only used when the QualityFactor property is equal to 0
         /// </remarks>
         public CodecsCmpQualityFactorPredefined CmpQualityFactorPredefined
         {
            get
            {
               return _cmpQualityFactorPredefined;
            }

            set
            {
               _cmpQualityFactorPredefined = value;
            }
         }

         /// <summary>
         /// Whether the saved JPEG stamp will use the color model or the bitmap format of the JPEG image.
         /// </summary>
         public bool YccStamp
         {
            get
            {
               // The save flags are held by the shared CodecsOptions, just like the load flags.
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_YCCSTAMP);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_YCCSTAMP, value);
            }
         }

         /// <summary>
         /// Whether to use the file to create a JPEG stamp or a memory buffer.
         /// </summary>
         public bool JpegStamp
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_JPEGSTAMP);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_JPEGSTAMP, value);
            }
         }

         /// <summary>
         /// Save the JPEG image with the stamp.
         /// </summary>
         public bool SaveWithStamp
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_SAVEWITHSTAMP);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_SAVEWITHSTAMP, value);
            }
         }

         /// <summary>
         /// Create the JPEG stamp with a fixed palette.
         /// </summary>
         public bool FixedPaletteStamp
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_FIXEDPALETTESTAMP);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_FIXEDPALETTESTAMP, value);
            }
         }

         /// <summary>
         /// Save the JPEG without embedding the time stamp that identifies when the file was saved
         /// </summary>
         public bool SaveWithoutTimeStamp
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_WITHOUTTIMESTAMP);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_WITHOUTTIMESTAMP, value);
            }
         }

         /// <summary>
         /// Width of the saved JPEG stamp.
         /// </summary>
         public int StampWidth
         {
            get
            {
               // Read directly from the owner's SaveFileOption, so any other code that changes it
               // will show up here.
               return _owner.Owner.SaveFileOption.StampWidth;
            }

            set
            {
               // No range check is done here; the value goes straight into SaveFileOption.
               _owner.Owner.SaveFileOption.StampWidth = value;
            }
         }

         /// <summary>
         /// Height of the saved JPEG stamp.
         /// </summary>
         public int StampHeight
         {
            get
            {
               return _owner.Owner.SaveFileOption.StampHeight;
            }

            set
            {
               _owner.Owner.SaveFileOption.StampHeight = value;
            }
         }

         /// <summary>
         /// BitsPerPixel of the saved JPEG stamp.
         /// </summary>
         public int StampBitsPerPixel
         {
            get
            {
               // Maps to the field named StampBits, not StampBitsPerPixel.
               return _owner.Owner.SaveFileOption.StampBits;
            }

            set
            {
               _owner.Owner.SaveFileOption.StampBits = value;
            }
         }


         /// <summary>
         /// Save JPEG images without utilizing available hardware MMX instructions.
         /// </summary>
         public bool DisableMmx
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_DISABLEMMX);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_DISABLEMMX, value);
            }
         }

         /// <summary>
         /// Save the file with the old JTIF format.
         /// </summary>
         public bool SaveOldJtif
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_SAVEOLDJTIF);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_SAVEOLDJTIF, value);
            }
         }

         /// <summary>
         /// Save a JPEG images without utilizing the available Pentium III instruction set.
         /// </summary>
         public bool DisableP3
         {
            get
            {
               return _owner.Owner.IsFlagged(Ltfil.SaveOptionsFlags.ESO_DISABLEP3);
            }

            set
            {
               _owner.Owner.SetFlag(Ltfil.SaveOptionsFlags.ESO_DISABLEP3, value);
            }
         }

         /// <summary>
         /// The number of progressive scans when saving to JPEG 2000 or TIFFJ.
         /// </summary>
         /// <remarks>
         /// This property can be used to speed up the operation of a progressive compression, 
         /// by skipping coding passes. As a rule of thumb, each pass skipped equates to a
         /// doubling of the compression speed, with a cost in terms of image detail. 
         /// The combination of the Passes property and the ROI Code removes a lot of extra overhead.
         /// <para>
         /// The value zero (0) indicates that all passes are done.
         /// </para>
         /// </remarks>
         public int Passes
         {
            // Saved in the shared SaveFileOption. The constructor resets it to 0 when this object
            // is built.
            get { return _owner.Owner.SaveFileOption.Passes; }
            set { _owner.Owner.SaveFileOption.Passes = value; }
         }
      }
   }
}
