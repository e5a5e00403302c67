using System;
using System.Drawing;
using System.Windows.Forms;

namespace Leadtools
{
	// This class defines the codes used by toolkit when returning a code error; and provides error processing according to the codes returned
	// by toolkit methods.

	internal sealed class Lterr
	{

		// Disable Constructor
		private Lterr()
		{

		}

		public const int SUCCESS = (int)Errors.SUCCESS;

		/// <summary>
		/// Turns a native return code into an exception. The raw int is passed unchanged to
		/// RasterException, so a code that has no name in Errors is still reported as its number
		/// and never dropped. Callers that must act on a particular success variant (abort, delete,
		/// retry, ignore marker) have to read ret themselves, because this method does not tell the
		/// variants apart.
		/// </summary>
		public static void CheckError (int ret)
		{
			// The test is ret < 1, so FAILURE (0) throws as well, even though its own comment
			// calls it "probably no error". Every code from SUCCESS (1) up to
			// SUCCESS_PARTIAL_FAILURE (8) passes without throwing. For example, ret = 2
			// (SUCCESS_ABORT) returns normally, while ret = 0 and ret = -13 both throw.
			if (ret < 1)
				throw new RasterException(ret);
		}

		/// <summary>
		/// The values are the numbers the native routines actually return, so each name must keep
		/// its exact value. Renumbering, filling a gap or reusing a number would make the names
		/// disagree with the codes the toolkit reports. The sign carries the meaning: positive
		/// values are success variants, zero is FAILURE and negative values are errors, which is
		/// the split CheckError relies on.
		/// </summary>
		public enum Errors
		{
			/// <summary>
			/// This is the highest value in the enum. Although its name mentions failure, it is
			/// positive, so CheckError treats it as success and the partial failure has to be
			/// detected by the caller.
			/// </summary>
			SUCCESS_PARTIAL_FAILURE					= 8,
			SUCCESS_IGNORETHISCOPYALL = 7,				/* Ignore everything in the rest this file when copy file */
			/// <summary>
			/// Unlike SUCCESS_IGNOREMARKER below, which applies to one marker, this value lasts for
			/// the following hold/fetch calls.
			/// </summary>
			SUCCESS_IGNOREALLMARKERS				= 6,	/* Ignore all markers on following hold/fetch calls to reduce back/forth file access */
			SUCCESS_IGNOREMARKER					= 5,	/* Ignore this marker */
			/// <summary>
			/// This is a success value that asks the routine to run again. A loop driven by it
			/// needs its own exit condition, because CheckError treats it as success.
			/// </summary>
			SUCCESS_RETRY							= 4,		/* tells specific routines to retry themselves after sub-routine call/handling */
			SUCCESS_DELETE							= 3,		/* Tells dir routines to just delete file/directory; used by callback routines only */
			/// <summary>
			/// This code and SUCCESS_DELETE are values a callback returns to steer a directory
			/// routine. Both are positive, so passing them through CheckError never throws.
			/// </summary>
			SUCCESS_ABORT							= 2,		/* Tells dir routines to abort; used by callback routines only */
			SUCCESS									= 1,	/* Everything was perfect */
			/// <summary>
			/// Zero sits below the CheckError threshold, so a routine that returns FAILURE causes
			/// an exception even when the condition is minor.
			/// </summary>
			FAILURE									= 0,	/* Something's not perfect, but probably no error */
			ERROR_NO_MEMORY							= -1,
			ERROR_NO_BITMAP							= -2,
			ERROR_MEMORY_TOO_LOW					= -3,
			ERROR_FILE_LSEEK						= -4,		/* Error in seeking a toolkit file */
			ERROR_FILE_WRITE						= -5,		/* Error in writing a toolkit file */
			ERROR_FILE_GONE							= -6,		/* toolkit file was gone */
			ERROR_FILE_READ							= -7,		/* Error in reading a toolkit file */
			ERROR_INV_FILENAME						= -8,		/* Invalid file name passed to LeadToolsGetFileList */
			ERROR_FILE_FORMAT						= -9,		/* File format reading problem */
			ERROR_FILENOTFOUND						= -10,
			ERROR_INV_RANGE							= -11,		/* Pointer was pointing to a wrong address */
			ERROR_IMAGE_TYPE						= -12,		/* Fuction requested is not supported for this type of image */
			ERROR_INV_PARAMETER						= -13,      /* Invalid parameters passed to the Leadtools Toolkit function */
			ERROR_FILE_OPEN							= -14,      /* Error in opening/creating a Leadtools Toolkit file - closing a previous LeadTools hDib file */
			ERROR_UNKNOWN_COMP						= -15,
			ERROR_FEATURE_NOT_SUPPORTED				= -16,
			ERROR_NOT_256_COLOR						= -17,
			ERROR_PRINTER							= -18,
			ERROR_CRC_CHECK							= -19,		/* Disk transfer error */
			ERROR_QFACTOR							= -21,
			ERROR_TARGAINSTALL						= -22,
			ERROR_OUTPUTTYPE						= -23,
			ERROR_XORIGIN							= -24,
			ERROR_YORIGIN							= -25,
			ERROR_VIDEOTYPE							= -26,
			ERROR_BITPERPIXEL						= -27,
			ERROR_WINDOWSIZE						= -28,
			ERROR_NORMAL_ABORT						= -29,
			ERROR_NOT_INITIALIZED					= -30,		/* Initialization routines need to be called first */
			ERROR_CU_BUSY							= -31,		/* The compression unit is busy */
			ERROR_INVALID_TABLE_TYPE				= -32,		/* q-factor tables type specified is incorrect */
			ERROR_UNEQUAL_TABLES					= -33,		/* Huffman DC/AC code count does not match */
			ERROR_INVALID_BUFFER					= -34,		/* invalid buffer size, longer than 4 x 32K */
			ERROR_MISSING_TILE_DATA					= -35,		/* found marker within compressed data */
			/// <summary>
			/// The accepted q range is 1 to 255 inclusive, so 0 and 256 both produce this code.
			/// </summary>
			ERROR_INVALID_QVALUE					= -36,		/* invalid q value (1 - 255) */
			ERROR_INVALIDDATA						= -37,		/* Not valid if COMN marker not the first one */
			/// <summary>
			/// This code is raised when the decoder does not match the one that encoded the data,
			/// even if the bytes themselves are intact.
			/// </summary>
			ERROR_INVALID_COMPRESSED_TYPE			= -38,		/* client tried to uncompress compressed data with
															// a decoder other than that used to encode it */
			ERROR_INVALID_COMPONENT_NUM				= -39,		/* component number overflow */
			ERROR_INVALID_PIXEL_TYPE				= -40,		/* pixel type for compression is not supported */
			ERROR_INVALID_PIXEL_SAMPLING			= -41,		/* pixel sampling is out of range */
			ERROR_INVALID_SOURCE_FILE				= -42,		/* compression source file is null or invalid */
			ERROR_INVALID_TARGET_FILE				= -43,		/* compression target file is null or invalid */
			/// <summary>
			/// The limit is strictly greater than 4 pixels, so an image 4 pixels wide or high is
			/// rejected.
			/// </summary>
			ERROR_INVALID_IMAGE_DIMS				= -44,		/* image X and Y must be > 4 pixels - COMP */
			/// <summary>
			/// The limit is strictly greater than 8 pixels, so a tile of exactly 8 pixels is
			/// rejected. The same bound applies to the work pixel buffer below.
			/// </summary>
			ERROR_INVALID_TILE_DIMS					= -45,		/* tiles X and Y must be > 8 pixels - COMP */
			ERROR_INVALID_PIX_BUFF_DIMS				= -46,		/* work pixel buffer dims must be > 8 pixels - COMP */
			ERROR_SEGMENT_OVERFLOW					= -47,		/* segment owerflow occured while decompressing - COMP */
			ERROR_INVALID_SUBSAMPLING				= -48,		/* vertical subsampling is not supported by the compressoin mode */
			ERROR_INVALID_Q_VIS_TABLE				= -49,		/* the Q-Vis stats table is corrupt - COMP */
			ERROR_INVALID_DC_CODE_TABLE				= -50,		/* the Huffman DC stats table is corrupt - COMP */
			ERROR_INVALID_AC_CODE_TABLE				= -51,		/* the Huffman AC stats table is corrupt - COMP */
			ERROR_INSUFFICIENT_DATA					= -52,		/* offset greater than equal to TOTAL data size - COMP */
			ERROR_MISSING_FUNC_POINTER				= -53,		/* required interrupt handler function pointer missing - COMP */
			ERROR_TOO_MANY_DC_CODE_TABLES			= -54,		/* number of Huffman DC tables out of range - COMP */
			ERROR_TOO_MANY_AC_CODE_TABLES			= -55,		/* number of Huffman AC tables out of range - COMP */
			ERROR_INVALID_SUBIMAGE					= -56,		/* subimage definition record is bad - COMP */
			ERROR_INVALID_ABORTION					= -57,		/* Intrp told us to abort encode/decode operation */
			ERROR_CU_NO_SUPPORT						= -58,		/* Compression unit does not support the operation - COMP */
			ERROR_CU_FAILURE						= -59,		/* Internal CU failure - COMP */
			ERROR_BAD_POINTER						= -60,		/* pointer was pointing to a wrong address - COMP */
			ERROR_HEADER_DATA_FAILURE				= -61,		/* header data retrieval failure */
			ERROR_COMPRESSED_DATA_FAILURE			= -62,		/* Image compressed data retrieval failure */
			ERROR_FIXEDPAL_DATA						= -63,		/* Incorrect fixed palette data/pointer error */
			ERROR_LOADFONT_DATA						= -64,		/* Loading TExt Font required */
			ERROR_NO_STAMP							= -65,		/* no leadtools stamp found in file */
			ERROR_G3CODE_INVALID					= -70,		/* BADDTADATA header returned by CU meaning stream is corrupt */
			ERROR_G3CODE_EOF						= -71,		/* EOF header returned by CU; when reading beyond the rw endof file condition */
			ERROR_G3CODE_EOL						= -72,		/* EOL header returned by CU; when reading beyond EOL condition */
			/// <summary>
			/// This code and ERROR_PREMATURE_EOL carry the same description. They remain separate
			/// values, so a handler has to test for each one.
			/// </summary>
			ERROR_PREMATURE_EOF						= -73,		/* could not find an entire EOL header; Return code if keep searching; try and read more lines above/below */
			ERROR_PREMATURE_EOL						= -74,		/* could not find an entire EOL header; Return code if keep searching; try and read more lines above/below */
			ERROR_UNCOMP_EOF						= -75,		/* dest buffer filled before finding EOL */
			ERROR_ACT_INCOMP						= -76,		/* toolkit active image and destination image incompatible */
			ERROR_BAD_DECODE_STATE					= -77,		/* destination was wide; but decoding state buffer has no EOL markers */
			ERROR_VERSION_NUMBER					= -78,		/* Invalid version number on the COMN marker */


