/*
 * Writes a plain-text listing of points to a file, pulling each point's data from caller-supplied
 * delegates. Export stores the delegates in fields, checks the required ones, opens the output
 * file and passes the writer to WriteReport. WriteReport writes two header lines and then one
 * fixed-width line per point not marked skipped. A wait cursor is shown while writing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace Reporting
{
    public sealed class ReportExporter2
    {
        private string outputPath;
        private string sourcePath;
        private string sourceName;

        private MeasurementCountGetter measurementCountGetter;
        private MeasurementStateGetter measurementStateGetter;
        private MeasurementDetailsGetter measurementDetailsGetter;
        private PointCountGetter pointCountGetter;
        private PointDetailedCallback pointDetailedCallback;

        public string Caption;
        public string Footer;
        public DateTime CreatedOn;

        /// <summary>
        /// Caption and Footer start empty; the delegates stay null until Export supplies them.
        /// </summary>
        public ReportExporter2(string outputFile, string sourceFile)
        {
            outputPath = outputFile;
            sourcePath = sourceFile;
            measurementCountGetter = null;
            measurementStateGetter = null;
            measurementDetailsGetter = null;
            pointCountGetter = null;
            pointDetailedCallback = null;
            Caption = "";
            Footer = "";
        }

        /// <summary>
        /// Returns true only when the file was fully written; if the count, state or details
        /// delegate is null it writes nothing and returns false, and any exception is shown in a
        /// message box and also yields false.
        /// </summary>
        public bool Export(MeasurementCountGetter countGetter,
            MeasurementStateGetter stateGetter,
            MeasurementDetailsGetter detailsGetter,
            PointCountGetter pointCount,
            PointDetailedCallback pointDetails,
            bool exportAll)
        {
            bool result = false;

            measurementCountGetter = countGetter;
            measurementStateGetter = stateGetter;
            measurementDetailsGetter = detailsGetter;
            pointCountGetter = pointCount;
            pointDetailedCallback = pointDetails;

            if (measurementCountGetter != null)
			{
				if (measurementStateGetter != null && measurementDetailsGetter != null)
				{
					Cursor previousCursor=Cursor.Current;
			        Cursor.Current=Cursors.WaitCursor;
			        StreamWriter writer = null;
			        try
			            {
			            writer = new StreamWriter(outputPath);
			            WriteReport(writer);
			            
					    if (writer!=null)
							{writer.Close();
							writer.Dispose();}

						result=true;
			            }
					catch (Exception exception)
						{
						if (writer!=null) writer.Dispose();
						MessageBox.Show(exception.Message);
						}
			        finally
	                   {        
				        // Restored in finally so the wait cursor is cleared whether the write
				        // succeeded or failed.
				        Cursor.Current = previousCursor;}
					}
            }
            return result;
        }

        private void WriteReport(StreamWriter writer)
        {
            bool extraFlag;
	        int pointCount;
            string pointName,description,note;
            double x,y,z,extra1,extra2,extra3,extra4,extra5,extra6;
	        short pointType;
	        DateTime timestamp;
	        uint pointId;

    	    bool isSkipped = false;
	        StringBuilder line = new StringBuilder();

            // The point count bounds the loop below; a count of zero or less writes only the two
            // header lines.
            pointCountGetter(out pointCount);
    	        
		    line.Length = 0;

		    line.Append(EmbeddedStrings.GetString(0x88f));
    		// The current time is formatted and right-aligned in 16 characters; PadLeft does not
    		// shorten longer text.
    		line.Append(DateTime.Now.ToLocalTime().ToString(EmbeddedStrings.GetString(0x8c0)).PadLeft(16,' '));
	    	line.Append(EmbeddedStrings.GetString(0x8e1));
            sourceName = Path.GetFileNameWithoutExtension(sourcePath);

		    writer.WriteLine(line.ToString());
		    
		    line.Length = 0;
    		// The source file name without its folder and extension is left-aligned in 18
    		// characters, so a source of run1.dat prints as run1 followed by 14 spaces.
    		line.Append(EmbeddedStrings.GetString(0x8ee) + sourceName.PadRight(18,' '));

		    writer.WriteLine(line.ToString());
        	
        	// Points are read from the last index down to 0, so the file lists them in reverse
        	// index order.
        	for (int index = (pointCount-1); index >= 0; index--)
            {
                pointDetailedCallback(index, out pointId,out pointType, out pointName,out description,out note,out x,out y,out z,out extra1,out extra2,out extra3,out extra4,out extra5,out extra6,out timestamp,out isSkipped, out extraFlag);
            
                // Skipped points produce no line at all.
                if (isSkipped == false)
                    {
                    line.Length = 0;
	                line.Append(EmbeddedStrings.GetString(0x8f7));

                    // Maps the point type to one of six tags; types 2, 16, 32, 128, 256, 512 and
                    // any type not listed share the same tag.
                    switch (pointType)
                        {
                        case 1:
                             line.Append(EmbeddedStrings.GetString(0x8fc));
                             break;

                        case 2:
                        case 16:
                        case 32:
                        case 128:
                        case 256:
                        case 512:
                            line.Append(EmbeddedStrings.GetString(0x901));
                            break;

                        case 4:
                        case 8:
                        case 64:
                             line.Append(EmbeddedStrings.GetString(0x906));
                             break;

                        case 1024:
                        case 2048:
                             line.Append(EmbeddedStrings.GetString(0x90b));
                             break;

                        case 4096:
                             line.Append(EmbeddedStrings.GetString(0x910));
                             break;

                        case 8192:
                             line.Append(EmbeddedStrings.GetString(0x915));
                             break;

                        default:
                             line.Append(EmbeddedStrings.GetString(0x901));
                             break;
                        }

        	        // Name and X, Y, Z each fill a 16-character right-aligned column with one
        	        // shared number format; the description follows unpadded, so it may be any
        	        // length.
        	        line.Append((pointName.PadLeft(16,' ')));
	                line.Append(x.ToString(EmbeddedStrings.GetString(0x91a)).PadLeft(16,' '));
		            line.Append(y.ToString(EmbeddedStrings.GetString(0x91a)).PadLeft(16,' '));
		            line.Append(z.ToString(EmbeddedStrings.GetString(0x91a)).PadLeft(16,' '));
		            line.Append(description);

		            writer.WriteLine(line.ToString());
		            }            
                }
        }
    }
}
