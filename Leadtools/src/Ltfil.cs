using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Leadtools
{
	/// <summary>
	/// Summary description for Ltfil.
	/// </summary>
	internal sealed partial class Ltfil
	{
        public const int J2K_MAX_COMPONENTS_NUM = 3;
        public const int J2K_MAX_DECOMP_LEVEL = 20;
        public const int FILEINFO_NAME_SIZE = 16;
        public const int FILEINFO_COMPRESSION_SIZE = 20;
        public const int FILEINFO_PALETTE_SIZE = 1024;
        public const int FILEINFO_PASSWORD_SIZE = 255;

#if !LEADTOOLS_MANAGED
		/// <summary>
		/// Every entry point here returns an int status code from the native library, and nothing
		/// in this class checks it, so each caller must test the result itself.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_GetDefaultLoadFileOption", CharSet = CharSet.Unicode)]
        public static extern int L_GetDefaultLoadFileOption ([In, Out] LOADFILEOPTION pLoadOptions, uint uStructSize);

		/// <summary>
		/// Save options travel as a raw byte array rather than a struct, so the caller must size
		/// the array to at least uStructSize bytes and read or write fields at their native offsets
		/// by hand.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_GetDefaultSaveFileOption", CharSet = CharSet.Unicode)]
        public static extern int L_GetDefaultSaveFileOption ([In, Out] byte[] pSaveOptions, uint uStructSize);

		/// <summary>
		/// The J2K options block is also a raw byte array, and uStructSize tells the native side
		/// how many bytes it may write into it.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_GetJ2KOptions", CharSet = CharSet.Unicode)]
        public static extern int L_GetJ2KOptions ([In, Out] byte[] pOptions, uint uStructSize);

		/// <summary>
		/// Width and height are passed by reference, so whatever the native side writes back to
		/// them reaches the caller through these two parameters.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_GetLoadResolution", CharSet = CharSet.Unicode)]
        public static extern int L_GetLoadResolution (int nFormat, ref UInt32 pWidth, ref UInt32 pHeight, [In, Out] LOADFILEOPTION pLoadOptions);

		[DllImport("ltfilu.dll", EntryPoint = "L_SetLoadResolution", CharSet = CharSet.Unicode)]
        public static extern int L_SetLoadResolution (int nFormat, uint nWidth, uint nHeight);

		/// <summary>
		/// Set takes no size argument, so the array passed here must be the same block that was
		/// filled by L_GetJ2KOptions or L_GetDefaultJ2KOptions, with its embedded size left intact.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_SetJ2KOptions", CharSet = CharSet.Unicode)]
        public static extern int L_SetJ2KOptions ([In, Out] byte[] pOptions);

		[DllImport("ltfilu.dll", EntryPoint = "L_GetDefaultJ2KOptions", CharSet = CharSet.Unicode)]
        public static extern int L_GetDefaultJ2KOptions ([In, Out] byte[] pOptions, uint uStructSize);

		[DllImport("ltfilu.dll", EntryPoint = "L_GetJBIG2Options", CharSet = CharSet.Unicode)]
        public static extern int L_GetJBIG2Options ([In, Out] byte[] pOptions, uint uStructSize);

		/// <summary>
		/// As with J2K, pass back a block that was first filled by L_GetJBIG2Options so that its
		/// layout and size field stay valid.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_SetJBIG2Options", CharSet = CharSet.Unicode)]
        public static extern int L_SetJBIG2Options ([In, Out] byte[] pOptions);

		/// <summary>
		/// The file info block is a caller-sized byte array; uStructSize must match its length or
		/// the native side may write past the end. Pass FileInfoFlags in uFlags.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_FileInfo", CharSet = CharSet.Unicode)]
        public static extern int L_FileInfo (
		   string pszFile, 
		   [In, Out] byte[] pFileInfo, 
		   uint uStructSize,
           uint uFlags,
		   [In, Out] LOADFILEOPTION pLoadOptions
		   );

		/// <summary>
		/// pBitmap is a managed handle class that the native side fills; uStructSize describes that
		/// bitmap structure. Pass IntPtr.Zero for the callback and user data when no progress
		/// callback is needed.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_LoadFile", CharSet = CharSet.Unicode)]
        public static extern int L_LoadFile (
           string pszFile, 
           [In, Out] Internal.BitmapHandle pBitmap,
           uint uStructSize,
           int nBitsPerPixel,
           int nOrder,
           uint uFlags,
           IntPtr pfnCallback,
           IntPtr pUserData,
           [In, Out] LOADFILEOPTION pLoadOptions,
           [In, Out] byte[] pFileInfo
           );

		/// <summary>
		/// pFileInfo is an IntPtr here, unlike in L_LoadFile, so IntPtr.Zero can be passed when no
		/// file info is wanted.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_CreateThumbnailFromFile", CharSet = CharSet.Unicode)]
        public static extern int L_CreateThumbnailFromFile (
		   string pszFile,
		   [In, Out] Internal.BitmapHandle pBitmap,
		   uint uStructSize,
		   [In, Out] THUMBOPTIONS pThumbOptions,
		   IntPtr pfnCallback,
		   IntPtr pUserData,
		   [In, Out]  LOADFILEOPTION pLoadOptions,
		   IntPtr  pFileInfo
		   );

		[DllImport("ltfilu.dll", EntryPoint = "L_ReadFileStamp", CharSet = CharSet.Unicode)]
        public static extern int L_ReadFileStamp (
		   string pszFile,
		   [In, Out] Internal.BitmapHandle pBitmap,
		   uint uStructSize,
		   [In, Out] LOADFILEOPTION pLoadOptions
		   );

		/// <summary>
		/// nQFactor takes either a positive quality value or one of the negative QualityFactor
		/// codes. For ABC formats it takes an AbcQualityFactor value, and uFlags takes
		/// SaveFileFlags.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_SaveFile", CharSet = CharSet.Unicode)]
        public static extern int L_SaveFile (
		   string pszFile,
		   [In, Out] Internal.BitmapHandle pBitmap,
		   int nFormat,
		   int nBitsPerPixel,
		   int nQFactor,
		   uint uFlags,
		   IntPtr pfnCallback,
		   IntPtr pUserData, 
		   [In, Out] byte[] pSaveOptions
		   );

		[DllImport("ltfilu.dll", EntryPoint = "L_WriteFileStamp", CharSet = CharSet.Unicode)]
        public static extern int L_WriteFileStamp (
		   string pszFile,
		   [In, Out] Internal.BitmapHandle pBitmap,
		   [In, Out] byte[] pSaveOptions
		   );

		/// <summary>
		/// pFileInfo is a byte array here, so the caller supplies a buffer sized like the one used
		/// for L_FileInfo, or null.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_FileConvert", CharSet = CharSet.Unicode)]
        public static extern int L_FileConvert (
		   string pszFileSrc,
		   string pszFileDst,
		   int nType,
		   int nWidth,
		   int nHeight,
		   int nBitsPerPixel,
		   int nQFactor,
		   [In, Out] LOADFILEOPTION pLoadOptions,
		   [In, Out] byte[] pSaveOptions,
		   [In, Out] byte[] pFileInfo
		   );

		/// <summary>
		/// Feed loading runs in three steps: start gives back phLoad, L_FeedLoad is called once per
		/// buffer, and L_StopFeedLoad ends the load. The handle must reach L_StopFeedLoad even when
		/// a feed call fails.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_StartFeedLoad", CharSet = CharSet.Unicode)]
        public static extern int L_StartFeedLoad (
		   [In, Out] Internal.BitmapHandle pBitmap,
		   uint uStructSize,
		   int nBitsPerPixel,
		   int nOrder,
		   uint uFlags,
		   IntPtr pfnCallback,
		   IntPtr pUserData,
		   out IntPtr phLoad, 
		   [In, Out] LOADFILEOPTION pLoadOptions,
		   IntPtr pFileInfo
		   );

		/// <summary>
		/// pBuffer must point to at least dwBufferSize readable bytes of unmanaged or pinned memory
		/// for the whole length of the call.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_FeedLoad", CharSet = CharSet.Unicode)]
        public static extern int L_FeedLoad (
		   IntPtr hLoad,
		   IntPtr pBuffer,
		   uint dwBufferSize
		   );

		[DllImport("ltfilu.dll", EntryPoint = "L_StopFeedLoad", CharSet = CharSet.Unicode)]
        public static extern int L_StopFeedLoad (IntPtr hLoad);

		/// <summary>
		/// The bool return is marshalled with the default 4-byte BOOL rules, both for the flag
		/// passed in and for the value that comes back.
		/// </summary>
		[DllImport("ltfilu.dll", EntryPoint = "L_EnableFastFileInfo", CharSet = CharSet.Unicode)]
        public static extern bool L_EnableFastFileInfo (bool bEnable);

		[DllImport("ltfilu.dll", EntryPoint = "L_GetLoadStatus", CharSet = CharSet.Unicode)]
        public static extern int L_GetLoadStatus ();
#endif

        /// <summary>
        /// The private constructor keeps this class from being created; it only groups the static
        /// imports and the layouts.
        /// </summary>
        private Ltfil()
        {
        }

        #region Structs
        /// <summary>
        /// These are sequential-layout classes, not structs, so the marshaller passes them by
        /// pointer. Field order and types must match the native structure exactly, and adding,
        /// removing or reordering a field shifts every offset after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class LOADFILEOPTION
        {
            public uint uStructSize;
            public int XResolution;
            public int YResolution;
            public uint Flags;
            public int Passes;
            public int PageNumber;
            public uint GlobalLoop;
            public uint IFD;
            public uint uRedScan;
            public uint uGreenScan;
            public uint uBlueScan;

            public LOADFILEOPTION()
            {
                // uStructSize always records the marshalled size of this class, which lets the
                // native side tell the layout apart. Any change to the fields updates this value
                // automatically.
                uStructSize = (uint)Marshal.SizeOf(typeof(LOADFILEOPTION));
            }
        }

        /// <summary>
        /// The int fields named b* are 4-byte booleans, so use 0 or 1, not a managed bool, or the
        /// field size will change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class THUMBOPTIONS
        {
            public uint uStructSize;
            public int nWidth;
            public int nHeight;
            public int nBits;
            public uint uCRFlags;
            public int bMaintainAspect;
            public int bForceSize;
            /// <summary>
            /// crBackColor is a 32-bit color reference held as a uint.
            /// </summary>
            public uint crBackColor;
            public int bLoadStamp;
            public int bResample;

            public THUMBOPTIONS()
            {
                uStructSize = (uint)Marshal.SizeOf(typeof(THUMBOPTIONS));
            }
        }

        /// <summary>
        /// These values go in the uFlags argument of the load calls and are combined with bitwise
        /// OR.
        /// </summary>
        [Flags]
        public enum LoadFileFlags
        {
            None = 0,
            LOADFILE_ALLOCATE = 0x00000001,     // use this when the bitmap is not already allocated
            LOADFILE_STORE = 0x00000002,        // use this when saving compressed/prolog
            LOADFILE_FIXEDPALETTE = 0x00000004, // use this when loading 8-bit256 images to force using fixed 8-bit palette
            LOADFILE_NOINTERLACE = 0x00000008,  // use this when loading TARGA, GIF, PNG, and 4/8-bit OS/2 images to disable deinterleaving
            LOADFILE_ALLPAGES = 0x00000010,     // use this to load all pages of a multi-page file
            LOADFILE_NOINITBITMAP = 0x00000020,	// use this when you don't want the bitmap links to be initialized. The caller is responsible for doing that.
            LOADFILE_COMPRESSED = 0x00000040,	// load as compressed and deal with
            LOADFILE_SUPERCOMPRESSED = 0x00000080	//load as supercompressed CMP for further processing like decompress or drop. You should not use it generally.
        }

        /// <summary>
        /// These values go in LOADFILEOPTION.Flags.
        /// </summary>
        [Flags]
        public enum LoadOptionsFlags
        {
            None = 0,
            ELO_REVERSEBITS = 0x00000001,   // use this when loading G4 images to reverse input bits
            ELO_GLOBALBACKGROUND = 0x00000002,   
            ELO_GLOBALPALETTE = 0x00000004,   
            ELO_GLOBALLOOP = 0x00000008,   
            ELO_ROTATED = 0x00000010,   
            ELO_IGNOREVIEWTRANSFORMS = 0x00000020,  // CMW decompression, whether or not to inherit view transforms from the file
            ELO_IGNORECOLORTRANSFORMS = 0x00000040, // CMW decompression, whether or not to inherit color transforms from the file
            ELO_SIGNED = 0x00000080,   
            ELO_DISABLEMMX = 0x00000100,   
            ELO_DISABLEP3 = 0x00000200,   
            ELO_USEIFD = 0x00000400,   
            ELO_FORCECIELAB = 0x00000800,   
            ELO_USEBADJPEGPREDICTOR = 0x00001000,   
            ELO_IGNOREPHOTOMETRICINTERP = 0x00002000,   
            ELO_FORCERGBFILE = 0x00004000,   
            ELO_MULTISPECTRALSCAN = 0x00008000,   
            ELO_LOADCORRUPTED = 0x00010000,			// report corrupted files as a warning
            ELO_FORCE_EPS_THUMBNAIL = 0x00020000,	// force it to use thumbnail, even ELO_IGNORE_PREVIEW is enabled
            ELO_NITF_USE_MAX = 0x00040000,			// use Maximum scale level to shrink NITF image, otherwise using scale level 112
            ELO_NITF_USE_MONODARK = 0x00080000,		// use Mono Dark for One bit NITF image otherwise using Mono Light. Mainly for no header images
            ELO_NITF_SHOW_OBJECT = 0x00100000,		// For NITF images with CGM graphic object, thuys to show the CGM object

            ELO_IGNOREVIEWPERSPECTIVE = 0x00200000,  // CMW decompression, whether or not to inherit view perspective transform from the file

            ELO_USEFASTCONVERSION = 0x00400000,		// convert to gray or monochrome by hightest bit for faster speed

            ELO_FAST = 0x00800000,		// only do fast load, minimum load and uncompress.

            /// <summary>
            /// Aka ELO_ALLOW13BITLZWCODE
            /// </summary>
            ELO_ALPHAINIT = 0x01000000,	  // Initialize or Not DIB Alpha Channel for BMP, ICO, CUR, TGA, EXIF, TIF
            /// <summary>
            /// Aka ELO_ALLOW13BITLZWCODE
            /// </summary>
            ELO_ALLOW13BITLZWCODE = 0x01000000, //Load LZW with 13 bits code without error

            ELO_COLOR_COMPONENT_ONLY = 0x02000000, //load the color components only and ignores the alpha channel if one exists, even if the image is pre-multiplied

            ELO_IGNORE_ADOBE_COLOR_TRANSFORM = 0x04000000, // if the input image is JPEG, ignore the ADOBE color transform markers and treat the image as an all color image
        }
        #endregion

		#region J2K Options

        // CODBLOCKSTYLE flags ORed together
        [Flags]
        public enum CodBlockStyleMask
        {
            bSelectiveACBypass = 1,  // if true, enable lazy coding mode
             bResetContextOnBoundaries = 2,  // if true, reset Context Data Structure on condition
             bTerminationOnEachPass = 4,  // if true, each pass is terminated (MQ-Coder)
             bVerticallyCausalContext = 8,  // if true, pixel data outside of current code blk.
             bPredictableTermination = 16,  // if true, error check in predictable enabled.
             bErrorResilienceSymbol = 32   // if true, segmentation symbol(1010) is decoded at the end of each cleanup pass
        }

        // J2K_COMPRESSION
        public enum J2KCOMPRESSIONCONTROL
        {
            J2K_COMPRESSION_LOSSLESS = 0,
            J2K_COMPRESSION_RATIO,
            J2K_COMPRESSION_TARGETSIZE,
            J2K_COMPRESSION_QFACTOR
        }

        public enum J2KPRECINCTSIZE
        {
            J2KPRECINCTSIZE_FULL = 0,
            J2KPRECINCTSIZE_UNIFORM_64 = 1,
            J2KPRECINCTSIZE_UNIFORM_128 = 2,
            J2KPRECINCTSIZE_UNIFORM_256 = 3,
            J2KPRECINCTSIZE_UNIFORM_512 = 4,
            J2KPRECINCTSIZE_UNIFORM_1024 = 5,
            J2KPRECINCTSIZE_UNIFORM_2048 = 6,
            J2KPRECINCTSIZE_HIERARCHICAL1_64 = 7,
            J2KPRECINCTSIZE_HIERARCHICAL1_128 = 8,
            J2KPRECINCTSIZE_HIERARCHICAL1_256 = 9,
            J2KPRECINCTSIZE_HIERARCHICAL1_512 = 10,
            J2KPRECINCTSIZE_HIERARCHICAL2_64 = 11,
            J2KPRECINCTSIZE_HIERARCHICAL2_128 = 12,
            J2KPRECINCTSIZE_HIERARCHICAL2_256 = 13,
            J2KPRECINCTSIZE_HIERARCHICAL2_512 = 14
        }

        public enum J2KREGIONOFINTEREST
        {
              J2K_USE_LEAD_REGION = 0,				           //Use internal ROI of LEAD
          J2K_USE_OPTION_RECT = 1				                 //Provide the rect of interest in upper option structure
        };
		#endregion

        /// <summary>
        /// The values have gaps and must match the native format codes exactly; they are not
        /// sequential ordinals.
        /// </summary>
        public enum ImageFormat
        {
            FILE_UNKNOWN = 0,
            FILE_GIF = 0x2,
            FILE_TIF = 0x3,
            FILE_CMP = 0x5,
            FILE_BMP = 0x6,
            FILE_JPEG = 0x0a,
            FILE_TIF_JPEG = 0x0b,
            FILE_OS2 = 0x0e,
            FILE_TIFLZW = 0x11,
            FILE_JPEG_411 = 0x15,
            FILE_TIF_JPEG_411 = 0x16,
            FILE_JPEG_422 = 0x17,
            FILE_TIF_JPEG_422 = 0x18,
            FILE_CCITT = 0x19,
            FILE_CCITT_GROUP3_1DIM = 0x1b,
            FILE_CCITT_GROUP3_2DIM = 0x1c,
            FILE_CCITT_GROUP4 = 0x1d,
            FILE_ABC = 0x20,
            FILE_FAX_G3_1D = 0x42,   // FAX
            FILE_FAX_G3_2D = 0x43,   // FAX
            FILE_FAX_G4 = 0x44,   // FAX
            FILE_OS2_2 = 0x4a,
            FILE_PNG = 0x4b,
            FILE_BMP_RLE = 0x54,
            FILE_TIF_CMYK = 0x55,
            FILE_TIFLZW_CMYK = 0x56,
            FILE_TIF_PACKBITS = 0x57,
            FILE_TIF_PACKBITS_CMYK = 0x58,
            FILE_WIN_ICO = 0x5b,
            FILE_WIN_CUR = 0x5c,
            FILE_TIF_YCC = 0x5d,
            FILE_TIFLZW_YCC = 0x5e,
            FILE_TIF_PACKBITS_YCC = 0x5f,
            FILE_EXIF = 0x60,
            FILE_EXIF_YCC = 0x61,
            FILE_EXIF_JPEG_422 = 0x62,
            FILE_EXIF_JPEG_411 = 0x65,
            FILE_JBIG = 0x73,
            FILE_TIF_CMP = 0x8a,
            FILE_TIF_JBIG = 0x8b,
            FILE_TIF_UNKNOWN = 0x8d,
            FILE_FAX_G3_1D_NOEOL = 0xa2,   // FAX
            FILE_JP2 = 0xa3,
            FILE_J2K = 0xa4,
            FILE_CMW = 0xa5,
            FILE_TIF_J2K = 0xa6,
            FILE_TIF_CMW = 0xa7,
            FILE_WBMP = 0xaa,
            FILE_JPEG_LAB = 0xab,
            FILE_JPEG_LAB_411 = 0xac,
            FILE_JPEG_LAB_422 = 0xad,
            FILE_TIF_ABC = 0xb4,
            FILE_JBIG2 = 0xb7,
            FILE_TIF_JBIG2 = 0xbb
        }

        /// <summary>
        /// These values go in the uFlags argument of L_SaveFile.
        /// </summary>
        [Flags]
        public enum SaveFileFlags
        {
            None = 0,
            SAVEFILE_FIXEDPALETTE = 0x00000001,   // use this when saving 8-bit256 images to attach the fixed 8-bit palette (mainly for fast browsing)
            SAVEFILE_OPTIMIZEDPALETTE = 0x00000002,   // use this when saving 8-bit256 images to put only needed colors in the palette
            SAVEFILE_MULTIPAGE = 0x00000004,   // use this to append bitmap to a multi-page file
            SAVEFILE_GRAYOUTPUT = 0x00000008,   // use this when saving JPEG or GIF images in the gray scale range; This flag doesn't work when the quality factor is set to ProClar Differential or ProClar.
        }

        /// <summary>
        /// These values are written into the Flags field of the save options byte block.
        /// </summary>
        [Flags]
        public enum SaveOptionsFlags
        {
            None = 0,
            ESO_REVERSEBITS = 0x00000001,   // use this when saving G4 images to reverse output bits
            ESO_NOSUBFILETYPE = 0x00000002,   // use this when saving TIFF to not include IFD_SUBFILE tag
            ESO_GLOBALBACKGROUND = 0x00000004,   // use this when saving GIF to include a global background tag
            ESO_GLOBALPALETTE = 0x00000008,   // use this when saving GIF to include a global palette tag
            ESO_INTERLACED = 0x00000010,   // use this when saving TARGA, GIF, PNG, and OS/2 (good for 4/8-bit images only) to include interlacing
            ESO_GLOBALLOOP = 0x00000020,   // use this when saving GIF to include a global loop tag
            ESO_NOPALETTE = 0x00000040,   // use this when saving OS/2 to disable saving a palette with a 1-bit greyscale image
            ESO_SAVEWITHSTAMP = 0x00000080,   // use this when saving a jpeg/tiff picture with a copyright stamp
            ESO_FIXEDPALETTESTAMP = 0x00000100,   // use this when you are saving 256-Color TIF+LZW, GIF, PCX, BMP with a copyright stamp.
            ESO_YCCSTAMP = 0x00000200,   // use this when you are trying to stamp pictures saved in jpeg/jtif/exif-jpeg by YCC
            ESO_REPLACEPAGE = 0x00000400,   // use this when you are trying to replace a page from a multiple page TIF 
            ESO_INSERTPAGE = 0x00000800,   // use this when you are trying to insert a page from a multiple page TIF 
            ESO_JPEGSTAMP = 0x00001000,   // use this when you want to save file in jpeg compression ratio.
            ESO_DISABLEMMX = 0x00002000,   // use this when you want to disable MMX
            ESO_SAVEOLDJTIF = 0x00004000,	// use this when you want to save old JPEG_JPEG format
            ESO_NOPAGENUMBER = 0x00008000,  // use this when you don't want to save the page number information in the file
            ESO_DISABLEP3 = 0x00010000,   // use this when you want to disable all Hypersonic SIMD code.
            ESO_USEIFD = 0x00020000,	// use this when you want to put the user data in the Image File Directory.
            ESO_MOTOROLAORDER = 0x00040000,	// use this when you want to write a file whose filed order will be switched.
            ESO_WITHOUTTIMESTAMP = 0x00080000,	// use this when you want to write a file without the tiemstamp.
            /// <summary>
            /// ESO_PDF_TEXT_ENCODING_NONE is zero, so it cannot be tested with a bitwise AND.
            /// Isolate the encoding with ESO_PDF_TEXT_ENCODING_MASK and compare the result instead.
            /// </summary>
            ESO_PDF_TEXT_ENCODING_NONE = 0x00000000,  // do not apply any character encoding on the data, just plain ASCII characters
            ESO_PDF_TEXT_ENCODING_ASCII_BASE85 = 0x00100000,  // encode data as ASCII base 85. Note, this is the preferred encoding because it produces smaller page streams
            ESO_PDF_TEXT_ENCODING_ASCII_HEX = 0x00200000,  // encode data as ASCII hex
            ESO_PDF_TEXT_ENCODING_MASK = 0x00300000,  // mask used to isolate the encoding option only
            ESO_PAD4 = 0x00400000,  // pad each line to 4 byte boundary
            ESO_PLT_BEZIER_CURVES = 0x00800000,   // Use Bezier curves when saving a PLT file
            ESO_PDF_SAVE_USE_BITMAP_DPI = 0x01000000,	// Use bitmap DPI for PDF
            ESO_PHOTOMETRICINTERPRETATIONVALID = 0x02000000,  // If this flag is specified, the photometric interpretation option is valid and will be used to save the file (applies to JTIF, TIFLZW, TIF+JBIG only)
            ESO_TILEINFOVALID = 0x04000000,  // if this flag is specified, the tile information option is valid and will be used to save the file
            ESO_USEDITHERINGMETHOD = 0x08000000,  // if this flag is specified, the dithering method option is valid and will be used to save the file
            ESO_PRESERVEPALETTE = 0x10000000,      // If this flag is specified, the encoder will install your palette without any changes. In this case you need to be sure that the indexes stored in the pixels really corresponds to the palette
            ESO_PDF_SAVE_LOW_MEMORY_USAGE = 0x20000000, // If this flag is specified, the encoder will not load the entire bitmap when saving to PDF
            ESO_GENERATEGLOBALPALETTE = 0x40000000,   // If this flag is specified, the encoder will generate global palette for GIF multipage.
            /// <summary>
            /// Bit 31 does not fit a positive int, so unchecked makes this member equal
            /// int.MinValue. This is the only negative member, and it shows as negative when read
            /// as an int.
            /// </summary>
            ESO_USEPREDICTOR = unchecked((int)0x80000000)      // If this flag is specified, the encoder will add a differencing predictor for JBIG2 text region
        }

        [Flags]
        public enum FileInfoFlags
        {
            None = 0,
            FILEINFO_TOTALPAGES = 0x00000001,   // fill TotalPages (you don't need to call L_GetTotalPage after L_FileInfo)
            FILEINFO_USEFORMAT = (int)ImageInfoFlags.FILEINFO_FORMATVALID,   // set in the file info Flags: load with its Format instead of detecting it
        }

        /// <summary>
        /// These bits are read back from the flags field of the returned file info block; they are
        /// not passed in.
        /// </summary>
        [Flags]
        public enum ImageInfoFlags
        {
            None = 0,
            FILEINFO_INTERLACED = 0x00000001,
            FILEINFO_PROGRESSIVE = 0x00000002,
            FILEINFO_HAS_STAMP = 0x00000004,
            FILEINFO_HAS_GLOBALBACKGROUND = 0x00000008,
            FILEINFO_HAS_GLOBALPALETTE = 0x00000010,
            FILEINFO_HAS_GLOBALLOOP = 0x00000020,
            FILEINFO_COMPRESSED = 0x00000040,
            FILEINFO_NOPALETTE = 0x00000080,
            FILEINFO_ROTATED = 0x00000100,
            FILEINFO_SIGNED = 0x00000200,
            FILEINFO_LOSSLESSJPEG = 0x00000400,
            FILEINFO_HAS_ALPHA = 0x00000800,
            FILEINFO_FORMATVALID = 0x00001000,
            FILEINFO_INFOVALID = 0x00002000,
            FILEINFO_LINK = 0x00004000,
            FILEINFO_IFDVALID = 0x00008000,
            FILEINFO_USELOADINFO = 0x00010000,
            FILEINFO_NO_RESOLUTION = 0x00020000  // File has no resolution information
        }

        #region Command Enums

        /// <summary>
        /// Negative values select the named modes in place of a numeric quality, and they are
        /// passed as the nQFactor argument.
        /// </summary>
        public enum QualityFactor
        {
            PQ1 = -1,
            PQ2 = -2,
            QFS = -3,
            QMS = -4,
            QS = -5,
            SQS = -6,
            SQT = -7,
            MCQ = -8,
            MC = -9
        }

        public enum AbcQualityFactor
        {
            ABCQ_LOSSLESS = 0,
            ABCQ_VIRTUALLOSSLESS = 1,
            ABCQ_REMOVEBORDER = 2,
            ABCQ_ENHANCE = 3,
            ABCQ_MODIFIED1 = 4,
            ABCQ_MODIFIED1_FAST = 5,
            ABCQ_MODIFIED2 = 6,
            ABCQ_MODIFIED2_FAST = 7,
            ABCQ_MODIFIED3 = 8,
            ABCQ_MODIFIED3_FAST = 9
        }

        /// <summary>Photometric Interpretation flags</summary>
        public enum PHOTMTRICINTERP
        {
            PME_MINISWHITE = 0x00000000,
            PME_MINISBLACK = 0x00000001,
            PME_RGB = 0x00000002,
            PME_PALETTE = 0x00000003,
            PME_MASK = 0x00000004,
            PME_SEPARATED = 0x00000005,
            PME_YCBCR = 0x00000006,
            PME_CIELAB = 0x00000008
        }
        /// <summary>
        /// The value sets the order in which packets are written; each name lists the nesting from
        /// outermost to innermost.
        /// </summary>
        public enum J2kProgressionsOrder
        {
            J2K_LAYER_RESOLUTION_COMPONENT_POSITION = 0x00000000,    /* Layer-Resolution-Component-Position */
            J2K_RESOLUTION_LAYER_COMPONENT_POSITION = 0x00000001,    /* Resolution-layer-Component-Position */
            J2K_RESOLUTION_POSITION_COMPONENT_LAYER = 0x00000002,    /* Resolution-Position-Component-Layer */
            J2K_POSITION_COMPONENT_RESOLUTION_LAYER = 0x00000003,    /* Position-Component-Resolution-layer */
            J2K_COMPONENT_POSITION_RESOLUTION_LAYER = 0x00000004     /* Component-Position-Resolution-Layer */
        }

        /// <summary>
        /// Flags for JBIG2 data
        /// </summary>
        [Flags]
        public enum FLAG_JBIG2
        {
            FLAG_JBIG2_REMOVE_MARKER = 0x00000001,	// Remove marker when L_SaveFile 
            FLAG_JBIG2_REMOVE_HEADER_SEGMENT = 0x00000002,	// Remove header segment when L_SaveFile 
            FLAG_JBIG2_REMOVE_EOP_SEGMENT = 0x00000004,   // Remove EOP segment when L_SaveFile
            FLAG_JBIG2_REMOVE_EOF_SEGMENT = 0x00000008,   // Remove EOF segment when L_SaveFile
            FLAG_JBIG2_TPON = 0x00000010,	// Encoding with refinement/progressive coding and TPGDON. This flag must be set in order to do these encodings.
            JBIG2_ENABLE_DICTIONARY = 0x00000100,   // Whether to write/read dictionary when L_SaveFile/L_LoadFile
            JBIG2_TEXT_REMOVEUNREPEATEDSYM = 0x00001000,   // while writing dictionary remove unreapeated symbols
            JBIG2_TEXT_KEEPALLSYM = 0x00002000
        }
        #endregion

    }
}