			ERROR_PANWINDOW_NOT_CREATED				= -91,

			ERROR_NOT_ENOUGH_IMAGES					= -92,		/* fewer than the requested number of images loaded */
			/// <summary>
			/// Some error codes, such as this one and ERROR_NORMAL_ABORT, stand for a deliberate
			/// stop rather than a fault. CheckError still throws for them, so callers that want to
			/// tell a cancel from a failure must catch the exception and look at the code.
			/// </summary>
			ERROR_USER_ABORT						= -100,

			ERROR_BAD_TAG							= -140,
			ERROR_INVALID_STAMP_SIZE				= -141,
			ERROR_BAD_STAMP							= -142,

			ERROR_DOCUMENT_NOT_ENABLED				= -143,
			ERROR_IMAGE_EMPTY						= -144,
			ERROR_NO_CHANGE							= -145,

			ERROR_LZW_LOCKED						= -146,		/* IDS_LOCK_LZW2_EVAL - lzw2 is locked in your trial version */

			ERROR_FPXEXTENSIONS_LOCKED				= -147,		/* fpx library can only work in the express proffesional, and document edition */

			ERROR_ANN_LOCKED						= -148,		/* ANN is locked in your trial version */

			ERROR_EXCEPTION							= -149,		/* Exception occur during execution */

