using System;
using Ltfil = Leadtools.Ltfil;

namespace Leadtools.Codecs
{
   /// <summary>
   /// A container class for JPEG 2000 codec options.
   /// </summary>
   public class CodecsJpeg2000Options
   {
      CodecsOptions _owner;
      CodecsJpeg2000LoadOptions _load;
      CodecsJpeg2000SaveOptions _save;

      /// <summary>
      /// The load and save objects are created once and keep this container as their owner.
      /// </summary>
      internal CodecsJpeg2000Options(CodecsOptions owner)
      {
         _owner = owner;
         _load = new CodecsJpeg2000LoadOptions(this);
         _save = new CodecsJpeg2000SaveOptions(this);
      }

      internal CodecsOptions Owner
      {
         get { return _owner; }
      }

      /// <summary>
      /// Load options.
      /// </summary>
      public CodecsJpeg2000LoadOptions Load
      {
         get { return _load; }
      }

      /// <summary>
      /// Save options.
      /// </summary>
      public CodecsJpeg2000SaveOptions Save
      {
         get { return _save; }
      }

      /// <summary>
      /// A class to support loading JPEG and JPEG 2000 images.
      /// </summary>
      public class CodecsJpeg2000LoadOptions
      {
         CodecsJpeg2000Options _owner;

         internal CodecsJpeg2000LoadOptions(CodecsJpeg2000Options owner)
         {
            _owner = owner;
         }

         /// <summary>
         /// Gets and sets the scale down factor for loading JPEG 2000 images. 
         /// </summary>
         /// <remarks>
         /// The size in this property represents the divider that is used to scale the image.
         /// For example, assume an image is 1024x768. Setting this property to 256x192 
         /// loads it scaled down 4 times: 256x192.
         /// You can also use values such as 768x576 or 423x317 to scale down the image.
         /// To calculate the dimensions of the image when it is loaded using the size in this property, 
         /// use the formula <b>Width = ImageWidth / SizeWidth, Height = ImageHeight / SizeHeight.</b>
         /// <para>
         /// This property is read/write.
         /// </para>
         /// </remarks>
         /// <returns>
         /// the actual size of the image as loaded. Note, it will usually be slightly 
         /// larger than the size specified in this property.
         /// </returns>
         public System.Drawing.Size Jp2Resolution
         {
            // Each resolution property is stored per format in the owner's Load options. Jp2, J2k
            // and Cmw are kept apart, so setting one does not change the others.
            get { return _owner.Owner.Load.GetLoadResolution(RasterImageFormat.Jp2); }
            set { _owner.Owner.Load.SetLoadResolution(RasterImageFormat.Jp2, value); }
         }

         /// <summary>
         /// Gets and sets the scale down factor for loading JPEG 2000 images. 
         /// </summary>
         /// <remarks>
         /// The size in this property represents the divider that is used to scale the image.
         /// For example, assume an image is 1024x768. Setting this property to 256x192 
         /// loads it scaled down 4 times: 256x192.
         /// You can also use values such as 768x576 or 423x317 to scale down the image.
         /// To calculate the dimensions of the image when it is loaded using the size in this property, 
         /// use the formula <b>Width = ImageWidth / SizeWidth, Height = ImageHeight / SizeHeight.</b>
         /// <para>
         /// This property is read/write.
         /// </para>
         /// </remarks>
         /// <returns>
         /// the actual size of the image as loaded. Note, it will usually be slightly 
         /// larger than the size specified in this property.
         /// </returns>
         public System.Drawing.Size J2kResolution
         {
            // This uses the J2k format key and is stored separately from Jp2Resolution.
            get { return _owner.Owner.Load.GetLoadResolution(RasterImageFormat.J2k); }
            set { _owner.Owner.Load.SetLoadResolution(RasterImageFormat.J2k, value); }
         }

         /// <summary>
         /// Gets and sets the scale down factor for loading JPEG 2000 images. 
         /// </summary>
         /// <remarks>
         /// The size in this property represents the divider that is used to scale the image.
         /// For example, assume an image is 1024x768. Setting this property to 256x192 
         /// loads it scaled down 4 times: 256x192.
         /// You can also use values such as 768x576 or 423x317 to scale down the image.
         /// To calculate the dimensions of the image when it is loaded using the size in this property, 
         /// use the formula <b>Width = ImageWidth / SizeWidth, Height = ImageHeight / SizeHeight.</b>
         /// <para>
         /// This property is read/write.
         /// </para>
         /// </remarks>
         /// <returns>
         /// the actual size of the image as loaded. Note, it will usually be slightly 
         /// larger than the size specified in this property.
         /// </returns>
         public System.Drawing.Size CmwResolution
         {
            // This uses the Cmw format key, even though it sits among the JPEG 2000 load options.
            get { return _owner.Owner.Load.GetLoadResolution(RasterImageFormat.Cmw); }
            set { _owner.Owner.Load.SetLoadResolution(RasterImageFormat.Cmw, value); }
         }
      }

