/*
 * Wraps the Ltfil file functions for reading file information, loading, thumbnails and stamps,
 * saving, converting, and loading from chunks of data, passing each native result code to
 * Lterr.CheckError. Every operation reads its settings from the single CodecsOptions instance in
 * _options, and several write the requested page number or save flags into it before the native
 * call, so those values stay there for later calls. The public Load and Save overloads pack their
 * arguments into LoadParams or SaveParams and go through the private Load and Save, which add
 * flags taken from the options. Feed loading is a sequence kept in _hFeedLoad and _feedLoadImage:
 * StartFeedLoad, then any number of FeedLoad calls, then StopFeedLoad or CancelFeedLoad.
 */
namespace Leadtools.Codecs
{
   public partial class RasterCodecs
   {
      #region Constructors ................................................

      /// <summary>
      /// Starts with default options and no feed load in progress, which is the state StartFeedLoad
      /// requires.
      /// </summary>
      public RasterCodecs()
      {
         _options = new CodecsOptions();
         _hFeedLoad = System.IntPtr.Zero;
         _feedLoadImage = null;
      } // RasterCodecs

      #endregion

      #region File information ............................................

      /// <summary>
      /// Reads file information for one page, without loading the image, and wraps the result in a
      /// CodecsImageInfo.
      /// </summary>
      public CodecsImageInfo GetInformation(string fileName, int pageNumber)
      {
         // No extra info flags are requested, so the call uses its default behaviour.
         Ltfil.FileInfoFlags infoFlags = Ltfil.FileInfoFlags.None;
         // Fix the page number first
         _options.LoadFileOption.PageNumber = pageNumber;

         FileInfo info = new FileInfo();
         byte[] buffer = info.StructBuffer;
         // The page number was written into the shared load options just above, so the call reads
         // that page, and any later call that does not set its own page number also gets it.
         int result = Ltfil.L_FileInfo(fileName, buffer, (uint)info.StructSize, (uint)infoFlags, _options.LoadFileOption);
         // Rebuilds the FileInfo from the buffer so that values written by L_FileInfo are the ones
         // returned; this happens before the result is checked.
         info = new FileInfo(buffer);
         Lterr.CheckError(result);
         return new CodecsImageInfo(info);
      } // GetInformation

      #endregion

      #region Image load options ..........................................

      /// <summary>
      /// Returns the same instance on every call, so changes made through it affect every later
      /// load, save or convert on this object.
      /// </summary>
      public CodecsOptions Options
      {
         get
         {
            return _options;
         }
      } // Options

      #endregion

      #region Image load ..................................................

      public RasterImage Load(string fileName,
                              int bitsPerPixel, CodecsLoadByteOrder order,
                              int pageNumber)
      {
         // Packs the arguments and hands them to the private Load, where the option flags are
         // added.
         return Load(new LoadParams(fileName, bitsPerPixel, order, pageNumber));
      } // Load

      // This is the main Load function, everything calls it directly or indirectly
      private RasterImage Load(LoadParams loadParams)
      {
         // Starts from the configured load flags each time; the flags in LoadParams are replaced,
         // not combined.
         loadParams.LoadFlags = _options.LoadFlags;
         if (_options.Load.AllocateImage)
            loadParams.LoadFlags |= Ltfil.LoadFileFlags.LOADFILE_ALLOCATE;
         if (_options.Load.StoreDataInImage)
            loadParams.LoadFlags |= Ltfil.LoadFileFlags.LOADFILE_STORE;

         // Useful locals
         Leadtools.Internal.BitmapHandle handle = new Leadtools.Internal.BitmapHandle();
         RasterImageFormat format;

         // Copies the page number into the shared load options, because the native call reads the
         // page from those options and not from loadParams.
         _options.LoadFileOption.PageNumber = loadParams.PageNumber;
         int result = LoadOnePage(handle, loadParams, out format);

         // A successful load that did not allocate the image is an error
         if (result == 1 && !handle.IsFlagged(Leadtools.Internal.BitmapHandle.FlagsMask.Allocated))
            result = -1;

         // Only 1 counts as success here; for example a native result of 1 without the Allocated
         // flag was turned into -1 just above and so reaches CheckError.
         if (result != 1)  // unexpected result
            Lterr.CheckError(result);

         // Create the image
         RasterImage retImage = new RasterImage(handle);
         // Format is the one reported by LoadOnePage, which is Unknown unless the load returned 1.
         retImage.OriginalFormat = format;
         return retImage;
      } // Load