			ERROR_LTDIS_NOT_LOADED					= -200,
			ERROR_LTFIL_NOT_LOADED					= -201,

			ERROR_RECORDING							= -250,		/* can't change buffer or quality while recording */
			ERROR_COMPRESSOR						= -251,		/* failed to set compression options */
			ERROR_SOUND_DEVICE						= -252,
			ERROR_DEVICE_INUSE						= -253,
			ERROR_INV_TRACKTYPE						= -254,
			ERROR_NO_SOUNDCARD						= -255,
			ERROR_NOT_RECORDING						= -256,		/* must be recording to pause */
			ERROR_INV_MODE							= -257,
			ERROR_NO_VIDEO_MODULE					= -258,		/* can't load video.dll */
			ERROR_QUEUE_FULL						= -259,
			ERROR_CONFIGURE_RESTART					= -260,
			ERROR_INV_HANDLE						= -261,

			ERROR_HOST_RESOLVE						= -270,		/* error resolving host name */
			ERROR_CANT_INITIALIZE					= -271,		/* can't make RemoteInit() call */
			ERROR_NO_CONNECTION						= -272,
			ERROR_HOST_NOT_FOUND					= -273,
			ERROR_NOT_SERVER						= -274,
			ERROR_NO_CONNECTIONS					= -275,
			ERROR_CONNECT_REFUSED					= -276,
			ERROR_IS_CONNECTED						= -277,		/* trying to connect to an already connected socket */
			ERROR_NET_UNREACH						= -278,
			ERROR_TIME_OUT							= -279,
			ERROR_NET_DOWN							= -280,		/* the network subsystem is down */
			ERROR_NO_BUFFERS						= -281,		/* no buffer space available */
			ERROR_NO_FILE_DESCR						= -282,		/* n file descriptors are in use */
			ERROR_DATA_QUEUED						= -283,		/* can't execute when data is queued */
			ERROR_UNKNOWN							= -284,
			ERROR_CONNECT_RESET						= -285,
			ERROR_TRANSFER_ABORTED					= -286,

