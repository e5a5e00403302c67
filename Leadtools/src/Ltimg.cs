using System;
using System.Runtime.InteropServices;

namespace Leadtools
{
	/// <summary>
	/// Summary description for Ltimg.
	/// </summary>
	internal sealed class Ltimg
	{
		// structures
		#region Structure Definitions
		/// <summary>L_UserFilterBitmap, structure that will hold the kernel info</summary>
		[StructLayout( LayoutKind.Sequential )]
        public class USERFLT
		{
			/// <summary>
			/// The fields default to zero, so uStructSize is not filled in automatically the way it
			/// is in the Ltfil structs; the caller must set it.
			/// </summary>
			public uint uStructSize = 0;
			public uint ufltWidth = 0;
			public uint ufltHeight = 0;
			public Int32 uCenterX = 0;
			public Int32 uCenterY = 0;
			public uint ufltDivisor = 0;
			public Int32 nfltOffset = 0;
			public uint ufltFlag = 0;
			/// <summary>
			/// ufltMatrix is a 32-bit int that stands for a native pointer. That only holds on a
			/// 32-bit process, and the array it points to must stay pinned while the filter runs.
			/// </summary>
			public Int32 ufltMatrix = 0; // void *
		}

		/// <summary>
		/// Structure that holds the information about L_AutoColorLevelBitmap 
		/// This structure must be allocated by the user, it is filled if not left NULL
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
        public class LVLCLR
		{
			public uint uStructSize = 0;
			public uint uMasterMinInput = 0;
			public uint uMasterMaxInput = 0;
			public uint uMasterMinOutput = 0;
			public uint uMasterMaxOutput = 0;
			public uint uMasterGamma = 0;
			public uint uRedMinInput = 0;
			public uint uRedMaxInput = 0;
			public uint uRedMinOutput = 0;
			public uint uRedMaxOutput = 0;
			public uint uRedGamma = 0;
			public uint uGreenMinInput = 0;
			public uint uGreenMaxInput = 0;
			public uint uGreenMinOutput = 0;
			public uint uGreenMaxOutput = 0;
			public uint uGreenGamma = 0;
			public uint uBlueMinInput = 0;
			public uint uBlueMaxInput = 0;
			public uint uBlueMinOutput = 0;
			public uint uBlueMaxOutput = 0;
			public uint uBlueGamma = 0;
		}

		#region LVLCLRINF
		/// <summary>LVLCLRINF: Threshold information structure</summary>
		public struct LVLCLRINF
		{
			public uint uMinInput;      /* min input level */
			public uint uMaxInput;      /* max input level */
			public uint uMinOutput;     /* min output level */
			public uint uMaxOutput;     /* max output level */
			public uint uGamma;       /* gamma */
		}
		#endregion

		#endregion

		#region Leadtools.ImageProcessing imports
            /// <summary>This function applies a user-defined filter to an image.</summary>
        [DllImport("Ltimgefxu.dll", EntryPoint = "L_UserFilterBitmap", CharSet = CharSet.Unicode)]
        public static extern int L_UserFilterBitmap(
           [In, Out] Leadtools.Internal.BitmapHandle pBitmap,
           [In, Out] IntPtr pFilter,
           uint uFlags
           );

            /// <summary>
            /// Converts a color or grayscale bitmap to a monochome bitmap using the Dynamic Binarization.
            /// </summary>
            [DllImport("ltimgclru.dll", EntryPoint = "L_DynamicBinaryBitmap", CharSet = CharSet.Unicode)]
        public static extern int L_DynamicBinaryBitmap(
           [In, Out] Leadtools.Internal.BitmapHandle pBitmap,
           uint uDim,
           uint uLocalContrast,
           uint uFlags
           );

            /// <summary>This function processes a 16 bit-per-color-channel color, 8bpp grayscale or 24bpp/32bpp bitmap to adust its colors, contrast and intensity</summary>
        /// <remarks>
        /// The bitmap can be of any pixel format. If lpLvlClr is not NULL, the function will read the threshold of the selected flags and apply it on each color channel.  If lpLvlClr is NULL, the function will automatically calculate the threshold for each color channel and apply it. The pixel format of the image will change in some cases
        /// </remarks>
        [DllImport("ltimgclru.dll", EntryPoint = "L_AutoColorLevelBitmap", CharSet = CharSet.Unicode)]
        public static extern int L_AutoColorLevelBitmap(
           /// <param param-name="pBitmap">
           /// Pointer to the LEAD Raster bitmap object.
           /// </param>
           [In, Out] Leadtools.Internal.BitmapHandle pBitmap,
           /// <param param-name="pLvlClr">
           /// Pointer to the LVLCLR structure containing the thresholds' information. 
           /// </param>
           [In, Out] IntPtr pLvlClr,
           /// <param param-name="uBlackClip">
           /// Specifies the percentage of the darker color values that will be cut and considered as Black color in the final image result.
           /// </param>
           uint uBlackClip,
           /// <param param-name="uWhiteClip">
           /// Specifies the percentage of the lighter color values that will be cut and considered as White color in the final image result.
           /// </param>
           uint uWhiteClip,
           /// <param param-name="uFlags">
           /// Sets the dynamic color level control. If more than one flag is set, the results is the combination of both flags.
           /// </param>
           uint uFlags
           );
        #endregion

