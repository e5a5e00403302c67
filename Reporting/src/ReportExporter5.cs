/*
 * Builds a tabular report of measurements and points in a ReportDocument2, pulling every value
 * through delegates supplied by the caller. The constructor creates the document and seven column
 * styles. Export stores the delegates in fields, and private writers then append rows and cells in
 * a fixed order: header text, measurements grouped by model and station, points with referenced
 * measurements, points compared against datum records, and a point list. Every writer looks up
 * styles by index in document.Catalog.Pages and orders x and y by the xFirst flag. Writers after
 * the header catch their own exceptions, so one failing section ends early while later sections
 * still run.
 */
namespace Reporting {
	/// <summary>
	/// One instance owns one document. Each Export call appends to it, since nothing clears the
	/// document between calls.
	/// </summary>
	public sealed class ReportExporter5 {
		private string title;
		/// <summary>
		/// The nine delegate fields stay null until Export copies its arguments into them. The
		/// writers invoke them directly, so which writers may run depends on the null checks in
		/// Export.
		/// </summary>
		private PointCountGetter pointCountGetter;
		private PointDetailedCallback pointDetailedCallback;
		private DatumCountGetter datumCountGetter;
		private PointRecordCallback pointRecordCallback;
		private MeasurementCountGetter measurementCountGetter;
		private MeasurementStateGetter measurementStateGetter;
		private GnssMeasurementCallback gnssMeasurementCallback;
		private GpsModelCallback gpsModelCallback;
		private PointReferenceResolver pointReferenceResolver;
		/// <summary>
		/// When true, every coordinate group is written x then y; when false, y then x. z always
		/// follows. Label rows and value rows test the same flag, so they stay aligned.
		/// </summary>
		private bool xFirst;
		/// <summary>
		/// The axis names are used as plain column labels and, with an embedded prefix, as labels
		/// of the difference columns.
		/// </summary>
		private string xAxisName;
		private string yAxisName;
		private string zAxisName;
		private ReportDocument2 document;
		
		/// <summary>
		/// Stores only the formatting settings and builds the empty document with its column
		/// styles. The data delegates arrive later through Export.
		/// </summary>
		public ReportExporter5(string title,bool xFirst,string xAxisName,string yAxisName,string zAxisName) {
			this.title=title;
			this.xFirst=xFirst;
			this.xAxisName=xAxisName;
			this.yAxisName=yAxisName;
			this.zAxisName=zAxisName;
			this.pointCountGetter=null;
			this.pointDetailedCallback=null;
			this.datumCountGetter=null;
			this.pointRecordCallback=null;
			this.measurementCountGetter=null;
			this.measurementStateGetter=null;
			this.gnssMeasurementCallback=null;
			this.gpsModelCallback=null;
			this.pointReferenceResolver=null;
			this.document=new ReportDocument2(EmbeddedStrings.GetString(14454));
			this.document.FileName=this.title;
			// The writers read document.Catalog.Pages at indices 0 to 6. SetupColumns adds the
			// seven column entries right after the document is created.
			this.SetupColumns();
		}
		
		/// <summary>
		/// Adds seven columns in a fixed order. The first two are left aligned with only the first
		/// bold, the third is right aligned, and the last four all carry the same PointFlags
		/// combination as State. The writers refer to these columns by position.
		/// </summary>
		private void SetupColumns() {
			ReportItem column1=this.document.AddColumn(HorizontalAlignment.Left,TextAlignment.Center);
			column1.Style.Bold=true;
			ReportItem column2=this.document.AddColumn(HorizontalAlignment.Left,TextAlignment.Center);
			column2.Style.Bold=false;
			ReportItem column3=this.document.AddColumn(HorizontalAlignment.Right,TextAlignment.Center);
			column3.Style.Bold=false;
			// "".PadRight(3,'0') yields "000", so this note is the embedded string followed by
			// three zeros. Column 6 gets the same note.
			column3.Note=EmbeddedStrings.GetString(13198)+"".PadRight(3,'0');
			ReportItem column4=this.document.AddColumn(HorizontalAlignment.Left,TextAlignment.Center);
			column4.Style.Bold=true;
			// The four option flags are OR-ed into one State value, and columns four to seven each
			// receive this identical combination.
			column4.State=PointFlags.Option1|PointFlags.Option2|PointFlags.Option4|PointFlags.Option8;
			ReportItem column5=this.document.AddColumn(HorizontalAlignment.Left,TextAlignment.Center);
			column5.Style.Bold=false;
			column5.State=PointFlags.Option1|PointFlags.Option2|PointFlags.Option4|PointFlags.Option8;
			ReportItem column6=this.document.AddColumn(HorizontalAlignment.Right,TextAlignment.Center);
			column6.Style.Bold=false;
			column6.State=PointFlags.Option1|PointFlags.Option2|PointFlags.Option4|PointFlags.Option8;
			column6.Note=EmbeddedStrings.GetString(13198)+"".PadRight(3,'0');
			ReportItem column7=this.document.AddColumn(HorizontalAlignment.Right,TextAlignment.Center);
			column7.Style.Bold=false;
			column7.State=PointFlags.Option1|PointFlags.Option2|PointFlags.Option4|PointFlags.Option8;
			// Column 7 gets a different embedded note from columns 3 and 6.
			column7.Note=EmbeddedStrings.GetString(3012);
		}
		
