using System;
using System.Collections;
using System.IO;
using System.Drawing;

//Image processing
using Leadtools;
using Leadtools.Codecs;
using OpenNETCF.Drawing.Imaging;
using RasterExceptionCode = Leadtools.RasterExceptionType;

namespace App
{
    /// <summary>
    /// A GIS layer for showing an image placed into the map geographically.
    /// </summary>
    public class ImagePage : Widget
    {
        #region Fields

        private const string LeadtoolsUnlockKey = "YOUR_LEADTOOLS_UNLOCK_KEY";

        /// <summary>
        /// The file name identifying the image file for this layer
        /// </summary>
        private string layerFileName;

        // fields to be set by the command and saved and restored

        /// <summary>
        /// The georeference point for the upper left corner
        /// </summary>
        public Point2D2 origin;

        /// <summary>
        /// The scale, measured in world units per pixel
        /// </summary>
        public double scale;

        public bool IsPinned;

        // end of fields to be saved and restored

        //Leadtools image
        private RasterImage _raster;

        //Image Processing Library image
        IImage _image;
        ImageInfo _imageInfo;
        #endregion // Fields

        #region Constructor

        public ImagePage(DataImporter theImporter, string theDrawingName)
            :
            base(theImporter, theDrawingName, CommandStrings.CommandGeoPositionCategory)
        {

            layerFileName = theDrawingName;

            // set the proper default for this layer
            IsPinned = false;


            // initialize variables to default values
            origin = default(Point2D2);
            scale = 1.0;

            _raster = null;
            _image = null;
        }

        #endregion // Constructor

        protected override short RecordType { get { return 108; } }


        #region Methods
        /// <summary>
        /// Clear the layer back to the initial state.
        /// </summary>
        /// <remarks>Overrides the Reset() function in the
        /// base class in order to really clear the layer state back to initial.</remarks>
        public override void Reset()
        {

            // extend the base class function
            base.Reset();

            // Clearing the file name and releasing both images returns the layer to the
            // constructor's state, apart from origin, scale and pinned.
            layerFileName = "";

            if (_raster != null)
            {
                _raster.Dispose();
                _raster = null;
            }
            if (_image != null)
            {
                _image = null;
            }
        }

        /// <summary>
        /// Load the data for the layer out of record data in a file.
        /// </summary>
        /// <param name="readData">the data file object to read from</param>
        /// <param name="layerID"></param>
        /// <param name="layerType">The integer file format version</param>
        public override void ReadState(IPathStream readData, long layerID, ushort layerType)
        {
            base.ReadState(readData, layerID, layerType);

            layerFileName = readData.ReadString();
            origin.x = readData.ReadDouble();
            origin.y = readData.ReadDouble();
            scale = readData.ReadDouble();
            IsPinned = readData.ReadBoolean();

            // Key is made absolute by joining it with the directory of the data file being read,
            // so stored relative references resolve against that file's location.
            this.Key = Path.Combine(Path.GetDirectoryName(readData.Filename), Key);
        }
        /// <summary>
        /// Record the relevant data out into a record in a layer's data file.
        /// </summary>
        /// <param name="writeData">The data object to record the data to</param>
        public override void WriteState(IPathStream writeData)
        {
            bool ok;
            string filename = "";
            lock (writeData.Synchronization)
            {
                ok = false;

                // A startTick of 0 means no record has been written yet, so a new one is created.
                // Later saves rewrite the same record by its id.
                if (startTick == 0)
                {
                    // Create the layer record
                    startTick = writeData.WriteRecord((short)108, (ushort)1, 0u);
                    // WriteRecord returns a positive id on success. Anything else leaves startTick
                    // unusable, and nothing is written.
                    ok = startTick > 0;
                }
                else
                {
                    ok = writeData.UpdateRecordByID(startTick);
                }

                if (ok)
                {
                    // normalize layer file name
                    filename = PathHelper.makeFilenameReference(Path.GetDirectoryName(
                        writeData.Filename), Key);

                    // The order and types here make up the record layout. The part from the second
                    // filename on must match the fields ReadState reads after the base data: name,
                    // origin x, origin y, scale, pinned.
                    writeData.Write(Id2);
                    writeData.Write((short)(int)layerKind);
                    writeData.Write(filename);
                    writeData.Write(visible);
                    writeData.Write(filename);
                    writeData.Write(origin.x);
                    writeData.Write(origin.y);
                    writeData.Write(scale);
                    writeData.Write(IsPinned);

                    writeData.FinishRecord();
                }
            }
        }