      /// <summary>
      /// Builds a thumbnail of one page using the given thumbnail options and the shared load
      /// options.
      /// </summary>
      public RasterImage ReadThumbnail(string fileName, CodecsThumbnailOptions options, int pageNumber)
      {
         Leadtools.Internal.BitmapHandle handle = new Leadtools.Internal.BitmapHandle();
         Ltfil.THUMBOPTIONS thumbnailOptions = options.ThumbOptions;
         // The structure size field is filled in from the marshalled size before the structure is
         // passed to the native call.
         thumbnailOptions.uStructSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(Ltfil.THUMBOPTIONS));

         // Make sure the page number is set correctly
         _options.LoadFileOption.PageNumber = pageNumber;

         // The three IntPtr.Zero arguments pass nothing for those native parameters.
         int result = Ltfil.L_CreateThumbnailFromFile(fileName, handle, Leadtools.Internal.BitmapHandle.SizeOf, thumbnailOptions, System.IntPtr.Zero, System.IntPtr.Zero, _options.LoadFileOption, System.IntPtr.Zero);
         Lterr.CheckError(result); // Or you may return a null image

         return new RasterImage(handle);
      } // ReadThumbnail

      /// <summary>
      /// Reads the stamp image stored in one page of the file into a new image.
      /// </summary>
      public RasterImage ReadStamp(string fileName, int pageNumber)
      {
         Leadtools.Internal.BitmapHandle handle = new Leadtools.Internal.BitmapHandle();

         // Make sure the page number is set correctly
         _options.LoadFileOption.PageNumber = pageNumber;

         int result = Ltfil.L_ReadFileStamp(fileName, handle, Leadtools.Internal.BitmapHandle.SizeOf, _options.LoadFileOption);
         Lterr.CheckError(result); // Or you may return a null image

         return new RasterImage(handle);
      } // ReadStamp

      /// <summary>
      /// Loads one page into bitmap and reports the file format through format; it returns the raw
      /// native result, so callers decide what counts as failure.
      /// </summary>
      private int LoadOnePage(Leadtools.Internal.BitmapHandle bitmap, LoadParams loadParams, out RasterImageFormat format)
      {
         int result;
         // Allocate a file info structure and set the format to let the load function know what to call
         FileInfo info = new FileInfo();
         // When a format is set in the options, it is written into the info structure together
         // with FILEINFO_USEFORMAT; with Unknown, the info is passed without these settings.
         if (Options.Load.Format != RasterImageFormat.Unknown)
         {
            info.Format = (int)Options.Load.Format;
            info.Flags |= (int)Ltfil.FileInfoFlags.FILEINFO_USEFORMAT;
         }

         // Call LoadFile
         byte[] buffer = info.StructBuffer;
         // The info buffer goes in as the last argument, and after the call it is read back to
         // learn the file format.
         result = Ltfil.L_LoadFile(loadParams.FileName, bitmap, Leadtools.Internal.BitmapHandle.SizeOf, loadParams.BitsPerPixel, (int)loadParams.Order, (uint)loadParams.LoadFlags, System.IntPtr.Zero, System.IntPtr.Zero, _options.LoadFileOption, buffer);
         info = new FileInfo(buffer);
         // For example, a result of 1 with a detected format value in the buffer gives that format
         // cast to RasterImageFormat; any other result gives Unknown.
         format = result == 1 ? (RasterImageFormat)info.Format : RasterImageFormat.Unknown;
         return result;
      } // LoadOnePage

      #endregion

      #region Image save ..................................................

      /// <summary>
      /// Packs the arguments into SaveParams, with UseStamp left false, and saves through the
      /// private Save.
      /// </summary>
      public void Save(RasterImage image, string fileName,
                       RasterImageFormat format, int bitsPerPixel,
                       int pageNumber, CodecsSavePageMode pageMode)
      {
         Save(new SaveParams(image, fileName, format, bitsPerPixel, pageNumber, pageMode));
      } // Save

      /// <summary>
      /// Writes the image as a stamp: UseStamp is true, so SaveOnePage calls L_WriteFileStamp,
      /// which takes only the file name, image and save options, and the Unknown format and 0 bits
      /// per pixel are not used for the write.
      /// </summary>
      public void SaveStamp(RasterImage image, string fileName, int pageNumber, CodecsSavePageMode pageMode)
      {
         Save(new SaveParams(image, fileName, RasterImageFormat.Unknown, 0, true, pageNumber, pageMode));
      } // SaveStamp

      // This is the main Save function, everything calls it directly or indirectly
      private void Save(SaveParams saveParams)
      {
         // Save single image
         SaveOnePage(saveParams);
      } // Save

