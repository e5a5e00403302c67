using System.Text;

namespace Leadtools
{
   /// <summary>
   /// Managed wrapper around the native file information buffer, in the manner of SaveFileOption:
   /// every member is read from the buffer through the native helpers.
   /// </summary>
   internal class FileInfo
   {
      private byte[] _struct;

      /// <summary>
      /// Creates a zero-filled buffer of the native size with STRUCTSIZE set.
      /// </summary>
      public FileInfo()
      {
         int size = Ltkrn.L_CFHelperGetFileInfoSize();
         _struct = new byte[size];
         Ltkrn.L_CFHelperSetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.STRUCTSIZE, size);
      }

      /// <summary>
      /// Wraps a buffer a native call filled; the array is kept, not copied.
      /// </summary>
      public FileInfo(byte[] info)
      {
         _struct = info;
      }

      public byte[] StructBuffer
      {
         get
         {
            return _struct;
         }
      }

      public int StructSize
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.STRUCTSIZE);
         }
      }

      public int Format
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.FORMAT);
         }
         set
         {
            Ltkrn.L_CFHelperSetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.FORMAT, value);
         }
      }

      public int Width
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.WIDTH);
         }
      }

      public int Height
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.HEIGHT);
         }
      }

      public int BitsPerPixel
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.BITSPERPIXEL);
         }
      }

      public long SizeDisk
      {
         get
         {
            return (uint)Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.SIZEDISK);
         }
      }

      public int SizeMemory
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.SIZEMEM);
         }
      }

      public int ViewPerspective
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.VIEWPERSPECTIVE);
         }
      }

      public int Order
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.ORDER);
         }
      }

      public int PageNumber
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.PAGENUMBER);
         }
      }

      public int TotalPages
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.TOTALPAGES);
         }
      }

      public int XResolution
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.XRESOLUTION);
         }
      }

      public int YResolution
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.YRESOLUTION);
         }
      }

      public int Flags
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.FLAGS);
         }
         set
         {
            Ltkrn.L_CFHelperSetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.FLAGS, value);
         }
      }

      public int GlobalLoop
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.GLOBALLOOP);
         }
      }

      public int GlobalWidth
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.GLOBALWIDTH);
         }
      }

      public int GlobalHeight
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.GLOBALHEIGHT);
         }
      }

      public int GlobalBackground
      {
         get
         {
            return Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.GLOBALBACKGROUND);
         }
      }

      public long Ifd
      {
         get
         {
            return (uint)Ltkrn.L_CFHelperGetFileInfoMemberInt(_struct, Ltkrn.FILEINFO_INT_MEMBERS.IFD);
         }
      }

      public string Name
      {
         get
         {
            StringBuilder name = new StringBuilder(Ltfil.FILEINFO_NAME_SIZE);
            Ltkrn.L_CFHelperGetFileInfoName(_struct, name);
            return name.ToString();
         }
      }

      public string Compression
      {
         get
         {
            StringBuilder compression = new StringBuilder(Ltfil.FILEINFO_COMPRESSION_SIZE);
            Ltkrn.L_CFHelperGetFileInfoCompression(_struct, compression);
            return compression.ToString();
         }
      }

      public byte[] GlobalPalette
      {
         get
         {
            byte[] palette = new byte[Ltfil.FILEINFO_PALETTE_SIZE];
            Ltkrn.L_CFHelperGetFileInfoGlobalPalette(_struct, palette);
            return palette;
         }
      }
   }
}