        /// <summary>
        /// Read the resolution and the size of an image file.
        /// </summary>
        /// <param name="fileName">The image file</param>
        /// <param name="dpi">The horizontal resolution, 0 if unknown</param>
        /// <param name="width">The width in pixels</param>
        /// <param name="height">The height in pixels</param>
        /// <returns>True if the information could be read.</returns>
        public static bool TryReadImageInfo(string fileName, out int dpi, out int width, out int height)
        {
            // The defaults are what callers see when reading fails: width and height 0 and dpi 72,
            // with the method returning false.
            dpi = 72;
            width = 0;
            height = 0;
            bool ok = false;

            //Decide which image processing to use (Leadtools or Image Processing Library)
            if (DisplayMetrics.UseLeadtools)
            {
                RasterSupport.Unlock(RasterSupportType.CadViewPro, LeadtoolsUnlockKey);
                RasterCodecs _rasterCodecs = new RasterCodecs();
                try
                {
                    _rasterCodecs = new RasterCodecs();
                    CodecsImageInfo imageInfo = _rasterCodecs.GetInformation(fileName, true);
                    if (imageInfo.HasResolution)
                    {
                        dpi = imageInfo.XResolution;
                    }
                    else
                    {
                        // Leadtools may report no resolution. In that case dpi is 0, as the
                        // summary documents.
                        dpi = 0;
                    }
                    width = imageInfo.Width;
                    height = imageInfo.Height;
                    ok = true;
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    ImagingFactory _imagingFactory = new ImagingFactoryClass();
                    IImage image;
                    int ret = _imagingFactory.CreateImageFromFile(fileName, out image);
                    ImageInfo imageInfo;
                    ret = image.GetImageInfo(out imageInfo);
                    width = (int)imageInfo.Width;
                    height = (int)imageInfo.Height;
                    dpi = (int)imageInfo.Xdpi;
                    image = null;
                    _imagingFactory = null;
                    ok = true;
                }
                catch
                {
                }
            }
            return ok;
        }