      /// <summary>
      /// A class to support saving JPEG 2000 images.
      /// </summary>      
      public class CodecsJpeg2000SaveOptions
      {
         CodecsJpeg2000Options _owner;

         /// <summary>
         /// The owner is stored, but the save properties below go through a fresh FileJ2kOptions on
         /// each call and not through it.
         /// </summary>
         internal CodecsJpeg2000SaveOptions(CodecsJpeg2000Options owner)
         {
            _owner = owner;
         }

         /// <summary>
         /// The maximum number of image components that can be saved.
         /// </summary>
         public static int MaximumComponentsNumber
         {
            // A fixed value from this class; the setters below do not check against it.
            get { return 3; }
         }

         /// <summary>
         /// The maximum number of decomposition levels.
         /// </summary>
         public static int MaximumDecompressionLevels
         {
            // The DecompositionLevels setter does not check against this limit.
            get { return 20; }
         }

         /// <summary>
         /// Resets all settings to their default value.
         /// </summary>
         public void Reset()
         {
            // Builds a fresh FileJ2kOptions, resets it and applies it with Set. Without Set the
            // reset would affect only the local object.
            FileJ2kOptions fj2kOptions = new FileJ2kOptions();
            fj2kOptions.Reset();
            fj2kOptions.Set();
         }

         /// <summary>
         /// Use a reversible or irreversible color transform alogrithm.
         /// </summary>
         /// <remarks>
         /// Set it to TRUE to use the reversible transform (RCT), FALSE to use 
         /// the irreversible transform (ICT) from the JPEG 2000 standard. 
         /// Usually, the irreversible transform provides slightly better 
         /// compression than the reversible transform. 
         /// If the image is greyscale (i.e. the number of components is less than 3),
         /// then this option is not used. 
         /// </remarks>
         public bool UseColorTransform
         {
            get
            {
               // Every getter in this class builds a new FileJ2kOptions and reads from it, so
               // nothing is cached here.
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.UseColorTransform;
            }
            set
            {
               // Every setter builds a new object, changes one field and calls Set, so each
               // assignment is applied on its own.
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.UseColorTransform = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether code coding of multiple-component images or a single-component image is performed.
         /// </summary>
         /// <remarks>
         /// Set it to TRUE to point to the low resolution sub-band and use a coding 
         /// parameter for each resolution derived from the parameter of the low 
         /// resolution sub-band. Otherwise, set it to FALSE to apply a precise 
         /// coding parameter to each sub-band. Usually, more gain is found from 
         /// accurately setting of parameter. 
         /// If the number of image components is 2 or greater and multiple-component
         /// transfer is turned off, then this option is not used. 
         /// </remarks>
         public bool DerivedQuantization
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.DerivedQuantization;
            }

            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.DerivedQuantization = value;
               fj2kOptions.Set();
            }
         }