      /// <summary>
      /// Translates the page mode into a page number and flags in the shared save options, picks
      /// the palette flags, then calls the stamp writer or the file saver.
      /// </summary>
      private void SaveOnePage(SaveParams saveParams)
      {
         // Clears the insert and delete-page flags left in the shared options by an earlier Insert
         // or Replace, so an Overwrite after a Replace does not still delete a page.
         _options.SaveFileOption.Flags &= ~(int)(Ltfil.SaveFileOptionFlags.FILEOPTION_DELETEPAGE | Ltfil.SaveFileOptionFlags.FILEOPTION_INSERT);

         // Overwrite sets page 1 and Append sets page 2, ignoring saveParams.PageNumber; Insert
         // with page 3 sets page 3 plus FILEOPTION_INSERT, and Replace sets page 3 plus
         // FILEOPTION_DELETEPAGE.
         switch (saveParams.PageMode)
         {
            case CodecsSavePageMode.Overwrite: // Save the image (overwriting the whole file)
               _options.SaveFileOption.PageNumber = 1;
               break;

            case CodecsSavePageMode.Append: // Adding new page
               _options.SaveFileOption.PageNumber = 2;
               break;

            case CodecsSavePageMode.Insert: // Insert new page
               _options.SaveFileOption.PageNumber = saveParams.PageNumber;
               _options.SaveFileOption.Flags |= (int)Ltfil.SaveFileOptionFlags.FILEOPTION_INSERT;
               break;

            case CodecsSavePageMode.Replace:
               _options.SaveFileOption.PageNumber = saveParams.PageNumber;
               _options.SaveFileOption.Flags |= (int)Ltfil.SaveFileOptionFlags.FILEOPTION_DELETEPAGE;
               break;
         }

         // Useful locals
         RasterImage thisImage = saveParams.Image;
         Leadtools.Internal.BitmapHandle handle = thisImage.InternalImage;
         // The quality factor comes from the options for the target format rather than from the
         // caller.
         int realQualityFactor = _options.GetRealQualityFactor(saveParams.Format);
         Ltfil.SaveFileFlags saveFlags = _options.SaveFlags;

         // The palette choice is made only when the options do not already ask for a fixed
         // palette.
         if ((saveFlags & Ltfil.SaveFileFlags.SAVEFILE_FIXEDPALETTE) == 0)
         {
            // For example, saving a 24-bit image at 1 bit per pixel adds SAVEFILE_FIXEDPALETTE,
            // while saving an 8-bit image at 8 bits, or at 4 bits, adds SAVEFILE_OPTIMIZEDPALETTE.
            if (handle.BitsPerPixel != saveParams.BitsPerPixel && saveParams.BitsPerPixel == 1)
               saveFlags |= Ltfil.SaveFileFlags.SAVEFILE_FIXEDPALETTE;
            else
               saveFlags |= Ltfil.SaveFileFlags.SAVEFILE_OPTIMIZEDPALETTE;
         }

         // Call SaveFile
         byte[] buffer = _options.SaveFileOption.StructBuffer;
         int result;
         if (saveParams.UseStamp)
            result = Ltfil.L_WriteFileStamp(saveParams.FileName, handle, buffer);
         else
            result = Ltfil.L_SaveFile(saveParams.FileName, handle, (int)saveParams.Format, saveParams.BitsPerPixel, realQualityFactor, (uint)saveFlags, System.IntPtr.Zero, System.IntPtr.Zero, buffer);

         Lterr.CheckError(result);
      } // SaveOnePage

      #endregion

      #region Convert .....................................................

      /// <summary>
      /// Converts a file straight from source to destination using the shared load and save
      /// options, without creating a RasterImage.
      /// </summary>
      public void Convert(string srcFileName, string destFileName,
                          RasterImageFormat format, int width, int height, int bitsPerPixel,
                          CodecsImageInfo info)
      {
         int realQualityFactor = _options.GetRealQualityFactor(format);
         // A null info passes a null buffer; otherwise the info's file information is passed along
         // to the conversion.
         byte[] fileInfoBuffer = (info == null) ? null : info.FileInfo.StructBuffer;
         byte[] saveOptionBuffer = _options.SaveFileOption.StructBuffer;
         int result = Ltfil.L_FileConvert(srcFileName, destFileName, (int)format, width, height, bitsPerPixel, realQualityFactor, _options.LoadFileOption, saveOptionBuffer, fileInfoBuffer);
         Lterr.CheckError(result);
      } // Convert

      #endregion

      #region Feed load ...................................................