			ERROR_DSHOW_FAILURE						= -287,
			ERROR_REGISTRY_READ						= -288,
			ERROR_WAVE_FORMAT						= -289,
			ERROR_BUFFER_TOO_SMALL					= -290,
			ERROR_WAVE_CONVERT						= -291,
			ERROR_MULTIMEDIA_NOT_ENABLED			= -292,
			ERROR_CAP_CONNECT						= -293,
			ERROR_CAP_DISCONNECT					= -294,
			ERROR_DISK_ISFULL						= -295,
			ERROR_CAP_OVERLAY						= -296,
			ERROR_CAP_PREVIEW						= -297,
			ERROR_CAP_COPY							= -298,
			ERROR_CAP_WINDOW						= -299,
			ERROR_CAP_ISCAPTURING					= -300,

			ERROR_NO_STREAMS						= -301,		/* No streams are available for file I/O over Flashpix And UsrHook is NULL*/
			ERROR_CREATE_STREAM						= -302,		/* Cannot create the file or stream that will hold the FlashPix image And UsrHook is NULL*/
			ERROR_FRAME_DELETE						= -303,		/* Cannot delete the frame in this FPX mode */

			ERROR_DXF_FILTER_MISSING				= -309,		/* DXF filter pack missing */
			ERROR_PAGE_NOT_FOUND					= -310,
			ERROR_DELETE_LAST_PAGE					= -311,
			ERROR_NO_HOTKEY							= -312,


			ERROR_CANNOT_CREATE_HOTKEY_WINDOW		= -313,

			ERROR_MEDICAL_NOT_ENABLED				= -314,		/* Medical is not enabled */
			ERROR_JBIG_NOT_ENABLED					= -315,		/* JBIG is not enabled */
			ERROR_UNDO_STACK_EMPTY					= -316,		/* UNDO stack is empty */
			ERROR_NO_TOOLBAR						= -317,		/* tool bar is not found */


			ERROR_MEDICAL_NET_NOT_ENABLED			= -318,		/* Medical network is not enabled */
			ERROR_JBIG_FILTER_MISSING				= -319,		/* JBIG filter is missing */
			ERROR_WMF_FILTER_MISSING				= -349,		/* WMF filter pack missing */
			ERROR_BROWSE_FAILED						= -350,
			ERROR_NOTHING_TO_DO						= -351,
			ERROR_INTERNET_NOT_ENABLED				= -352,
			ERROR_LVKRN_MISSING						= -353,/* Piccolo is missing */
			ERROR_CMW_LOCKED						= -354,
			ERROR_CMW_FILTER_MISSING				= -355,/* CMW, MWF image pack Library not loaded. */
			ERROR_CMP_FILTER_MISSING				= -356,/* compupic find function returns 0 */
			ERROR_FAX_FILTER_MISSING				= -357,/* Fax filter pack missing */
			ERROR_PDF_FILTER_MISSING				= -358,/* PDF filter pack missing */
			ERROR_TIF_FILTER_MISSING				= -359,/* TIF filter pack missing */