         /// <summary>
         /// The compression is Multi-Purpose or Quality Centric.
         /// </summary>
         /// <remarks>
         /// For example, when <b>CompressionControl</b> = <b>QualityCentric</b>, 
         /// then CompressionRatio indicates PSNR, 
         /// and when <b>CompressionControl</b> = <b>MultiPurpose</b> then CompressionRatio indicates CompressionRatio
         /// </remarks> 
         public CodecsJpeg2000CompressionControl CompressionControl
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Cast straight from the Ltfil enum to the Codecs enum, so both enums must keep the
               // same underlying values.
               return (CodecsJpeg2000CompressionControl)fj2kOptions.CompressionControl;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // A value not defined in the enum is still cast and passed on, because nothing here
               // checks it.
               fj2kOptions.CompressionControl = (Ltfil.J2KCOMPRESSIONCONTROL)value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The size of output file, divided by value of CInfoEncoder.CompressInfo 
         /// will be the target file size.
         /// </summary>
         /// <remarks>
         /// If the value is 0, then this option is not used. 
         /// </remarks>
         public float CompressionRatio
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.CompressionRatio;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Passed on without a check, including 0.
               fj2kOptions.CompressionRatio = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The size of the output file in bytes.
         /// </summary>
         /// <remarks>
         /// If you set the <b>CompressionRatio</b> property then this property becomes obsolete.
         /// </remarks>
         public long TargetFileSize
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.TargetFileSize;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Cast to int without a checked context, so a long above int.MaxValue wraps around
               // instead of throwing. For example, 2^31 becomes -2147483648.
               fj2kOptions.TargetFileSize = (int)value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         ///  The <b>x</b> coordinate of the source origin, in pixels. 
         /// </summary>
         public int ImageAreaHorizontalOffset
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Maps to the XOsiz field.
               return fj2kOptions.XOsiz;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.XOsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The <b>y</b> coordinate of the source origin, in pixels. 
         /// </summary>
         public int ImageAreaVerticalOffset
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.YOsiz;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.YOsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         ///  The reference tile width, in pixels. 
         /// </summary>
         public int ReferenceTileWidth
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // The tile width and height map to XTsiz and YTsiz, and the tile offsets map to
               // XTOsiz and YTOsiz. None of them are checked here.
               return fj2kOptions.XTsiz;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.XTsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The reference tile height, in pixels. 
         /// </summary>
         public int ReferenceTileHeight
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.YTsiz;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.YTsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The leftmost tile offset at the start of the tiling, in pixels. 
         /// </summary>
         public int TileHorizontalOffset
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.XTOsiz;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.XTOsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         ///  The topmost tile offset at the start of the tiling, in pixels. 
         /// </summary>
         public int TileVerticalOffset
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.YTOsiz;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.YTOsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The horizontal sub-sampling values for the components in the image.
         /// </summary>
         /// <remarks>
         /// When you set this property, the property takes effect only when loading a 
         /// component with at least the number of property values you set, otherwise
         /// the default values are used.
         /// </remarks>
         public int[] HorizontalSubSamplingValues
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // The array comes straight from the FileJ2kOptions field. Any copying depends on
               // that type and not on this class.
               return fj2kOptions.XRsiz;
            }

            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // The array is assigned as given, and its length is not checked here.
               fj2kOptions.XRsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The vertical sub-sampling values for the components in the image.
         /// </summary>
         /// <remarks>
         /// When you set this property, the property takes effect only when loading a 
         /// component with at least the number of property values you set, otherwise
         /// the default values are used.
         /// </remarks>
         public int[] VerticalSubSamplingValues
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.YRsiz;
            }

            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.YRsiz = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The number of levels to apply the decomposition.
         /// </summary>
         public int DecompositionLevels
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.DecompLevel;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Not compared with MaximumDecompressionLevels before it is applied.
               fj2kOptions.DecompLevel = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The progression order in the codestream: LRCP, RLCP, RPCL, PCRL or CPRL.
         /// </summary>
         public CodecsJpeg2000ProgressionsOrder ProgressingOrder
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Cast from int, so the numbering of CodecsJpeg2000ProgressionsOrder must match the
               // values ProgressOrder expects.
               return (CodecsJpeg2000ProgressionsOrder)fj2kOptions.ProgressOrder;
            }

            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.ProgressOrder = (int)value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         ///  The code-block width. 
         /// </summary>
         public int CodeBlockWidth
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.CodBlockWidth;
            }

            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // The code-block width and height are passed on as given, with no check in this
               // class.
               fj2kOptions.CodBlockWidth = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         ///  The code-block height.
         /// </summary>
         public int CodeBlockHeight
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.CodBlockHeight;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.CodBlockHeight = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether arithmetic coder bypass is on and the number of allowed symbols
         /// before arithmetic coder bypass coding. This mode yields the bits of raw
         /// each symbol prior to the fifth symbol and encodes using arithmetic coding
         /// from the following fifth symbol onward.
         /// </summary>
         /// <remarks>
         /// Turning arithmetic coding bypass on substantially enhances the whole
         /// speed of the encoding process; however, later portions of the arithmetic
         /// coder bits should be turned off to protect the decoding process. In
         /// addition, the ROI method can force the arithmetic coding bypass off.
         /// It is best to turn off the arithmetic coder bypass during image exchanging
         /// over the network and other error-prone environments.
         /// </remarks>
         public bool SelectiveAcBypass
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.SelectiveAcBypass;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // The coding-mode flags from here through ErrorResilienceSymbol are each applied on
               // their own with Set. This class never makes them consistent with one another.
               fj2kOptions.SelectiveAcBypass = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether the context probability is reset at each coding pass boundary
         /// or not when encoding a code-block.
         /// </summary>
         /// <remarks>
         /// Setting this flag to TRUE resets the context probability, a process
         /// that maximizes the error resilience. However, turning this option on
         /// sacrifices considerable compression losses when compared to the
         /// Predictable Termination flag.
         /// </remarks>
         public bool ResetContextOnBoundaries
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.ResetContextOnBoundaries;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.ResetContextOnBoundaries = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether the termination is on each coding pass when encoding 
         /// a code-block.
         /// </summary>
         /// <remarks>
         /// By setting this flag to TRUE, you can perform complete bitstream
         /// access for each coding pass, thus utilizing the full error resilience
         /// features and resilient packet combination. However, the bitstream
         /// becomes lengthy as a result.
         /// </remarks>
         public bool TerminationOnEachPass
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.TerminationOnEachPass;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.TerminationOnEachPass = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether the developmental mode with which the horizontal (x), 
         /// vertical (y), diagonal (x-1/y-1, x+1/y-1) elements of the
         /// four neighboring context data do not allow the next line encoding.
         /// </summary>
         public bool VerticallyCausalContext
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.VerticallyCausalContext;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.VerticallyCausalContext = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether the number of bits sent to the encoding end and
         /// terminated before the final encoding and ending processing are
         /// counted using the free reply allowance property, including the
         /// probability data stored with the reference.
         /// </summary>
         /// <remarks>
         /// If enabled, the decoding is able to verify the recovery of the
         /// processed bit count from this coding pass, which makes it easier for
         /// the codec to recover a successful decode from a short processed
         /// packet.
         /// </remarks>
         public bool PredictableTermination
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.PredictableTermination;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.PredictableTermination = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether error resilience (ER) is segmented using JPW Algorithm in a program.
         /// </summary>
         /// <remarks>
         /// To avoid or recover from errors occurred in a reception end, ER segments
         /// MQ uniform data to transmit in built-in code-block coding pass. If ER is
         /// enabled, the build size of code-block will automatically be less than
         /// 16x4, even if the code-block size has a larger value than the build.
         /// </remarks>
         public bool ErrorResilienceSymbol
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.ErrorResilienceSymbol;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.ErrorResilienceSymbol = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The number of bit planes at the end of the zero computation.
         /// </summary>
         public int GuardBits
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.GuardBits;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Passed on with no range check.
               fj2kOptions.GuardBits = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Derived Quantization coefficient (mantissa part).
         /// </summary>
         public int DerivedBaseMantissa
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.DerivedBaseMantissa;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // Used together with DerivedBaseExponent, but each is set on its own with its own
               // Set call.
               fj2kOptions.DerivedBaseMantissa = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Derived Quantization coefficient (expoenent part).
         /// </summary>
         public int DerivedBaseExponent
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.DerivedBaseExponent;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.DerivedBaseExponent = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether Start Of Packet (SOP) markers are generated.
         /// </summary>
         /// <remarks>
         /// They are necessary for transmission in terms of resilience and
         /// recovery of errors if the properties are recombined or exchanged
         /// with other networks.
         /// </remarks>
         public bool UseSopMarker
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.UseSopMarker;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // The SOP and EPH marker settings are separate and apply independently.
               fj2kOptions.UseSopMarker = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// Whether the end of the packet header has an End of Packet Header (EPH) marker.
         /// </summary>
         public bool UseEphMarker
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.UseEphMarker;
            }
            set
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               fj2kOptions.UseEphMarker = value;
               fj2kOptions.Set();
            }
         }

         /// <summary>
         /// The method used for creating regions of interest.
         /// </summary>
         /// <remarks>
         /// These methods are fully implemented in accordance with the JPEG 2000
         /// ROI definition. The standard JPEG 2000 method is the best method
         /// for creating a region of interest, but this process can only be used when
         /// it is not related to the ER operating mode, where the ROI Maxshift
         /// bias is missing by the spec (ISO/DIS works). Accordingly, this mode is only
         /// suitable over a reliable network to be used in this environment.
         /// In error prone environments,<b>UseIntenzaMethod</b> is suitable. This
         /// method is advised for when ER features are used. This method does
         /// not have a considerable effect on the arithmetic bypass off the coding
         /// procedure or the coding property off error recovery.
         /// By using <b>UseIntenzaMethod</b>, large Maxshift biases can be avoided.
         /// The real Maxshift method must have large biases to move to the background.
         /// By implication, occasional errors, ill seeds, and characters of original
         /// images in the background can be avoided and a good reconstructed ROI
         /// picture can be obtained. <b>UseExtendedMethod</b> is used to treat ROI weights according to spec sets.
         /// </remarks>
         /// <exception cref="System.InvalidOperationException">Setting this property 
         /// raises this exception because regions are not supported by <b>RasterCodecs</b> currently.</exception>
         public CodecsJpeg2000RegionOfInterest RegionOfInterest
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               // This can be read, but every setter for the region settings throws.
               return (CodecsJpeg2000RegionOfInterest)fj2kOptions.RegionOfInterest;
            }
            set
            {
               // Always throws InvalidOperationException, so region-of-interest settings can never
               // be changed from here.
               throw new InvalidOperationException("Regions are not supported");
            }
         }

         /// <summary>
         /// Whether to Enable ROI or not.
         /// </summary>
         /// <remarks>
         /// If there is enough memory, this can be set to FALSE. The performance
         /// is better since there is no internal memory management node. If there
         /// is no memory or a need to save memory, it is recommended to set this to
         /// TRUE. When this node is set to TRUE, the ROI Code (RLE) property
         /// given externally points to be performed in the flag.
         /// </remarks>
         /// <exception cref="System.InvalidOperationException">Setting this property 
         /// raises this exception because regions are not supported by <b>RasterCodecs</b> currently.</exception>
         public bool UseRegionOfInterest
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.UseRegionOfInterest;
            }
            set
            {
               // Always throws, in the same way as the other region setters.
               throw new InvalidOperationException("Regions are not supported");
            }
         }

         /// <summary>
         /// The ROI factor value to control the region of quality.
         /// </summary>
         /// <remarks>
         /// The greater the value is, the more the region will gain in quality.
         /// If an UseIntenze arithmetic mask and scrambling method are used, a value
         /// less than 50 are used, and if a UseMaxShift method is used, the
         /// maximum will be approximately 39. However, if the value is too high,
         /// it will acceptable, but the background will be reconstructed along with
         /// the distortion, even when the image quality is extremely good.
         /// When the Word parameter of CInfoEncoder.CompressInfo is Cree-100,
         /// a continuous RLE coding is done to reduce the number of bits.
         /// Therefore, when the ROI Code flag is on a constantly degenerating
         /// point method is used. If there is a limit in the pixel data shape of
         /// the ROI area, a computation is done to increase the speed
         /// significantly based on the filter flag.
         /// If you set ROI to TRUE, thenCompressionControl will be set to <b>MultiPurpose</b>.
         /// </remarks>
         /// <exception cref="System.InvalidOperationException">Setting this property raises this exception 
         /// because support of regions are not supported by <b>RasterCodecs</b> currently.</exception>        
         public float RegionOfInterestWeight
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();

               return fj2kOptions.RegionOfInterestWeight;
            }
            set
            {
               // Always throws; the value given is never stored.
               throw new InvalidOperationException("Regions are not supported");
            }
         }

         /// <summary>
         /// The ROI rectangle dimensions
         /// </summary>
         /// <remarks>
         /// The Maxshift and Intenza external modules receive the left, top, 
         /// right, and bottom pixel position as parameters in the same order, 
         /// and then computes them. In functions UseRegionOfInterest, 
         /// UseIntenzaMethod, and UseExtendedMethod, this parameter must be
         /// set. A symmetric rectangle is created using These values for the
         /// UseExtendedMethod, and UseIntanMethod uses which
         /// specifies the width as equal. UseIntenzaMethod, and UseExtendedMethod
         /// create a circular or solid image while in UseRegionOfInterest
         /// is an accurate rectangle position.
         /// </remarks>
         /// <exception cref="System.InvalidOperationException">Setting this property raises this exception 
         /// because support of regions are not supported by <b>RasterCodecs</b> currently.</exception>        
         public System.Drawing.Rectangle RegionOfInterestRectangle
         {
            get
            {
               FileJ2kOptions fj2kOptions = new FileJ2kOptions();
               // The native RECT is converted to a System.Drawing.Rectangle by ToRectangle.
               Leadtools.Windows.RECT rect = fj2kOptions.RegionOfInterestRectangle;
               return rect.ToRectangle();
            }
            set
            {
               // Always throws, so the rectangle can only be read.
               throw new InvalidOperationException("Regions are not supported");
            }
         }
      }
   }
}