      /// <summary>
      /// Begins a load that is fed with data chunk by chunk; it throws if a feed load is already in
      /// progress, so it must be preceded by StopFeedLoad or CancelFeedLoad.
      /// </summary>
      public void StartFeedLoad(int bitsPerPixel, CodecsLoadByteOrder order)
      {
         if (_hFeedLoad != System.IntPtr.Zero)
            throw new System.InvalidOperationException("Old feed load still in progress");

         Leadtools.Internal.BitmapHandle handle = new Leadtools.Internal.BitmapHandle();
         Ltfil.LoadFileFlags loadFlags = _options.LoadFlags;
         if (_options.Load.AllocateImage)
            loadFlags |= Ltfil.LoadFileFlags.LOADFILE_ALLOCATE;
         if (_options.Load.StoreDataInImage)
            loadFlags |= Ltfil.LoadFileFlags.LOADFILE_STORE;

         // The image object wraps the handle before loading starts, and only when ALLOCATE is set;
         // otherwise the feed load finishes with a null image.
         if ((loadFlags & Ltfil.LoadFileFlags.LOADFILE_ALLOCATE) == Ltfil.LoadFileFlags.LOADFILE_ALLOCATE)
            _feedLoadImage = new RasterImage(handle);
         else
            _feedLoadImage = null;

         try
         {
            // Call L_StartFeedLoad
            System.IntPtr feedHandle = System.IntPtr.Zero;
            int result = Ltfil.L_StartFeedLoad(handle, Leadtools.Internal.BitmapHandle.SizeOf, bitsPerPixel, (int)order, (uint)loadFlags,
               System.IntPtr.Zero, System.IntPtr.Zero, out feedHandle, _options.LoadFileOption, System.IntPtr.Zero);
            Lterr.CheckError(result);
            // The native feed handle is stored only after the result check, and a nonzero value is
            // what marks a feed load as in progress.
            _hFeedLoad = feedHandle;
         }
         catch (System.Exception e)
         {
            // Resets the feed state so that a failed start does not block the next StartFeedLoad.
            CancelFeedLoad();
            throw e;
         }
      } // StartFeedLoad

      /// <summary>
      /// Passes count bytes starting at data[offset] to the native feed load, which must have been
      /// started with StartFeedLoad.
      /// </summary>
      public void FeedLoad(byte[] data, int offset, int count)
      {
         if (_hFeedLoad == System.IntPtr.Zero)
            throw new System.InvalidOperationException("Feed load not in progress");

         System.Runtime.InteropServices.GCHandle gch = System.Runtime.InteropServices.GCHandle.Alloc(data);

         try
         {
            unsafe
            {
               // Pins the array while the native call reads it; an empty array or an offset past
               // the end throws when data[offset] is indexed, and the catch below ends the feed
               // load.
               fixed (void* pch = &(data[offset]))
               {
                  int result = Ltfil.L_FeedLoad(_hFeedLoad, new System.IntPtr(pch), (uint)count);
                  // Any result other than 1 cancels the feed load before the result is checked, so
                  // after a failure the caller must start over with StartFeedLoad.
                  if (result != 1)
                  {
                     CancelFeedLoad();
                     Lterr.CheckError(result);
                  }
               }
            }
         }
         catch (System.Exception e)
         {
            CancelFeedLoad();
            throw e;
         }
         finally
         {
            gch.Free();
         }
      } // FeedLoad

      /// <summary>
      /// Ends the feed load and returns the image created in StartFeedLoad, or null if allocation
      /// was not requested or no feed load was in progress.
      /// </summary>
      public RasterImage StopFeedLoad()
      {
         if (_hFeedLoad != System.IntPtr.Zero)
         {
            try
            {
               int result = Ltfil.L_StopFeedLoad(_hFeedLoad);
               Lterr.CheckError(result);
               return _feedLoadImage;
            }
            finally
            {
               // Runs even when the result check throws, so the object is always back in the idle
               // state afterwards.
               _hFeedLoad = System.IntPtr.Zero;
               _feedLoadImage = null;
            }
         }
         else
            return null;
      } // StopFeedLoad

      /// <summary>
      /// Can be called whether or not a feed load is running; errors from the native stop are
      /// swallowed, and the fields are always reset.
      /// </summary>
      public void CancelFeedLoad()
      {
         try
         {
            if (_hFeedLoad != System.IntPtr.Zero)
               Ltfil.L_StopFeedLoad(_hFeedLoad);
         }
         catch
         {
            // Just ignore errors, this is typically not in a try/finally
         }
         finally
         {
            _hFeedLoad = System.IntPtr.Zero;
            _feedLoadImage = null;
         }
      } // CancelFeedLoad