			ERROR_VECTOR_NOT_ENABLED				= -400,
			ERROR_VECTOR_DXF_NOT_ENABLED 			= -401,
			ERROR_VECTOR_DWG_NOT_ENABLED 			= -402,
			ERROR_VECTOR_MISC_NOT_ENABLED			= -403,
			ERROR_TAG_MISSING						= -404,
			ERROR_VECTOR_DWF_NOT_ENABLED			= -405,
			ERROR_NO_UNDO_STACK						= -406,
			ERROR_UNDO_DISABLED						= -407,
			ERROR_PDF_NOT_ENABLED					= -408,		/* PDF 2D is not enabled */
			ERROR_ENTENSIONS_MISSING				= -409, /* entensions pack is missing */

			/* WARNING! IF YOU CHANGE THE ABOVE CODES; IMMEDIATELY NOTIFY ALL OUTSIDE CORPORATIONS/CUSTOMERS; */

			/* START: JPEG 2000 Errors */
			ERROR_JP2_FAILURE						= -530,
			/// <summary>
			/// The JPEG 2000 codes run from -530 to -532 and the J2K codes continue straight on
			/// from -533. Adding a code to either group would collide with the other.
			/// </summary>
			ERROR_JP2_SIGNATURE						= -531,
			ERROR_JP2_UNSUPPORTED					= -532,
			/* END: JPEG 2000 Errors */

			/* START: J2K Errors */
			ERROR_J2K_FAILURE						= -533,
			ERROR_J2K_NO_SOC						= -534,
			ERROR_J2K_NO_SOT						= -535,
			ERROR_J2K_INFORMATION_SET				= -536,
			ERROR_J2K_LOW_TARGET_SIZE				= -537,

			/// <summary>
			/// The J2K group ends at -542 and the next group starts at -700, so new J2K codes must
			/// stay within this range.
			/// </summary>
			ERROR_J2K_DECOMPOSITION_LEVEL			= -538,
			ERROR_J2K_MARKER_VALUE					= -539,
			ERROR_J2K_UNSUPPORTED					= -540,
			ERROR_J2K_FILTER_MISSING				= -541,
			ERROR_J2K_LOCKED						= -542,
			/* END: J2K Errors */

			/* MRC and Segmentation errors */
			ERROR_INV_SEG_HANDLE					= -700,
			ERROR_INV_SEG_DATA						= -701,
			ERROR_INV_LAYER_DATA					= -702,
			ERROR_MRC_NOT_ALLOCATED					= -703,
			ERROR_INV_MIN_SEGMENT					= -704,
			ERROR_SEGMENTATION_FAILURE				= -705,
			ERROR_MRC_INV_PAGE						= -706,

			/* PDF Errors */
			ERROR_PDF_FILE_ENCRYPTED				= -721,		/* PDF document is encrypted */
			/// <summary>
			/// Unlike ERROR_PDF_FILE_ENCRYPTED, this code covers the case where a password was
			/// given but is wrong, as well as the case where none was given.
			/// </summary>
			ERROR_PDF_INVALID_PASSWORD				= -722,		/* PDF document is encrypted and user password is wrong or not provided */
			ERROR_PDF_FAX_NOT_ENABLED				= -723,		/* Fax CCITT encoder/decoder not enabled */
			ERROR_PDF_JPEG_NOT_ENABLED				= -724,		/* JPEG encoder/decoder not enabled */
			ERROR_PDF_INV_DOC_STRUCTURING_COMMENTS	= -725,		/* Document Structuring Comment: not followed by '%%Page:' */
			ERROR_PDF_FONTS_DIRECTORY_NOT_FOUND		= -726,		/* Fonts directory not found */
			ERROR_PDF_CANNOT_EDIT_FILE				= -727,		/* Cannot modify PDF file! */
			ERROR_PDF_BAD_CONTENT					= -728,		/* Invlaid PDF content in one or more pages */
			ERROR_PDF_BAD_INITIALIZATION_FILES		= -729,		/* One or more initialization files (mapping files or config files) are corrupted */