        #region Leadtools.ImageProcessing imports : CORE (not having associated Formatter)
            /// <summary>Deskews the input bitmap, but does not limit the output bitmap's page size.</summary>
            [DllImport("ltimgcoru.dll", EntryPoint = "L_DeskewBitmapExt", CharSet = CharSet.Unicode)]
        public static extern int L_DeskewBitmapExt(
			[In, Out] Leadtools.Internal.BitmapHandle pBitmap,
			ref int pnAngle,
			uint uAngleRange,
			uint uAngleResolution,
			uint crFill,
			uint uFlags
			);

            /// <summary>Removes noise from the specified image.</summary>
            [DllImport("ltimgcoru.dll", EntryPoint = "L_DespeckleBitmap", CharSet = CharSet.Unicode)]
        public static extern int L_DespeckleBitmap(
			[In, Out] Leadtools.Internal.BitmapHandle pBitmap,
			uint uFlags
			);

            /// <summary>Trims the border of an image that is deemed blank</summary>
            [DllImport("ltimgcoru.dll", EntryPoint = "L_AutoTrimBitmap", CharSet = CharSet.Unicode)]
        public static extern int L_AutoTrimBitmap(
            [In, Out] Leadtools.Internal.BitmapHandle pBitmap,
            /// <param param-name="uThreshold">
            /// Specifies the threshold to use to determine if a pixel is considered blank. Pixels with values less than or equal to this threshold will be considered blank. This has to be a value between 0 (black) and 100 (white), inclusive. Higher values result in "more" blankness.
            /// </param>
            uint uThreshold,
            uint uFlags
            );
        #endregion

        /// <summary>
        /// The private constructor keeps this class from being created.
        /// </summary>
        private Ltimg()
        {
        }

    /// <summary>
    /// Flags for controlling the Auto Color Level functions.
    /// </summary>
    [Flags]
    public enum AutoColorLevelFlags
    {
      /// <summary>
      /// These values are not separate bits: AUTO_INTENSITY is 3, which is the same as AUTO_LEVEL |
      /// AUTO_CONTRAST. Despite the Flags attribute, testing them with HasFlag gives misleading
      /// results.
      /// </summary>
      AUTO_LEVEL = 0x00000001,         //use levels; the format and number of colors is the same as the source image.			
			AUTO_CONTRAST = 0x00000002,         //use contrast; if the bitmap type is monochrome it will just return success.			
			AUTO_INTENSITY = 0x00000003,			   //use intensity; no matter if the bitmap is a color one or monochrome it will convert it to a gray scaled with 256 colors.			
			AUTO_NOPROCESS = 0x00000004          //if this flag is specified, auto level functions will not process but only calc auto level data.			
		}

        /// <summary>
        /// Flags for controlling the DeskewExt function.
        /// </summary>
        [Flags]
        public enum DeskewExtFlags
        {
            /// <summary>
            /// Several members are zero and only name the default choice of their group, so they
            /// cannot be tested with a bitwise AND. To change behavior, OR in the nonzero partner
            /// of each group.
            /// </summary>
            DSKW_PROCESS = 0x00000000,	// do remove the skew 
			DSKW_NOPROCESS	 = 0x00000001,	// don't do anything to the image
			DSKW_FILL		       = 0x00000000,	// fill the white space created by the deskew operation
			DSKW_NOFILL		     = 0x00000010,	// don't fill the white space
			DSKW_NOTHRESHOLD = 0x00000000,	// do not convert the image during deskew operation (faster)
			DSKW_THRESHOLD 	 = 0x00000100,	// convert color/grayscale images during deskew operation 
			DSKW_LINEAR		   = 0x00000000,	// do Linear interpolation, e.g. faster but image quality is lower (DSKW_resample is off)
			DSKW_RESAMPLE    = 0x00001000,	// do NN interpolation, e.g. image quality is better but lot slower (DSKW_resample is on)
			DSKW_BICUBIC	   = 0x00002000,	// do Cubic interpolation, e.g. image quality is the best but slower (DSKW_bicubic is on)
			DSKW_DOCUMENTIMAGE = 0x00000000,	// Image is binary document image, use filling feature.
			DSKW_DOCUMENTANDPICTURE = 0x00010000 // Image is combination of binary document and continuous-tone picture, Don't use filling feature.	
		}

        /// <summary>
        /// Describes how the filter results are combined for the structure <see cref="USERFLT"/>.
        /// </summary>
        [Flags]
        public enum USERFLT_FLAGS
        {
            /// <summary>
            /// UD_SUM is zero and is the default, so it can only be detected when neither UD_MAX
            /// nor UD_MIN is set.
            /// </summary>
            UD_SUM = 0x00000000,
            UD_MAX = 0x00000001,
            UD_MIN = 0x00000002
        }
	}
}