      #endregion

      #region Global settings .............................................

      /// <summary>
      /// The setter passes the value straight to L_EnableFastFileInfo; the getter reads the current
      /// setting by enabling it and then restoring the previous value.
      /// </summary>
      public bool FastFileInfo
      {
         set
         {
            Ltfil.L_EnableFastFileInfo(value);
         }
         get
         {
            bool previous = false;
            bool result = false;
            try
            {
               // Enable to get the previous value
               previous = Ltfil.L_EnableFastFileInfo(true);
               // Back to the previous value
               Ltfil.L_EnableFastFileInfo(previous);
            }
            catch
            {
            }
            finally
            {
               // Copies previous into result; if the native call threw, previous is still false,
               // so the getter returns false.
               if (previous)
                  result = true;
               else
                  result = false;
            }
            return result;
         }
      } // FastFileInfo

      /// <summary>
      /// Returns the status of the most recent load as an exception object without throwing it; if
      /// L_GetLoadStatus throws, the status is built from Ltfil.SUCCESS.
      /// </summary>
      public RasterException LoadStatus
      {
         get
         {
            int result = Ltfil.SUCCESS;
            try
            {
               result = Ltfil.L_GetLoadStatus();
            }
            catch
            {
            }
            return new RasterException(result);
         }
      } // LoadStatus

      #endregion

      #region Private internals ...........................................

      /// <summary>
      /// Single options instance shared by every call; its page numbers and save flags are changed
      /// in place by the load and save methods.
      /// </summary>
      CodecsOptions _options;
      /// <summary>
      /// Nonzero only while a feed load is in progress, between StartFeedLoad and StopFeedLoad or
      /// CancelFeedLoad.
      /// </summary>
      private System.IntPtr _hFeedLoad;
      /// <summary>
      /// Image wrapping the feed load's handle, or null when the load does not allocate;
      /// StopFeedLoad hands it back.
      /// </summary>
      private RasterImage _feedLoadImage;

      /// <summary>
      /// Holds the arguments of one load call; LoadFlags starts as None and is filled in by the
      /// private Load.
      /// </summary>
      private class LoadParams
      {
         public RasterImage Image;
         public int PageNumber;
         public string FileName;
         public int BitsPerPixel;
         public CodecsLoadByteOrder Order;
         public Ltfil.LoadFileFlags LoadFlags;

         public void Init(string fileName, int bitsPerPixel, CodecsLoadByteOrder order, int pageNumber)
         {
            Image = null;
            PageNumber = pageNumber;
            FileName = fileName;
            BitsPerPixel = bitsPerPixel;
            Order = order;
            LoadFlags = Ltfil.LoadFileFlags.None;
         }

         public LoadParams(string fileName, int bitsPerPixel, CodecsLoadByteOrder order, int pageNumber)
         {
            Init(fileName, bitsPerPixel, order, pageNumber);
         }
      } // class LoadParams

      /// <summary>
      /// Holds the arguments of one save call; UseStamp chooses the stamp writer in SaveOnePage.
      /// </summary>
      private class SaveParams
      {
         public RasterImage Image;
         public string FileName;
         public RasterImageFormat Format;
         public int BitsPerPixel;
         public bool UseStamp = false;
         public int PageNumber;
         public CodecsSavePageMode PageMode;

         public void Init(RasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel, int pageNumber, CodecsSavePageMode pageMode)
         {
            Image = image;
            FileName = fileName;
            Format = format;
            BitsPerPixel = bitsPerPixel;
            // Init resets UseStamp, so the stamp constructor must set it after calling Init.
            UseStamp = false;
            PageNumber = pageNumber;
            PageMode = pageMode;
         }

         public SaveParams(RasterImage image, string fileName, RasterImageFormat format,
                           int bitsPerPixel, int pageNumber, CodecsSavePageMode pageMode)
         {
            Init(image, fileName, format, bitsPerPixel, pageNumber, pageMode);
         }
         public SaveParams(RasterImage image, string fileName, RasterImageFormat format,
                           int bitsPerPixel, bool useStamp, int pageNumber, CodecsSavePageMode pageMode)
         {
            Init(image, fileName, format, bitsPerPixel, pageNumber, pageMode);
            // Set after Init because Init would otherwise overwrite it with false.
            UseStamp = useStamp;
         }
      } // class SaveParams

      #endregion
   } // class RasterCodecs
} // namespace Leadtools.Codecs