		/// <summary>
		/// Returns true only when the four measurement delegates are non-null and no exception
		/// escapes the header writers. If measurementCountGetter, measurementStateGetter,
		/// gnssMeasurementCallback or gpsModelCallback is null, Export writes nothing and returns
		/// false, although all delegates are still stored in the fields.
		/// </summary>
		public bool Export(string section1,string section2,string section3,PointCountGetter pointCountGetter,PointDetailedCallback pointDetailedCallback,DatumCountGetter datumCountGetter,PointRecordCallback pointRecordCallback,MeasurementCountGetter measurementCountGetter,MeasurementStateGetter measurementStateGetter,GnssMeasurementCallback gnssMeasurementCallback,GpsModelCallback gpsModelCallback,PointReferenceResolver pointReferenceResolver) {
			bool success=false;
			// All nine fields are replaced on every call, null values included, before any check
			// runs.
			this.pointCountGetter=pointCountGetter;
			this.pointDetailedCallback=pointDetailedCallback;
			this.datumCountGetter=datumCountGetter;
			this.pointRecordCallback=pointRecordCallback;
			this.measurementCountGetter=measurementCountGetter;
			this.measurementStateGetter=measurementStateGetter;
			this.gnssMeasurementCallback=gnssMeasurementCallback;
			this.gpsModelCallback=gpsModelCallback;
			this.pointReferenceResolver=pointReferenceResolver;
			if(this.measurementCountGetter!=null) {
				if(this.measurementStateGetter!=null&&this.gnssMeasurementCallback!=null&&this.gpsModelCallback!=null) {
					// The current cursor is saved and a wait cursor is shown. The finally block
					// restores the saved cursor whether the export succeeds or reaches the message
					// box.
					System.Windows.Forms.Cursor previousCursor=System.Windows.Forms.Cursor.Current;
					System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
					try {
						this.WriteHeader(section1,section2,section3);
						this.WriteMeasurements();
						// The referenced-point section needs the point count, point detail and
						// reference resolver delegates. Without any of them the section is skipped
						// rather than failing.
						if(this.pointCountGetter!=null&&this.pointDetailedCallback!=null&&this.pointReferenceResolver!=null) {
							this.WriteReferencedPoints();
						}
						// The datum comparison needs the point count and detail delegates plus the
						// datum count and record delegates.
						if(this.pointCountGetter!=null&&this.pointDetailedCallback!=null&&this.datumCountGetter!=null&&this.pointRecordCallback!=null) {
							this.WriteDatumComparison();
						}
						// WritePointList runs without checking its delegates. If pointCountGetter
						// or pointDetailedCallback is null, invoking it throws inside
						// WritePointList's own catch, so the list is cut short and success still
						// becomes true.
						this.WritePointList();
						success=true;
					} catch(System.Exception ex) {
						System.Windows.Forms.DialogResult result=System.Windows.Forms.MessageBox.Show(ex.Message);
					} finally {
						System.Windows.Forms.Cursor.Current=previousCursor;
					}
				}
			}
			return success;
		}
		