			/* Color format errors */
			ERROR_INVALID_FORMAT					= -785,
			ERROR_UNSUPPORTED_METHOD				= -786,
			ERROR_OPENING_PROFILE					= -787,		/* Failed to open ICC profile, or profile is invalid */
			ERROR_INVALID_COLOR_PROFILE				= -788,
			ERROR_INVALID_STRUCT_SIZE				= -789,
			ERROR_U_V_NOT_MULTIPLES					= -791,
			/// <summary>
			/// The value is written without the column alignment used elsewhere. It is still -792,
			/// and the number -790 between this group's codes is not assigned.
			/// </summary>
			ERROR_NO_NONPLANAR_VERTICAL_SUBSAMPLING_SUPPORTED =-792,
			ERROR_PLANAR_ALIGNMENT_NOT_SUPPORTED 	= -793,
			ERROR_UNSUPPORTED_CONVERSION 			= -794,
			ERROR_TRUNCATE_HEIGHT					= -795,
			ERROR_TRUNCATE_WIDTH					= -796,
			ERROR_TRUNCATE_WIDTH_AND_HEIGHT			= -797,


			ERROR_LAYER_MISSING						= -800,
			ERROR_BAD_MARKER						= -801,
			ERROR_AUDIO_MISSING						= -802,	/* sound data missing from the multi-threaded image files */
			ERROR_DICOM_NOT_ENABLED					= -803,	/* Dicom support in ltfil is not enabled */

			ERROR_EXTGRAY_NOT_ENABLED				= -804,		/* Extended Grayscale not enabled */

			ERROR_FILE_READONLY						= -805,		/* The file is opened for reading */

			ERROR_BAD_RESYNC_MARKER					= -806,		/* Bad lossless JPEG resync marker */
			ERROR_LTCLR_MISSING						= -807,		/* Missing Colors Pack */
			ERROR_MARKER_SIZE_TOO_BIG				= -808,		/* Marker size is too big for LeadTools to support */
			ERROR_MARKER_MISSING					= -809,		/* Missing Marker (scan) */
			/// <summary>
			/// This name and ERROR_ENTENSIONS_MISSING (-409) share a comment but have different
			/// values. Compare against the number the routine returned, not against a description.
			/// </summary>
			ERROR_EXTENSIONS_MISSING				= -810,		/* entensions pack is missing */
			ERROR_MARKER_INDEX						= -811,		/* Invalid marker index */
			ERROR_NO_PROFILE						= -812,
			ERROR_DECODING_PROFILE					= -813,
			ERROR_NULL_PTR							= -814,		/* a returned NULL pointer  */
			ERROR_NO_OVERLAY						= -815,		/* no overlays found in the TIFF file */
			ERROR_OVERLAY_INDEX						= -816,		/* Invalid overlay image index */
			ERROR_CORRUPT_PROFILE					= -817,		/* Corrupt embedded ICC profile */
			ERROR_LTSGM_MISSING						= -818,		/* Segmentation (LTSGM) is missing */

			ERROR_DCR_FILTER_MISSING				= -819,		/* Kodak filter pack missing (dcr)*/
			ERROR_KDC_FILTER_MISSING				= -820,		/* Kodak filter pack missing (kdc)*/
			ERROR_DCS_FILTER_MISSING				= -821,		/* Kodak filter pack missing (dcs)*/
			/// <summary>
			/// Codes from -900 onward cover helper libraries that are not loaded and TIFF editing
			/// limits. They are negative, so CheckError throws for every one of them.
			/// </summary>
			ERROR_LTCLR_DLL_NOTLOADED				= -900,
			ERROR_LTDLGRES_DLL_NOTLOADED			= -901,
			ERROR_LTDLG_COLOR_NOTINITIALIZE			= -902,
			ERROR_IMAGE_SIZE						= -910,
			ERROR_NO_MESSAGE						= -911,
			ERROR_INV_PASSWORD						= -912,
			ERROR_TIFF_COMMAND_NOT_ALLOWED			= -913,
			ERROR_BAD_TIFF_TAG_VALUE				= -914,		/* Bad TAG value in TIFF file */
			ERROR_NOT_MULTIPAGE_TIFF_FILE			= -915,		/* Not multipage TIFF file */
			ERROR_DELETE_TIFF_FILE_NOT_ALLOWED		= -916,		/* Delete TIFF file is not allowed */
			ERROR_LTPRO_NOT_ENABLED					= -930,		/* External language support (ltpro) is not enabled */
		}
	}
}