        /// <summary>
        /// Draw the image underneath everything else.
        /// </summary>
        /// <param name="view">The view to draw to</param>
        /// <param name="items">The items drawn in this pass</param>
        public override void Paint(ItemListView view, ArrayList items)
        {
            int xl;
            int yt;
            int xr;
            int yb;
            double wr;
            double wb;

            if (visible)
            {
                // The image is loaded lazily on the first visible paint and kept between paints.
                // It is released again in Reset or when the layer is painted while hidden.
                if (_raster == null && _image == null)
                {
                    // Check if raster file exists - load if so or hide the layer
                    if (System.IO.File.Exists(Key))
                    {
                        //Decide which image processing to use (Leadtools or Image Processing Library)
                        if (DisplayMetrics.UseLeadtools)
                        {
                            try
                            {
                                RasterSupport.Unlock(RasterSupportType.CadViewPro, LeadtoolsUnlockKey);
                                RasterCodecs _rasterCodecs = new RasterCodecs();

                                CodecsImageInfo imageInfo = _rasterCodecs.GetInformation(Key, true);
                                _raster = _rasterCodecs.Load(Key, imageInfo.BitsPerPixel, CodecsLoadByteOrder.Rgb, 0);
                            }
                            catch (RasterException rEX)
                            {
                                if (rEX.Code == RasterExceptionCode.NoMemory)
                                {
                                    Logger.WriteDebug("Error loading Leadtools CadViewPro: Must be a 901933 code format. Check device ID");
                                }
                                else
                                {
                                    Logger.WriteDebug("Error loading Leadtools CAD product for displaying PDF or DXF"
                                        + DisplayMetrics.ErrorSeparator + rEX.Message);
                                }
                                // There was a problem, so hide the layer and unload raster
                                visible = false;
                                _raster = null;
                            }
                        }
                        else
                        {
                            try
                            {
                                ImagingFactory _imagingFactory = new ImagingFactoryClass();
                                int ret = _imagingFactory.CreateImageFromFile(Key, out _image);
                                ret = _image.GetImageInfo(out _imageInfo);
                            }
                            catch (Exception eX)
                            {
                                Logger.WriteDebug("Error loading Leadtools CAD product for displaying PDF or DXF"
                                    + DisplayMetrics.ErrorSeparator + eX.Message);
                                // There was a problem, so hide the layer and unload image
                                visible = false;
                                _image = null;
                            }
                        }
                    }
                    else
                    {
                        // A missing file hides the layer instead of failing, so the rest of the
                        // map still draws.
                        visible = false;
                    }
                }

                if (_raster != null || _image != null)
                {
                    // Get size of the image
                    bool flipped = false;
                    int imageWidth;
                    int imageHeight;
                    int xdpi;

                    if (_raster != null)
                    {
                        imageWidth = _raster.Width;
                        imageHeight = _raster.Height;
                        // Only the imaging-factory path converts source rectangles to physical
                        // units, so Leadtools needs no resolution here.
                        xdpi = 0;  // we don't use it
                    }
                    else
                    {
                        imageWidth = (int)_imageInfo.Width;
                        imageHeight = (int)_imageInfo.Height;
                        xdpi = (int)_imageInfo.Xdpi;
                        flipped = true;
                    }

                    // World Y decreases downward: the right edge is origin.x plus width times
                    // scale and the bottom edge is origin.y minus height times scale. For example,
                    // origin (1000, 500), scale 0.5, image 200 by 100 pixels gives wr = 1100 and
                    // wb = 450.
                    wr = origin.x + (double)imageWidth * this.scale;
                    wb = origin.y - (double)imageHeight * this.scale;

                    // Transform to display coordinates
                    view.ToScreen(origin.x, origin.y, 0.0, out xl, out yt);
                    view.ToScreen(wr, wb, 0.0, out xr, out yb);
                    // The full image extent is added to the view bounds even when nothing is
                    // drawn, so zoom-to-extent includes the picture.
                    view.ExtendBounds(origin.x, origin.y, 0.0);
                    view.ExtendBounds(wr, wb, 0.0);

                    // Set visible portion
                    if ((xl <= view.ClientRectangle.Width)
                        && (xr >= view.ClientRectangle.Left)
                        && (yb >= view.ClientRectangle.Top)
                        && (yt <= view.ClientRectangle.Bottom))
                    {
                        // In a bounds-only pass, only the extent is gathered and pixel drawing is
                        // skipped. The outline calls below still run.
                        if (!view.BoundsOnly)
                        {
                            int src_xl;
                            int src_xr;
                            int src_yt;
                            int src_yb;
                            int dst_xl;
                            int dst_xr;
                            int dst_yt;
                            int dst_yb;

                            // Trim source coordinates
                            if (xl < view.ClientRectangle.Left)
                            {
                                int leftTrim = view.ClientRectangle.Left - xl;
                                // Converts the screen pixels cut off on the left into image
                                // columns in proportion to the drawn width. The destination is
                                // then recomputed from the rounded-down column so the source and
                                // screen edges stay aligned.
                                leftTrim = (leftTrim * imageWidth) / (xr - xl);
                                src_xl = leftTrim;
                                dst_xl = (leftTrim * (xr - xl)) / imageWidth + xl;
                            }
                            else
                            {
                                src_xl = 0;
                                dst_xl = xl;
                            }

                            if (xr > view.ClientRectangle.Right)
                            {
                                // The trim is measured from the image's left screen edge, not from
                                // the right, so it becomes the last source column. Rounding up
                                // keeps a partly visible column drawn instead of leaving a gap at
                                // the view edge.
                                int rightTrim = view.ClientRectangle.Right - xl;
                                // For example, a view right edge 300 pixels past xl, with a 600
                                // pixel wide image drawn 1200 pixels wide, gives column 150.
                                rightTrim = (int)(Math.Ceiling((double)(rightTrim) * imageWidth / (xr - xl)));
                                src_xr = rightTrim;
                                dst_xr = (rightTrim * (xr - xl)) / imageWidth + xl;
                            }
                            else
                            {
                                src_xr = imageWidth;
                                dst_xr = xr;
                            }

                            if (yt < view.ClientRectangle.Top)
                            {
                                int topTrim = view.ClientRectangle.Top - yt;
                                // Same proportional trim as the left edge, applied to rows. The
                                // division assumes yb is greater than yt, which holds while the
                                // scale and the view's Y axis point the usual way.
                                topTrim = (topTrim * imageHeight) / (yb - yt);
                                src_yt = topTrim;
                                dst_yt = (topTrim * (yb - yt)) / imageHeight + yt;
                            }
                            else
                            {
                                src_yt = 0;
                                dst_yt = yt;
                            }

                            if (yb > view.ClientRectangle.Bottom)
                            {
                                // Like the right edge, this is measured from the top screen edge
                                // and rounded up so the last partly visible row is still drawn.
                                int botTrim = view.ClientRectangle.Bottom - yt;
                                botTrim = (int)(Math.Ceiling((double)(botTrim) * imageHeight / (yb - yt)));
                                src_yb = botTrim;
                                dst_yb = (botTrim * (yb - yt)) / imageHeight + yt;
                            }
                            else
                            {
                                src_yb = imageHeight;
                                dst_yb = yb;
                            }

                            // Source, destination rectangles to screen
                            Rectangle rect_src = new Rectangle(src_xl, src_yt, src_xr - src_xl,
                                src_yb - src_yt);
                            Rectangle rect_screen = new Rectangle(dst_xl, dst_yt, dst_xr - dst_xl, dst_yb - dst_yt);

                            try
                            {
                                if (_raster != null)
                                {
                                    // flip
                                    if (_raster.IsFlipped)
                                    {
                                        // For bottom-up images, the source rows are mirrored. The
                                        // visible row band counted from the top becomes the same
                                        // band counted from the bottom of the stored image.
                                        rect_src = new Rectangle(src_xl, imageHeight - (rect_src.Top + src_yb - src_yt),
                                            src_xr - src_xl, src_yb - src_yt);
                                    }

                                    RasterPaintProperties prop = default(RasterPaintProperties);
                                    prop.RasterOperation = RasterPaintProperties.SourceCopy;

                                    _raster.Paint(view.GetHdc(), rect_src, rect_src,
                                        rect_screen, rect_screen, prop);
                                }
                                else if (_image != null)
                                {
                                    // Images from the imaging factory are always treated as
                                    // flipped, so the same row mirroring is applied to them.
                                    if (flipped)
                                    {
                                        // flip
                                        rect_src = new Rectangle(src_xl, imageHeight - (rect_src.Top + src_yb - src_yt),
                                            src_xr - src_xl, src_yb - src_yt);
                                    }

                                    RECT rect2 = new OpenNETCF.Drawing.Imaging.RECT(rect_src);
                                    //Convert from pixels to .01mm
                                    double xToMm = 1d / xdpi * 2540d;
                                    // The horizontal resolution is also used for the vertical
                                    // axis.
                                    double yToMm = 1d / xdpi * 2540d; //yres is the same
                                    rect2.left = (int)(rect2.left * xToMm);
                                    rect2.top = (int)(rect2.top * yToMm);
                                    rect2.right = (int)(rect2.right * xToMm);
                                    rect2.bottom = (int)(rect2.bottom * yToMm);

                                    // When the whole image is visible, no source rectangle is
                                    // passed, so the full image is drawn into the screen rectangle
                                    // without a unit conversion.
                                    if ((rect_src.Left == 0 && rect_src.Top == 0 && rect_src.Width == imageWidth && rect_src.Height == imageHeight))
                                    {
                                        int ret2 = _image.Draw(view.GetHdc(), new OpenNETCF.Drawing.Imaging.RECT(rect_screen), null);
                                    }
                                    else
                                    {
                                        int ret2 = _image.Draw(view.GetHdc(), new OpenNETCF.Drawing.Imaging.RECT(rect_screen), rect2);
                                    }
                                }
                            }
                            catch (Exception eX)
                            {
                                Logger.WriteDebug("Error painting image" + DisplayMetrics.ErrorSeparator + eX.Message);
                            }
                        }
                    }

                    // Outline the image
                    view.DrawLine(origin.x, origin.y, 0.0, wr, origin.y, 0.0, (short)0, (short)0, (short)1, 1f, UpdateMode.None);
                    view.DrawLine(wr, origin.y, 0.0, wr, wb, 0.0, (short)0, (short)0, (short)1, 1f, UpdateMode.None);
                    view.DrawLine(wr, wb, 0.0, origin.x, wb, 0.0, (short)0, (short)0, (short)1, 1f, UpdateMode.None);
                    view.DrawLine(origin.x, wb, 0.0, origin.x, origin.y, 0.0, (short)0, (short)0, (short)1, 1f, UpdateMode.None);
                }
            }
            else
            {
                // A hidden layer releases its image memory. The next visible paint reloads it from
                // Key.
                if (_raster != null)
                {
                    _raster.Dispose();
                    _raster = null;
                }
                if (_image != null)
                {
                    _image = null;
                }
            }
        }

        /// <summary>
        /// Return true if this class handles the message, false if it doesn't.
        /// </summary>
        /// <param name="message">The message to process.</param>
        /// <returns>True if the message was processed, false if not.</returns>
        public override bool Accepts(object message)
        {
            // This layer handles no messages, so all of them pass on to other handlers.
            return false;
        }

        public override void OnPageChanged(IPathStream stream, DataImporter importer)
        {
        }
        #endregion


    }
}