		/// <summary>
		/// Writes two title lines in the first and second column styles, then calls AddRow twice.
		/// The section writers then place their first cells in the last of those rows. Throughout
		/// this class a line is started with AddRow before its cells are added.
		/// </summary>
		private void WriteHeader(string section1,string section2,string section3) {
			ReportItem firstColumn=this.document.Catalog.Pages[0];
			ReportItem secondColumn=this.document.Catalog.Pages[1];
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13203),firstColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13248),secondColumn,200);
			this.document.AddRow();
			this.document.AddRow();
			this.WriteHeaderSection1(section1);
			this.WriteHeaderSection2(section2);
			this.WriteHeaderSection3(section3);
		}
		
		/// <summary>
		/// Adds its label and text to the row already opened by WriteHeader. It then adds two rows,
		/// so section 2 starts after an empty line.
		/// </summary>
		private void WriteHeaderSection1(string text) {
			ReportItem firstColumn=this.document.Catalog.Pages[0];
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13293)+text,firstColumn,200);
			this.document.AddRow();
			this.document.AddRow();
		}
		
		/// <summary>
		/// Writes a heading in the first style, a fixed line in the second style, and a labelled
		/// line ending with text. Like section 1, it finishes with two AddRow calls.
		/// </summary>
		private void WriteHeaderSection2(string text) {
			ReportItem firstColumn=this.document.Catalog.Pages[0];
			ReportItem secondColumn=this.document.Catalog.Pages[1];
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13326),firstColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13367),secondColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13418)+text,secondColumn,200);
			this.document.AddRow();
			this.document.AddRow();
		}
		
		/// <summary>
		/// Has the same shape as section 2 but ends without AddRow, leaving the last line open.
		/// Each writer that can follow begins with AddRow, so nothing is added to this line.
		/// </summary>
		private void WriteHeaderSection3(string text) {
			ReportItem firstColumn=this.document.Catalog.Pages[0];
			ReportItem secondColumn=this.document.Catalog.Pages[1];
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13437),firstColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13474),secondColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13537)+text,secondColumn,200);
		}
		
		/// <summary>
		/// Called by WriteMeasurements whenever the model or the station changes. It writes an
		/// empty line, a heading and three labelled model lines, then adds two rows.
		/// WriteStationHeader then writes its first cell into the second of those rows.
		/// </summary>
		private void WriteModelHeader(string modelText1,string modelText2,string modelText3) {
			ReportItem firstColumn=this.document.Catalog.Pages[0];
			ReportItem secondColumn=this.document.Catalog.Pages[1];
			this.document.AddRow();
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13566),firstColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13593)+modelText1,secondColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13632)+modelText2,secondColumn,200);
			this.document.AddRow();
			this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13669)+modelText3,secondColumn,200);
			this.document.AddRow();
			this.document.AddRow();
		}
		
		/// <summary>
		/// Walks the measurement indices from count-1 down to 0, so the highest index appears first
		/// in the report. A row is produced only for measurements whose type from
		/// measurementStateGetter is 302 and that gnssMeasurementCallback does not report as
		/// deleted.
		/// </summary>
		private void WriteMeasurements() {
			// Any exception stops the loop and is discarded. The remaining measurements are left
			// out, while Export goes on to the next section.
			try {
				bool flag;
				bool deleted;
				int count;
				int measurementType;
				int measurementState;
				int satellites1;
				int modelValue;
				int solutionType;
				int modelId;
				// lastModelId starts at -1 and lastStationName starts empty, so the first written
				// measurement gets model and station headers unless its model id is -1 and its
				// station name is empty. Example: measurements (model 3, station A), (3, A), (3,
				// B) get headers before the first and third rows only.
				int lastModelId=-1;
				int satellites2;
				uint id;
				System.DateTime measuredAt;
				System.DateTime modelTime;
				string pointName;
				string text2;
				string stationName;
				string remark;
				string text4;
				string lastStationName="";
				// A count of zero or less skips the loop entirely, leaving the section empty.
				this.measurementCountGetter(out count);
				for(int index=count-1; index>=0; index--) {
					string modelText1;
					string modelText2;
					string modelText3;
					double baseX;
					double baseY;
					double baseZ;
					double pointX;
					double pointY;
					double pointZ;
					double value7;
					double value8;
					double value9;
					double value10;
					double value11;
					double value12;
					double quality4;
					double stationX;
					double stationY;
					double stationZ;
					double value20;
					double quality3;
					double quality2;
					double quality1;
					double value24;
					double value25;
					double value26;
					double value27;
					double value28;
					double value29;
					double value30;
					double value13;
					double value14;
					double value15;
					this.measurementStateGetter(index,out measurementType,out measurementState);
					if(measurementType==302) {
						// Fills the measurement's names, base and point coordinates, quality
						// values and two satellite counts. Only part of these values reaches the
						// report.
						this.gnssMeasurementCallback(index,true,out id,out pointName,out text2,out remark,out text4,out stationName,out baseX,out baseY,out baseZ,out pointX,out pointY,out pointZ,out value7,out value8,out value9,out value10,out value11,out value12,out value13,out value14,out value15,out stationX,out stationY,out stationZ,out quality4,out value20,out quality3,out quality2,out quality1,out value24,out value25,out value26,out value27,out value28,out value29,out value30,out satellites1,out satellites2,out flag,out deleted,out measuredAt);
						if(!deleted) {
							// The model data is fetched per measurement, but only deleted-free
							// measurements of type 302 reach this call.
							this.gpsModelCallback(index,out modelId,out modelText1,out modelText2,out modelText3,out modelValue,out solutionType,out modelTime);
							// A change in either the model id or the station name repeats both
							// headers, even when only one of them changed.
							if((modelId!=lastModelId)||stationName!=lastStationName) {
								this.WriteModelHeader(modelText1,modelText2,modelText3);
								this.WriteStationHeader(stationName,modelTime,stationX,stationY,stationZ);
								lastStationName=stationName;
								lastModelId=modelId;
							}
							// The deltas are point minus base on each axis; for example, pointX
							// 105.25 and baseX 100.00 give 5.25. The satellite count is the sum of
							// the two counts, so 7 and 5 give 12. The row's time is modelTime from
							// gpsModelCallback, not measuredAt.
							this.WriteMeasurementRow(pointName,modelTime,solutionType,pointX-baseX,pointY-baseY,pointZ-baseZ,pointX,pointY,pointZ,modelValue,satellites1+satellites2,quality1,quality2,quality3,quality4,remark);
						}
					}
				}
			} catch {
			}
		}
		
		/// <summary>
		/// Writes two blocks. The first is a station block with a label row and a value row: name,
		/// date text, time text, the two horizontal coordinates in xFirst order, then z. The second
		/// is a heading and the 18-cell label row for the measurement rows. It ends without AddRow
		/// because WriteMeasurementRow opens each data row itself.
		/// </summary>
		private void WriteStationHeader(string stationName,System.DateTime time,double x,double y,double z) {
			// An exception here is discarded, so a partly written header can precede the
			// measurement rows.
			try {
				ReportItem titleColumn=this.document.Catalog.Pages[0];
				ReportItem column2=this.document.Catalog.Pages[1];
				ReportItem column3=this.document.Catalog.Pages[2];
				ReportItem labelColumn=this.document.Catalog.Pages[3];
				ReportItem textColumn=this.document.Catalog.Pages[4];
				ReportItem numberColumn=this.document.Catalog.Pages[5];
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13706),titleColumn,17);
				this.document.AddRow();
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13745),labelColumn,21);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13750),labelColumn,17);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13759),labelColumn,14);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
					this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
				
				} else {
					this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
					this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
				}
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13768),labelColumn,21);
				this.document.AddRow();
				this.document.AddCell(ValueKind.String,stationName,textColumn,21);
				// The same local time is written twice using two embedded format strings, matching
				// the two time labels above it.
				this.document.AddCell(ValueKind.DateTime,time.ToLocalTime().ToString(EmbeddedStrings.GetString(5876)),textColumn,17);
				this.document.AddCell(ValueKind.DateTime,time.ToLocalTime().ToString(EmbeddedStrings.GetString(5897)),textColumn,14);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
					this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				
				} else {
					this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
					this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				}
				this.document.AddCell(ValueKind.Number,z.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				this.document.AddRow();
				this.document.AddRow();
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13771),titleColumn,100);
				this.document.AddRow();
				// These 18 label cells pair one for one, with the same last arguments (35, 17, 14,
				// 14, 11 … 10, 9), with the cells WriteMeasurementRow writes. Adding or moving a
				// column needs both changed together.
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13745),labelColumn,35);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13750),labelColumn,17);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13759),labelColumn,14);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13834),labelColumn,14);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13841),labelColumn,11);
				if(this.xFirst) {
					// The difference labels carry an embedded prefix before the axis name and
					// follow the same xFirst order as the coordinate labels.
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13850)+this.xAxisName,labelColumn,17);
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13850)+this.yAxisName,labelColumn,17);
				} else {
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13850)+this.yAxisName,labelColumn,17);
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13850)+this.xAxisName,labelColumn,17);
				}
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13850)+this.zAxisName,labelColumn,17);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
					this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
				
				} else {
					this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
					this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
				}
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13768),labelColumn,14);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13853),labelColumn,6);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13856),labelColumn,7);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13863),labelColumn,11);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13872),labelColumn,13);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13883),labelColumn,13);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13894),labelColumn,10);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13905),labelColumn,9);
			} catch {
			}
		}
		
		/// <summary>
		/// Starts a new row and writes 18 cells in the order of the WriteStationHeader label row:
		/// name, two local time texts, an unconverted time text, solution text, three differences,
		/// three coordinates, model value, satellite count, four quality values and remark.
		/// </summary>
		private void WriteMeasurementRow(string pointName,System.DateTime time,int solutionType,double deltaX,double deltaY,double deltaZ,double x,double y,double z,int modelValue,int satelliteCount,double quality1,double quality2,double quality3,double quality4,string remark) {
			try {
				ReportItem column1=this.document.Catalog.Pages[0];
				ReportItem column2=this.document.Catalog.Pages[1];
				ReportItem column3=this.document.Catalog.Pages[2];
				ReportItem textColumn=this.document.Catalog.Pages[4];
				ReportItem numberColumn=this.document.Catalog.Pages[5];
				ReportItem countColumn=this.document.Catalog.Pages[6];
				// Solution types 1, 2, 4 and 5 each select their own text. Any other value, such
				// as 0 or 3, keeps this default text.
				string solutionText=EmbeddedStrings.GetString(13912);
				if(solutionType==1) {
					solutionText=EmbeddedStrings.GetString(13921);
				
				} else {
					if(solutionType==2) {
						solutionText=EmbeddedStrings.GetString(13928);
					
					} else {
						if(solutionType==4) {
							solutionText=EmbeddedStrings.GetString(13939);
						
						} else {
							if(solutionType==5) {
								solutionText=EmbeddedStrings.GetString(13948);
							}
						}
					}
				}
				this.document.AddRow();
				this.document.AddCell(ValueKind.String,pointName,textColumn,35);
				this.document.AddCell(ValueKind.DateTime,time.ToLocalTime().ToString(EmbeddedStrings.GetString(5876)),textColumn,17);
				this.document.AddCell(ValueKind.DateTime,time.ToLocalTime().ToString(EmbeddedStrings.GetString(5897)),textColumn,14);
				// Formats time without ToLocalTime, so this cell shows the unconverted value
				// beside the local one in the cell before.
				this.document.AddCell(ValueKind.String,time.ToString(EmbeddedStrings.GetString(5897)),textColumn,14);
				this.document.AddCell(ValueKind.String,solutionText,textColumn,11);
				if(this.xFirst) {
					// Differences and then coordinates each follow xFirst for their horizontal
					// pair, with z last in each group.
					this.document.AddCell(ValueKind.Number,deltaX.ToString(EmbeddedStrings.GetString(4)),numberColumn,17);
					this.document.AddCell(ValueKind.Number,deltaY.ToString(EmbeddedStrings.GetString(4)),numberColumn,17);
				
				} else {
					this.document.AddCell(ValueKind.Number,deltaY.ToString(EmbeddedStrings.GetString(4)),numberColumn,17);
					this.document.AddCell(ValueKind.Number,deltaX.ToString(EmbeddedStrings.GetString(4)),numberColumn,17);
				}
				this.document.AddCell(ValueKind.Number,deltaZ.ToString(EmbeddedStrings.GetString(4)),numberColumn,17);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
					this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				
				} else {
					this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
					this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				}
				this.document.AddCell(ValueKind.Number,z.ToString(EmbeddedStrings.GetString(4)),numberColumn,14);
				// Integer cells use the seventh column style. Decimal values use the sixth style
				// with the embedded number format.
				this.document.AddCell(ValueKind.Number,modelValue.ToString(),countColumn,6);
				this.document.AddCell(ValueKind.Number,satelliteCount.ToString(),countColumn,7);
				this.document.AddCell(ValueKind.Number,quality1.ToString(EmbeddedStrings.GetString(4)),numberColumn,11);
				this.document.AddCell(ValueKind.Number,quality2.ToString(EmbeddedStrings.GetString(4)),numberColumn,13);
				this.document.AddCell(ValueKind.Number,quality3.ToString(EmbeddedStrings.GetString(4)),numberColumn,13);
				this.document.AddCell(ValueKind.Number,quality4.ToString(EmbeddedStrings.GetString(4)),numberColumn,10);
				this.document.AddCell(ValueKind.String,remark,textColumn,9);
			} catch {
			}
		}
		
		/// <summary>
		/// Looks for non-deleted points whose type is 8192 and asks pointReferenceResolver for each
		/// one's list of measurement indices. A table is written for every point whose list is
		/// non-empty. Points are visited from the highest index down.
		/// </summary>
		private void WriteReferencedPoints() {
			try {
				ReportItem firstColumn=this.document.Catalog.Pages[0];
				uint pointId;
				short pointType;
				string pointName;
				string text2;
				string text3;
				double x;
				double y;
				double z;
				double value4;
				double value5;
				double value6;
				double value7;
				double value8;
				double value9;
				System.DateTime time;
				bool deleted=false;
				bool flag;
				int count=0;
				this.pointCountGetter(out count);
				// The section heading is written once, before the first point that has references.
				// If no point qualifies, the section adds no rows at all.
				bool firstEntry=true;
				for(int index=count-1; index>=0; index--) {
					this.pointDetailedCallback(index,out pointId,out pointType,out pointName,out text2,out text3,out x,out y,out z,out value4,out value5,out value6,out value7,out value8,out value9,out time,out deleted,out flag);
					if(pointType==8192) {
						if(!deleted) {
							// A null list makes the Count check throw, and the catch then ends the
							// whole section.
							System.Collections.ArrayList references=this.pointReferenceResolver(pointId,true);
							if(references.Count>0) {
								if(firstEntry) {
									firstEntry=false;
									this.document.AddRow();
									this.document.AddRow();
									this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13959),firstColumn,200);
									this.document.AddRow();
								}
								// Each qualifying point gets its own label row before its
								// reference rows.
								this.WritePointTableHeader();
								this.WritePointReferences(pointName,x,y,z,references);
							}
						}
					}
				}
			} catch {
			}
		}
		
		/// <summary>
		/// Starts a row with seven labels: name, the horizontal axes in xFirst order, z, then
		/// prefixed difference labels in the same order. Their last arguments 35, 21, 21, 14, 12,
		/// 12, 17 match the cells of WritePointReferences.
		/// </summary>
		private void WritePointTableHeader() {
			try {
				ReportItem column1=this.document.Catalog.Pages[0];
				ReportItem column2=this.document.Catalog.Pages[1];
				ReportItem column3=this.document.Catalog.Pages[2];
				ReportItem labelColumn=this.document.Catalog.Pages[3];
				ReportItem column5=this.document.Catalog.Pages[4];
				ReportItem column6=this.document.Catalog.Pages[5];
				ReportItem column7=this.document.Catalog.Pages[6];
				this.document.AddRow();
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13745),labelColumn,35);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
					this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
				
				} else {
					this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
					this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
				}
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13768),labelColumn,14);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14066)+this.xAxisName,labelColumn,12);
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14066)+this.yAxisName,labelColumn,12);
				
				} else {
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14066)+this.yAxisName,labelColumn,12);
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14066)+this.xAxisName,labelColumn,12);
				}
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14066)+this.zAxisName,labelColumn,17);
			} catch {
			}
		}
		
		/// <summary>
		/// Each element of references is unboxed as an int and used as a measurement index for
		/// gnssMeasurementCallback. An element that is not a boxed int makes the cast throw, which
		/// ends the table.
		/// </summary>
		private void WritePointReferences(string pointName,double x,double y,double z,System.Collections.ArrayList references) {
			try {
				ReportItem column1=this.document.Catalog.Pages[0];
				ReportItem column2=this.document.Catalog.Pages[1];
				ReportItem column3=this.document.Catalog.Pages[2];
				ReportItem column4=this.document.Catalog.Pages[3];
				ReportItem textColumn=this.document.Catalog.Pages[4];
				ReportItem numberColumn=this.document.Catalog.Pages[5];
				ReportItem column7=this.document.Catalog.Pages[6];
				int index=0;
				bool flag;
				bool deleted;
				int satellites1;
				int satellites2;
				uint id;
				System.DateTime measuredAt;
				string currentName;
				string text2;
				string stationName;
				string remark;
				string text4;
				double baseX;
				double baseY;
				double baseZ;
				double pointX;
				double pointY;
				double pointZ;
				double value7;
				double value8;
				double value9;
				double value10;
				double value11;
				double value12;
				double value13;
				double value14;
				double value15;
				double value16;
				double value17;
				double value18;
				double value19;
				double value20;
				double value21;
				double value22;
				double value23;
				double value24;
				double value25;
				double value26;
				double value27;
				double value28;
				double value29;
				double value30;
				double deltaX;
				double deltaY;
				double deltaZ;
				while(index<references.Count) {
					// AddRow runs before the deleted check, so a deleted measurement still leaves
					// an empty row in the table.
					this.document.AddRow();
					this.gnssMeasurementCallback((int)references[index],true,out id,out currentName,out text2,out remark,out text4,out stationName,out baseX,out baseY,out baseZ,out pointX,out pointY,out pointZ,out value7,out value8,out value9,out value10,out value11,out value12,out value13,out value14,out value15,out value16,out value17,out value18,out value19,out value20,out value21,out value22,out value23,out value24,out value25,out value26,out value27,out value28,out value29,out value30,out satellites1,out satellites2,out flag,out deleted,out measuredAt);
					if(!deleted) {
						// Differences are measurement minus reference point; for example, pointX
						// 250.43 and x 250.40 give 0.03. WriteDatumComparison subtracts in the
						// opposite direction.
						deltaX=pointX-x;
						deltaY=pointY-y;
						deltaZ=pointZ-z;
						this.document.AddCell(ValueKind.String,currentName,textColumn,35);
						if(this.xFirst) {
							this.document.AddCell(ValueKind.Number,pointX.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
							this.document.AddCell(ValueKind.Number,pointY.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
						
						} else {
							this.document.AddCell(ValueKind.Number,pointY.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
							this.document.AddCell(ValueKind.Number,pointX.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
						}
						this.document.AddCell(ValueKind.Number,pointZ.ToString(EmbeddedStrings.GetString(4)),numberColumn,14);
						if(this.xFirst) {
							this.document.AddCell(ValueKind.Number,deltaX.ToString(EmbeddedStrings.GetString(4)),numberColumn,12);
							this.document.AddCell(ValueKind.Number,deltaY.ToString(EmbeddedStrings.GetString(4)),numberColumn,12);
						
						} else {
							this.document.AddCell(ValueKind.Number,deltaY.ToString(EmbeddedStrings.GetString(4)),numberColumn,12);
							this.document.AddCell(ValueKind.Number,deltaX.ToString(EmbeddedStrings.GetString(4)),numberColumn,12);
						}
						this.document.AddCell(ValueKind.Number,deltaZ.ToString(EmbeddedStrings.GetString(4)),numberColumn,17);
					}
					index++;
				}
				// After the loop, a closing row shows the reference point's own coordinates under
				// an empty name cell, then a label, then an empty row. The label's last argument,
				// 41, equals 12 + 12 + 17, the last arguments of the three difference cells.
				this.document.AddRow();
				this.document.AddCell(ValueKind.String,"",textColumn,35);
				if(this.xFirst) {
					this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
					this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				
				} else {
					this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
					this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
				}
				this.document.AddCell(ValueKind.Number,z.ToString(EmbeddedStrings.GetString(4)),numberColumn,14);
				this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14077),textColumn,41);
				this.document.AddRow();
			} catch {
			}
		}
		
		/// <summary>
		/// For each non-deleted point, from the highest index down, searches the datum records from
		/// the highest index down for a non-deleted record with exactly the same name, using
		/// ordinal, case-sensitive equality. Only the first match is written; if records share a
		/// name, the one with the highest index wins. Points without a match add nothing.
		/// </summary>
		private void WriteDatumComparison() {
			try {
				ReportItem titleColumn=this.document.Catalog.Pages[0];
				ReportItem textColumn=this.document.Catalog.Pages[1];
				ReportItem numberColumn=this.document.Catalog.Pages[2];
				uint pointId;
				short pointType;
				string pointName;
				string recordName;
				string text2;
				string recordText2;
				string text3;
				string recordText3;
				double x;
				double y;
				double z;
				double recordX;
				double recordY;
				double recordZ;
				double value4;
				double value5;
				double value6;
				double recordValue4;
				double recordValue5;
				double recordValue6;
				double value7;
				double value8;
				double value9;
				double recordValue7;
				double recordValue8;
				double recordValue9;
				double deltaX;
				double deltaY;
				double deltaZ;
				System.DateTime time;
				System.DateTime recordTime;
				bool flag;
				bool deleted=false;
				int pointCount=0;
				int datumCount=0;
				this.pointCountGetter(out pointCount);
				this.datumCountGetter(out datumCount);
				bool firstEntry=true;
				for(int pointIndex=pointCount-1; pointIndex>=0; pointIndex--) {
					this.pointDetailedCallback(pointIndex,out pointId,out pointType,out pointName,out text2,out text3,out x,out y,out z,out value4,out value5,out value6,out value7,out value8,out value9,out time,out deleted,out flag);
					if(!deleted) {
						for(int recordIndex=datumCount-1; recordIndex>=0; recordIndex--) {
							// pointRecordCallback writes into the same pointId, pointType and
							// deleted variables as the point callback. The outer deleted check has
							// already passed, and the next point's call sets these variables
							// again.
							this.pointRecordCallback(recordIndex,out pointId,out pointType,out recordName,out recordText2,out recordText3,out recordX,out recordY,out recordZ,out recordValue4,out recordValue5,out recordValue6,out recordValue7,out recordValue8,out recordValue9,out recordTime,out deleted,out flag);
							if(recordName==pointName&&!deleted) {
								// The title is written only once. Each later match just starts a
								// new row.
								if(firstEntry) {
									firstEntry=false;
									this.document.AddRow();
									this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14116),titleColumn,45);
									this.document.AddRow();
								} else {
									this.document.AddRow();
								}
								// Differences are point minus record; for example, x 100.50 and
								// recordX 100.47 give 0.03.
								deltaX=x-recordX;
								deltaY=y-recordY;
								deltaZ=z-recordZ;
								// Each match takes two rows. The first holds the record's
								// coordinates and a fixed label. The second holds the point's
								// coordinates followed by the three differences.
								this.document.AddCell(ValueKind.String,pointName,textColumn,35);
								if(this.xFirst) {
									this.document.AddCell(ValueKind.Number,recordX.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
									this.document.AddCell(ValueKind.Number,recordY.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
								
								} else {
									this.document.AddCell(ValueKind.Number,recordY.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
									this.document.AddCell(ValueKind.Number,recordX.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
								}
								this.document.AddCell(ValueKind.Number,recordZ.ToString(EmbeddedStrings.GetString(4)),numberColumn,14);
								this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14241),textColumn,19);
								this.document.AddRow();
								this.document.AddCell(ValueKind.String,pointName,textColumn,21);
								if(this.xFirst) {
									this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
									this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
								
								} else {
									this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
									this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
								}
								this.document.AddCell(ValueKind.Number,z.ToString(EmbeddedStrings.GetString(4)),textColumn,14);
								this.document.AddCell(ValueKind.Number,deltaX.ToString(EmbeddedStrings.GetString(4)),numberColumn,9);
								this.document.AddCell(ValueKind.Number,deltaY.ToString(EmbeddedStrings.GetString(4)),numberColumn,11);
								this.document.AddCell(ValueKind.Number,deltaZ.ToString(EmbeddedStrings.GetString(4)),numberColumn,11);
								// Stops searching records for this point after the first match.
								break;
							}
						}
					}
				}
			} catch {
			}
		}
		
		/// <summary>
		/// Writes a heading, a subheading and a label row when pointCountGetter reports at least
		/// one point. It then adds one row per non-deleted point, from the highest index down, with
		/// name, coordinates in xFirst order, z and text2. The headings appear even if every point
		/// turns out deleted; a count of zero adds nothing.
		/// </summary>
		private void WritePointList() {
			try {
				ReportItem titleColumn=this.document.Catalog.Pages[0];
				ReportItem subtitleColumn=this.document.Catalog.Pages[1];
				ReportItem column3=this.document.Catalog.Pages[2];
				ReportItem labelColumn=this.document.Catalog.Pages[3];
				ReportItem textColumn=this.document.Catalog.Pages[4];
				ReportItem numberColumn=this.document.Catalog.Pages[5];
				uint pointId;
				short pointType;
				string pointName;
				string text2;
				string text3;
				double x;
				double y;
				double z;
				double value4;
				double value5;
				double value6;
				double value7;
				double value8;
				double value9;
				System.DateTime time;
				bool deleted=false;
				bool flag;
				int count=0;
				this.pointCountGetter(out count);
				if(count>0) {
					this.document.AddRow();
					this.document.AddRow();
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14292),titleColumn,41);
					this.document.AddRow();
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(14373),subtitleColumn,40);
					this.document.AddRow();
					this.document.AddRow();
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13745),labelColumn,35);
					if(this.xFirst) {
						this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
						this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
					} else {
						this.document.AddCell(ValueKind.String,this.yAxisName,labelColumn,21);
						this.document.AddCell(ValueKind.String,this.xAxisName,labelColumn,21);
					}
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13768),labelColumn,14);
					this.document.AddCell(ValueKind.String,EmbeddedStrings.GetString(13905),labelColumn,14);
					for(int index=count-1; index>=0; index--) {
						this.pointDetailedCallback(index,out pointId,out pointType,out pointName,out text2,out text3,out x,out y,out z,out value4,out value5,out value6,out value7,out value8,out value9,out time,out deleted,out flag);
						if(!deleted) {
							this.document.AddRow();
							this.document.AddCell(ValueKind.String,pointName,textColumn,35);
							if(this.xFirst) {
								this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
								this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
							} else {
								this.document.AddCell(ValueKind.Number,y.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
								this.document.AddCell(ValueKind.Number,x.ToString(EmbeddedStrings.GetString(4)),numberColumn,21);
							}
							this.document.AddCell(ValueKind.Number,z.ToString(EmbeddedStrings.GetString(4)),numberColumn,14);
							// The last cell holds text2 from pointDetailedCallback, under the same
							// embedded label that ends the measurement label row.
							this.document.AddCell(ValueKind.String,text2,textColumn,14);
						}
					}
				}
			} catch {
			}
		}
		
		/// <summary>
		/// Passes the status to the document built by the constructor and filled by Export. Nothing
		/// here checks whether Export has run.
		/// </summary>
		public void ForwardMessage(MeasurementStatus status) {
			if(this.document!=null) {
				this.document.Export(status);
			}
		}
	}
}
