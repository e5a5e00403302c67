/*
 * Reads parts of an XML survey file into the caller's model through delegates, and writes a new
 * file from the model the same way. ReadPoints, ReadLabels, ReadTraverses and Load each load
 * filePath into an XmlDocument under a wait cursor. They walk it by tag or child name, matching
 * names looked up from EmbeddedStrings. Load descends from tracks through segments, vertex groups
 * and surfaces, and keeps its delegates in instance fields for the helpers. Numeric text goes
 * through ParseValue, which depends on exportFormat, so the readers that parse coordinates call
 * ReadFormatSettings first. SaveFile stores its getter delegates in fields, builds a fresh
 * document from them with the Write helpers and saves it over filePath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Reporting {
	public sealed partial class LandXmlFile {
		
		/// <summary>
		/// Element and attribute names come from EmbeddedStrings once, when the type is
		/// initialized. Several fields pass the same index and so hold the same text. Index 7921 is
		/// shared by the application, name, route name, layer name, survey name and position name
		/// fields, 1006 by the style, observation, profile and scan ids, and 8014 by both
		/// description fields. The reading methods below also call EmbeddedStrings.GetString
		/// directly with many of these indices, so changing a field here does not change those
		/// inline lookups.
		/// </summary>
		static private string GeneratorVersion=EmbeddedStrings.GetString(9869);
		static private string RootElement=EmbeddedStrings.GetString(9876);
		static private string CreatorAttribute=EmbeddedStrings.GetString(9891);
		static private string TimeAttribute=EmbeddedStrings.GetString(9900);
		static private string VersionAttribute=EmbeddedStrings.GetString(9909);
		static private string NamespaceAttribute=EmbeddedStrings.GetString(9924);
		static private string SchemaLocationAttribute=EmbeddedStrings.GetString(9941);
		static private string MetadataElement=EmbeddedStrings.GetString(9958);
		static private string BoundsElement=EmbeddedStrings.GetString(9969);
		static private string MinLatAttribute=EmbeddedStrings.GetString(9982);
		static private string MinLonAttribute=EmbeddedStrings.GetString(9999);
		static private string MaxLatAttribute=EmbeddedStrings.GetString(10020);
		static private string MaxLonAttribute=EmbeddedStrings.GetString(10041);
		static private string ExtensionNamespaceAttribute=EmbeddedStrings.GetString(10072);
		static private string SchemaInstanceAttribute=EmbeddedStrings.GetString(10097);
		static private string ExtensionsElement=EmbeddedStrings.GetString(10120);
		static private string ApplicationAttribute=EmbeddedStrings.GetString(7921);
		static private string CrsAttribute=EmbeddedStrings.GetString(10143);
		static private string TrackElement=EmbeddedStrings.GetString(10168);
		static private string TrackPointElement=EmbeddedStrings.GetString(10185);
		static private string NameAttribute=EmbeddedStrings.GetString(7921);
		static private string DescriptionAttribute=EmbeddedStrings.GetString(8014);
		static private string CommentAttribute=EmbeddedStrings.GetString(10200);
		static private string TypeAttribute=EmbeddedStrings.GetString(10209);
		static private string LatAttribute=EmbeddedStrings.GetString(10224);
		static private string LonAttribute=EmbeddedStrings.GetString(10241);
		static private string ElevationAttribute=EmbeddedStrings.GetString(10260);
		static private string SymbolAttribute=EmbeddedStrings.GetString(10291);
		static private string PointTimeAttribute=EmbeddedStrings.GetString(10300);
		static private string RoutesElement=EmbeddedStrings.GetString(10319);
		static private string RouteElement=EmbeddedStrings.GetString(10344);
		/// <summary>
		/// The route points, route segment, segment start and segment end fields use indices 8100,
		/// 8155, 8215 and 8226. ReadTrack, ReadSegments and ReadLine match these same indices when
		/// reading, so the segments SaveFile writes carry the child names Load treats as line
		/// segments.
		/// </summary>
		static private string RoutePointsElement=EmbeddedStrings.GetString(8100);
		static private string RouteSegmentElement=EmbeddedStrings.GetString(8155);
		static private string SegmentStartElement=EmbeddedStrings.GetString(8215);
		static private string SegmentEndElement=EmbeddedStrings.GetString(8226);
		static private string PropertyGroupElement=EmbeddedStrings.GetString(7999);
		static private string PropertyElement=EmbeddedStrings.GetString(10367);
		static private string RouteNameAttribute=EmbeddedStrings.GetString(7921);
		static private string PropertyNameAttribute=EmbeddedStrings.GetString(1626);
		static private string PropertyValueAttribute=EmbeddedStrings.GetString(6207);
		static private string PropertyDescriptionAttribute=EmbeddedStrings.GetString(8014);
		static private string LayerElement=EmbeddedStrings.GetString(8922);
		static private string LayerNameAttribute=EmbeddedStrings.GetString(7921);
		static private string LayerUnitsAttribute=EmbeddedStrings.GetString(10382);
		static private string LayerTypeAttribute=EmbeddedStrings.GetString(10413);
		static private string LayerSourceAttribute=EmbeddedStrings.GetString(10440);
		static private string LayerTitleAttribute=EmbeddedStrings.GetString(10467);
		static private string LayerModeAttribute=EmbeddedStrings.GetString(10526);
		static private string SurveyElement=EmbeddedStrings.GetString(10551);
		static private string SurveyHeaderElement=EmbeddedStrings.GetString(10564);
		static private string SurveyNameAttribute=EmbeddedStrings.GetString(7921);
		static private string StyleGroupElement=EmbeddedStrings.GetString(10589);
		static private string StyleElement=EmbeddedStrings.GetString(10608);
		static private string StyleIdAttribute=EmbeddedStrings.GetString(1006);
		static private string PenColorAttribute=EmbeddedStrings.GetString(10143);
		static private string BackColorAttribute=EmbeddedStrings.GetString(10645);
		static private string HatchColorAttribute=EmbeddedStrings.GetString(10656);
		static private string ObservationElement=EmbeddedStrings.GetString(10681);
		static private string ObservationIdAttribute=EmbeddedStrings.GetString(1006);
		static private string ObservationStyleAttribute=EmbeddedStrings.GetString(10698);
		static private string ObservationOffsetAttribute=EmbeddedStrings.GetString(10739);
		static private string ObservationTimeAttribute=EmbeddedStrings.GetString(10766);
		static private string StationElement=EmbeddedStrings.GetString(10789);
		static private string ReferenceAttribute=EmbeddedStrings.GetString(10812);
		static private string StationXAttribute=EmbeddedStrings.GetString(10825);
		static private string StationYAttribute=EmbeddedStrings.GetString(10848);
		static private string StationZAttribute=EmbeddedStrings.GetString(10873);
		static private string ProfileElement=EmbeddedStrings.GetString(10892);
		static private string ProfileEntryElement=EmbeddedStrings.GetString(10925);
		static private string ProfileReferenceElement=EmbeddedStrings.GetString(10954);
		static private string ProfileDistanceAttribute=EmbeddedStrings.GetString(10977);
		static private string ProfileAngleAttribute=EmbeddedStrings.GetString(11002);
		static private string ProfileSlopeAttribute=EmbeddedStrings.GetString(11023);
		static private string ProfileHeightAttribute=EmbeddedStrings.GetString(11046);
		static private string ProfileIdAttribute=EmbeddedStrings.GetString(1006);
		static private string ScanElement=EmbeddedStrings.GetString(11073);
		static private string ScanIdAttribute=EmbeddedStrings.GetString(1006);
		static private string ScanNameAttribute=EmbeddedStrings.GetString(10766);
		static private string ScanFractionAttribute=EmbeddedStrings.GetString(11104);
		static private string ScanReferenceElement=EmbeddedStrings.GetString(11137);
		static private string ExtremumElement=EmbeddedStrings.GetString(11168);
		static private string ExtremumReferenceElement=EmbeddedStrings.GetString(11187);
		static private string ExtremumDepthAttribute=EmbeddedStrings.GetString(11216);
		static private string ExtremumIdAttribute=EmbeddedStrings.GetString(11229);
		static private string PositionElement=EmbeddedStrings.GetString(10954);
		static private string PositionNameAttribute=EmbeddedStrings.GetString(7921);
		static private string PositionZoneAttribute=EmbeddedStrings.GetString(10812);
		static private string ExtentElement=EmbeddedStrings.GetString(11244);
		static private string MinXAttribute=EmbeddedStrings.GetString(11275);
		static private string MaxXAttribute=EmbeddedStrings.GetString(11300);
		static private string OrgXAttribute=EmbeddedStrings.GetString(11325);
		static private string MinYAttribute=EmbeddedStrings.GetString(11350);
		static private string MaxYAttribute=EmbeddedStrings.GetString(11375);
		static private string OrgYAttribute=EmbeddedStrings.GetString(11400);
		static private string OrgZAttribute=EmbeddedStrings.GetString(11425);
		static private string CodeElement=EmbeddedStrings.GetString(11432);
		static private string CodeIdAttribute=EmbeddedStrings.GetString(11441);
		static private string CodeNameAttribute=EmbeddedStrings.GetString(11458);
		static private string CodeColorAttribute=EmbeddedStrings.GetString(11511);
		
		/// <summary>
		/// Only the path is stored. Every delegate starts null, and each public method installs the
		/// ones it needs before using them, so one instance can serve several reads and a save.
		/// Both format settings start at Default and stay there until ReadFormatSettings finds the
		/// metadata attributes in a loaded document.
		/// </summary>
		public LandXmlFile(string a){
			filePath=a;
			pointCallback=null;
			markedPointCallback=null;
			pointCountGetter=null;
			datumCountGetter=null;
			pointDetailedCallback=null;
			measurementCountGetter=null;
			measurementStateGetter=null;
			gnssMeasurementCallback=null;
			measurementDetailsGetter=null;
			geoidModeGetter=null;
			projectionDefinitionReader=null;
			alignmentIdResolver=null;
			alignmentTypeCallback=null;
			stationDeviationCallback=null;
			stationLabelProvider=null;
			crossSectionValueGetter=null;
			surfacePointCallback=null;
			alignmentNamesCallback=null;
			progressCallback=null;
			exportFormat=ExportFormat.Default;
			angleUnit=AngleUnit.Default;
		}


		/// <summary>
		/// The source of every read and the target of SaveFile. Load can replace it through
		/// NormalizeHeader with the path of a rewritten copy. The replacement stays in this field,
		/// so later calls on the same instance use the copy.
		/// </summary>
		private string filePath;
		
		/// <summary>
		/// Set by ReadPoints. Marked points go to the second delegate and all other named points to
		/// the first.
		/// </summary>
		private PointWriteCallback pointCallback;
		private PointWriteCallback markedPointCallback;
		
		/// <summary>
		/// Set by SaveFile and read by the Write helpers. The point count, datum count, detailed
		/// point, point record, item counter and vertex group delegates are required. The
		/// measurement, geoid and projection ones are optional, and they decide whether the survey
		/// and layer sections are written.
		/// </summary>
		private PointCountGetter pointCountGetter;
		private DatumCountGetter datumCountGetter;
		private PointDetailedCallback pointDetailedCallback;
		private PointRecordCallback pointRecordCallback;
		private MeasurementCountGetter measurementCountGetter;
		private MeasurementStateGetter measurementStateGetter;
		private GnssMeasurementCallback gnssMeasurementCallback;
		private MeasurementDetailsGetter measurementDetailsGetter;
		private GeoidModeGetter geoidModeGetter;
		private ProjectionDefinitionReader projectionDefinitionReader;
		/// <summary>
		/// Set by ReadLabels and called once for each code element that has an id.
		/// </summary>
		private CodeStyleCallback codeStyleCallback;
		private ItemCounter itemCounter;
		private VertexGroupCallback vertexGroupCallback;
		/// <summary>
		/// Set by Load and used by ReadTrack and the methods it calls. Load does not check them for
		/// null, and alignmentIdResolver and progressCallback are called for every named track.
		/// </summary>
		private AlignmentIdResolver alignmentIdResolver;
		private AlignmentTypeCallback alignmentTypeCallback;
		private StationDeviationCallback stationDeviationCallback;
		private AlignmentElementCallback alignmentElementCallback;
		private StationLabelProvider stationLabelProvider;
		private CrossSectionValueGetter crossSectionValueGetter;
		private SurfacePointCallback surfacePointCallback;
		private SurfaceCallback surfaceCallback;
		private AlignmentVertexCallback alignmentVertexCallback;
		private AlignmentNamesCallback alignmentNamesCallback;
		private ValueCallback progressCallback;
		
		/// <summary>
		/// Set by ReadFormatSettings from the file's metadata. ParseValue passes exportFormat to
		/// AngleFormatter.ParseNumber, so it decides how every coordinate and numeric attribute is
		/// read. Neither value is reset between calls, so a file without the attributes keeps the
		/// previous file's setting.
		/// </summary>
		private ExportFormat exportFormat;
		private AngleUnit angleUnit;
		
		/// <summary>
		/// Both delegates are stored even when the method returns early. Nothing is read unless the
		/// file exists and both delegates are non-null.
		/// </summary>
		public void ReadPoints(PointWriteCallback a,PointWriteCallback b){
			pointCallback=a;
			markedPointCallback=b;
			if (File.Exists(filePath)) {
				if (pointCallback!=null && markedPointCallback!=null) {
					// The previous cursor is restored in finally, whether reading succeeds or
					// fails.
					Cursor currentCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					XmlDocument xmlDoc = new XmlDocument();
					try{
						// With CheckCharacters off, the reader does not reject characters outside
						// the XML character range. Processing instructions are dropped. Because a
						// validation handler is attached, validation events reach OnValidation as
						// message boxes instead of exceptions.
						XmlReaderSettings settings=new XmlReaderSettings();
						settings.CheckCharacters=false;
						settings.IgnoreProcessingInstructions=true;
						settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(OnValidation);
						XmlReader reader=XmlReader.Create(filePath,settings);
						xmlDoc.Load(reader);
						// Runs before any ParseValue call, so coordinates and elevations are read
						// with this file's number format.
						ReadFormatSettings(xmlDoc);
						// Matches track elements at any depth, in document order. Each direct
						// child of each one is treated as a point.
						XmlNodeList SeedNodeList = xmlDoc.GetElementsByTagName(TrackElement);
						if (SeedNodeList != null)
						{
							XmlNode xmlNode10;
							bool SkipIt=false;
							for (int i = 0; i < SeedNodeList.Count; ++i) {
								xmlNode10 = SeedNodeList.Item(i);
								SkipIt=false;
								for (int j = 0; j < xmlNode10.ChildNodes.Count; ++j) {
									XmlNode xmlNode14 = xmlNode10.ChildNodes.Item(j);
									// A fresh style for each child, reset at once, so values from
									// the previous point do not carry over.
									LabelStyle pt = new LabelStyle();
									SkipIt=false;
									
									pt.Reset();
									
									// A child without the name attribute is skipped. Every later
									// step checks SkipIt, so such a child is neither parsed nor
									// passed to a delegate.
									XmlNode xmlNode0 = xmlNode14.Attributes.GetNamedItem(NameAttribute);
									if (xmlNode0 != null)
									{
										pt.Label = xmlNode0.Value;
									}
									else {
										SkipIt=true;
									}
									xmlNode0 = xmlNode14.Attributes.GetNamedItem(DescriptionAttribute);
									if (xmlNode0 != null && SkipIt==false){
										pt.Caption = xmlNode0.Value;
									}
									
									xmlNode0 = xmlNode14.Attributes.GetNamedItem(CommentAttribute);
									if (xmlNode0 != null && SkipIt==false){
										pt.Tooltip = xmlNode0.Value;
									}
									
									xmlNode0 = xmlNode14.Attributes.GetNamedItem(TypeAttribute);
									if (xmlNode0 != null && SkipIt==false){
										// The type value is upper-cased and compared with three
										// strings. A match sets Visible, which in this method only
										// chooses markedPointCallback over pointCallback.
										pt.Visible = (xmlNode0.Value.ToUpper()==EmbeddedStrings.GetString(7865)) || (xmlNode0.Value.ToUpper()==EmbeddedStrings.GetString(7882)) 
										            || (xmlNode0.Value.ToUpper()==EmbeddedStrings.GetString(7897));
									}
									if (!SkipIt){
										// ParseCoordinates gives its first token to Top, its
										// second to Left and its third to Right: "10 20 30" yields
										// Top 10, Left 20, Right 30. WritePoints writes the same
										// three fields in the same order.
										ParseCoordinates(xmlNode14.InnerText,out pt.Left,out pt.Top,out pt.Right);
									}
									
									xmlNode0 = xmlNode14.Attributes.GetNamedItem(LatAttribute);
									if (xmlNode0 != null && SkipIt==false){
										// Latitude and longitude go through ParseDegreesMinutes
										// and elevation through ParseValue. They land in Bottom,
										// Scale and Opacity, the fields WritePoints writes back to
										// the same three attributes.
										pt.Bottom = ParseDegreesMinutes(xmlNode0.Value);
									}
									
									xmlNode0 = xmlNode14.Attributes.GetNamedItem(LonAttribute);
									if (xmlNode0 != null && SkipIt==false){
										pt.Scale = ParseDegreesMinutes(xmlNode0.Value);
									}
									
									xmlNode0 = xmlNode14.Attributes.GetNamedItem(ElevationAttribute);
									if (xmlNode0 != null && SkipIt==false){
										pt.Opacity = ParseValue(xmlNode0.Value);
									}
									if (!SkipIt){
										if (pt.Visible){
											// Both delegates receive the same nine values in the
											// same order: label, caption and tooltip; then Left,
											// Top and Right (the second, first and third token of
											// the text); then latitude, longitude and elevation.
											markedPointCallback(pt.Label,
											           pt.Caption,
											           pt.Tooltip,
											           pt.Left,
											           pt.Top,
											           pt.Right,
											           pt.Bottom,
											           pt.Scale,
											           pt.Opacity);
											
										}else{
											pointCallback(pt.Label,
											           pt.Caption,
											           pt.Tooltip,
											           pt.Left,
											           pt.Top,
											           pt.Right,
											           pt.Bottom,
											           pt.Scale,
											           pt.Opacity);
										}
									}
								}
							}
						}
					}catch (Exception e){
						// Any exception is shown to the user and ends the read. Points already
						// passed to the delegates stay delivered.
						DialogResult result = MessageBox.Show(e.Message);
					}finally {
						Cursor.Current = currentCursor;
					}
				}
			}
		}
		/// <summary>
		/// Called by the reader for each validation event it reports. It only shows the message.
		/// </summary>
		private void OnValidation(object sender, System.Xml.Schema.ValidationEventArgs e){
			DialogResult result = MessageBox.Show(e.Message);
		}
		
		
		/// <summary>
		/// Runs only when the file exists and the delegate is non-null. ReadFormatSettings is not
		/// called here; the only conversion is the color text, which goes through Convert rather
		/// than ParseValue.
		/// </summary>
		public void ReadLabels(CodeStyleCallback a){
			codeStyleCallback=a;
			if (File.Exists(filePath)) {
				if (codeStyleCallback!=null) {
					Cursor currentCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					XmlDocument xmlDoc=new XmlDocument();
					// With no resolver, the document's external references are not fetched while
					// loading.
					xmlDoc.XmlResolver=null;
					try{
						xmlDoc.Load(filePath);
						// Each code element with an id attribute yields exactly one delegate call.
						// Elements without an id are skipped.
						XmlNodeList SeedNodeList = xmlDoc.GetElementsByTagName(CodeElement);
						if (SeedNodeList != null)
						{
							XmlNode me;
							XmlNode xmlNode0, xmlNode1;
							string XmlAttribId;
							// Name and color are declared outside the loop, so they carry over
							// between elements. A code element with no name attribute reports the
							// previous element's name, and one with no children reports the
							// previous color. A first child without the color attribute resets the
							// color to null, which gives black.
							string XmlAttribName=null;
							string XmlAttribCC=null;
							for (int i = 0; i < SeedNodeList.Count; ++i) {
								xmlNode1 = SeedNodeList[i];
								xmlNode0 = xmlNode1.Attributes.GetNamedItem(CodeIdAttribute);
								if (xmlNode0 != null) {
									XmlAttribId = xmlNode0.Value;
									
									xmlNode0 = xmlNode1.Attributes.GetNamedItem(CodeNameAttribute);
									if (xmlNode0!=null){
										XmlAttribName = xmlNode0.Value;
									}
									
									// Only the first child is checked for the color attribute.
									if (xmlNode1.ChildNodes.Count>0){
										me = xmlNode1.ChildNodes[0];
										xmlNode0 = me.Attributes.GetNamedItem(CodeColorAttribute);
										if (xmlNode0!=null){
											XmlAttribCC = xmlNode0.Value;
										}else{
											XmlAttribCC = null;
										}
									}
									
									// The color stays black unless its text starts with the prefix
									// tested below. The whole text, prefix included, goes to
									// Convert.ToInt32 with base 16. Color.FromArgb(int) takes the
									// top byte as alpha, so the digits FF0000 give alpha 0 with
									// red 255, while eight digits starting with FF give an opaque
									// color. A value that is not hexadecimal throws and ends the
									// read through the catch below.
									Color Clr=Color.Black;
									if (!string.IsNullOrEmpty(XmlAttribCC)){
										if (XmlAttribCC.StartsWith(EmbeddedStrings.GetString(7916))){
											Clr=Color.FromArgb(Convert.ToInt32(XmlAttribCC,16));
										}
									}
									codeStyleCallback(XmlAttribId,XmlAttribName,Clr);
								}
							}
						}
					}catch (Exception e){
						// Any exception is shown and ends the read. Codes already delivered stay
						// delivered.
						DialogResult result = MessageBox.Show(e.Message);
					}finally {
						Cursor.Current = currentCursor;
					}
				}
			}
		}
		
		/// <summary>
		/// Nothing is read unless the file exists and the first three delegates are non-null. The
		/// progress delegate d is needed as well, because it is called whenever progress advances.
		/// The delegates are used directly and are not stored in fields.
		/// </summary>
		public void ReadTraverses(SurfaceIdResolver a,TriangleCallback b,SurfaceSelectCallback c,ValueCallback d){
			if (File.Exists(filePath)) {
				if (a!=null && b!=null && c!=null) {
					Cursor currentCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver=null;
					try{
						xmlDoc.Load(filePath);
						// Format settings are read first, so ParseValue reads point coordinates
						// with this file's number format.
						ReadFormatSettings(xmlDoc);
						string XmlAttribName;
						XmlNode xmlNode0;
						XmlElement xmlElement1;
						// Each element with this tag is one surface. It is named by its name
						// attribute or, without one, by the file name without extension.
						XmlNodeList SeedNodeList = xmlDoc.GetElementsByTagName(EmbeddedStrings.GetString(1382));
						for (int i = 0; i < SeedNodeList.Count; ++i) {
							xmlElement1 = (XmlElement)SeedNodeList.Item(i);
							xmlNode0 = xmlElement1.Attributes.GetNamedItem(EmbeddedStrings.GetString(7921));
							if (xmlNode0 != null) {
								XmlAttribName = xmlNode0.Value;
							}else{
								XmlAttribName = Path.GetFileNameWithoutExtension(filePath);
							}
							// In the point lists, every child is read as one point. Its id is its
							// first attribute, parsed as an int, and its text gives three
							// coordinates. The list is rebuilt for each surface, so triangle
							// indices resolve only against that surface's points.
							XmlNodeList PtNodeList = xmlElement1.GetElementsByTagName(EmbeddedStrings.GetString(7930));
							char[] separator = new char[1]{ ' ' };
							int XmlAttribId,Lat_ScanIndex,Lon_ScanIndex,Depth_ScanIndex;
							double Y,X,Z;
							// LastProgressPct starts at 0 for each surface and is not reset
							// between that surface's point lists.
							int ProgressPct, LastProgressPct = 0;
							SampleRange pt;
							List<SampleRange> PtLst=new List<SampleRange>();
							XmlNode node;
							int total;
							int i2;
							for (int PtNodeListIndex = 0; PtNodeListIndex < PtNodeList.Count; ++PtNodeListIndex) {				
								total = PtNodeList[PtNodeListIndex].ChildNodes.Count;
								node=PtNodeList[PtNodeListIndex].FirstChild;
								for (i2 = 0; i2 < total; i2++) {
									// Progress is the truncated percentage of children done,
									// reported only when it has moved 10 or more points since the
									// last report. With 25 children each child adds 4 percent, so
									// 12, 24, 36 and so on up to 96 are reported; 100 is never
									// sent from here.
									ProgressPct = (int)(i2 * 100d / total);
									if (ProgressPct - LastProgressPct >= 10) {
										d(ProgressPct);
										LastProgressPct = ProgressPct;
									}
									Y=0; X=0; Z=0;
									// The first token becomes X and the second Y. They are passed
									// on to the SampleRange constructor as id, Y, X, Z.
									ParseCoordinates(node.InnerText,out Y,out X,out Z);
									// int.Parse throws on an id that is not an integer, and the
									// empty catch below then ends the whole read without a
									// message.
									XmlAttribId=int.Parse(node.Attributes[0].Value);
									pt = new SampleRange(XmlAttribId,Y,X,Z);
									PtLst.Add(pt);
									node=node.NextSibling;
								}
							}
														
							// Sorted by id with the same comparer that FindSample searches with;
							// BinarySearch depends on that order.
							IComparer<SampleRange> myPtCmp=new PointIdComparer();
							PtLst.Sort(myPtCmp);
							
							// In the triangle lists, each child's text holds three point ids
							// separated by single spaces.
							XmlNodeList TglNodeList=xmlElement1.GetElementsByTagName(EmbeddedStrings.GetString(7939));		   
							uint CurrentXMLTcId;
							Lat_ScanIndex=-1;
							Lon_ScanIndex=-1;
							Depth_ScanIndex=-1;
							int TotalPt = TglNodeList.Count > 0 ? TglNodeList[0].ChildNodes.Count : 0;
							int ind;
							int found;
							SampleRange Lat_cc, Lon_cc, Depth_cc;
							for (int TglNodeListIndex = 0; TglNodeListIndex < TglNodeList.Count; ++TglNodeListIndex) {
								// The surface id and the progress restart for every triangle list.
								// A surface element with two triangle lists therefore asks the
								// resolver for a new id twice, when both lists contain a triangle
								// that resolves.
								CurrentXMLTcId=0;
								LastProgressPct = 0;
								total = TglNodeList[TglNodeListIndex].ChildNodes.Count;
								
								node=TglNodeList[TglNodeListIndex].FirstChild;
								for (i2 = 0; i2 < total; i2++) {
									
									ProgressPct = (int)(i2 * 100d / total);
									if (ProgressPct - LastProgressPct >= 10) {
										d(ProgressPct);
										LastProgressPct = ProgressPct;
									}
									
									// Tokens fill the three indices in order, and tokens after the
									// third are ignored. With fewer than three tokens, the missing
									// indices keep their values from the previous triangle, or -1
									// at the start of the surface. A repeated space makes an empty
									// token, which Convert.ToInt32 rejects, ending the read.
									ind = 1;
									if (node.InnerText.Length > 0) {
										string testStr=node.InnerText.Trim();
										foreach (string s in testStr.Split(separator)) {
											switch (ind) {
												case 1: Lat_ScanIndex = Convert.ToInt32(s); break;
												case 2: Lon_ScanIndex = Convert.ToInt32(s); break;
												case 3: Depth_ScanIndex = Convert.ToInt32(s); break;
											}
											++ind;
										}
										// All three ids must be found among the surface's points.
										// A triangle with any missing id is skipped without
										// notice.
										found=FindSample(Lat_ScanIndex,PtLst,myPtCmp);
										if (found>-1) {
											Lat_cc = PtLst[found];
											found = FindSample(Lon_ScanIndex,PtLst,myPtCmp);
											if (found > -1){
												Lon_cc = PtLst[found];
												found = FindSample(Depth_ScanIndex,PtLst,myPtCmp);
												if (found > -1){
													Depth_cc = PtLst[found];
													// The resolver is called lazily, on the first
													// triangle that resolves. A list with no resolvable
													// triangle therefore creates no surface and triggers
													// no select call.
													if (CurrentXMLTcId == 0) {
														a(XmlAttribName, out CurrentXMLTcId);
													}
													// Nine values follow the id, three per vertex, taken
													// from Minimum, Maximum and Average of each point's
													// SampleRange.
													b(CurrentXMLTcId,Lat_cc.Minimum,Lat_cc.Maximum,Lat_cc.Average,Lon_cc.Minimum,Lon_cc.Maximum,Lon_cc.Average,Depth_cc.Minimum,Depth_cc.Maximum,Depth_cc.Average);
												}
											}
										}
									}
									node=node.NextSibling;
								}
								// The select delegate runs once for each triangle list that
								// produced at least one triangle.
								if (CurrentXMLTcId > 0) {
									c(CurrentXMLTcId);
								}
							}
						}
					}catch (Exception) {
					}finally {
						// Any exception above ends the read silently. The cursor is restored
						// either way.
						Cursor.Current = currentCursor;
					}
				}
			}
		}
		
		/// <summary>
		/// Stores all delegates in fields for ReadTrack and its helpers, then reads settings,
		/// tracks and extensions in that order. None is checked for null, so callers supply every
		/// delegate the file's content can reach.
		/// </summary>
		public void Load(AlignmentIdResolver resolveAlignment,AlignmentTypeCallback alignmentType,StationDeviationCallback stationDeviation,AlignmentElementCallback alignmentElement,StationLabelProvider stationLabel,CrossSectionValueGetter crossSectionValue,SurfacePointCallback surfacePoint,SurfaceCallback surface,AlignmentVertexCallback alignmentVertex,AlignmentNamesCallback alignmentNames,ValueCallback progress){
			if (File.Exists(filePath)) {
				Cursor currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				alignmentIdResolver = resolveAlignment;
				alignmentTypeCallback = alignmentType;
				stationDeviationCallback = stationDeviation;
				alignmentElementCallback = alignmentElement;
				stationLabelProvider = stationLabel;
				crossSectionValueGetter = crossSectionValue;
				surfacePointCallback = surfacePoint;
				surfaceCallback = surface;
				alignmentVertexCallback = alignmentVertex;
				alignmentNamesCallback = alignmentNames;
				progressCallback = progress;
				// May point filePath at a rewritten copy of the file. The change is kept in the
				// field, so the load below and any later call read the copy.
				NormalizeHeader(ref filePath);
				// loaded tells a parse failure apart from a failure while walking the document.
				// Only a parse failure gets a second attempt. A failure after loading is reported
				// and not retried, so delegates already called are not called again.
				bool loaded = false;
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				try{
					xmlDoc.Load(filePath);
					loaded = true;
					ReadFormatSettings(xmlDoc);
					ReadTracks(xmlDoc);
					ReadExtensions(xmlDoc);
				}catch (Exception e){
					if (!loaded){
						try{
							FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
							// The context has no name table or namespace manager, an empty
							// xml:lang, default whitespace handling and UTF-8 as its encoding.
							XmlParserContext context = new XmlParserContext(null, null, "", XmlSpace.Default, System.Text.Encoding.UTF8);
							XmlTextReader reader = new XmlTextReader(stream, XmlNodeType.Document, context);
							// As in the first attempt, external references are not resolved.
							reader.XmlResolver = null;
							xmlDoc.Load(reader);
							// The retry repeats the same three steps from the start on the
							// reloaded document.
							ReadFormatSettings(xmlDoc);
							ReadTracks(xmlDoc);
							ReadExtensions(xmlDoc);
						}catch (Exception inner){
							// A failure in the retry is reported; the original parse error is not.
							ErrorReporter.Report(inner.Message);
						}
					}else{
						ErrorReporter.Report(e.Message);
					}
				}finally{
					Cursor.Current = currentCursor;
				}
			}
		}
		
		/// <summary>
		/// Looks only at the first line. If it contains the marker string anywhere after the first
		/// character, the file is copied to a path with a changed extension. In the copy the first
		/// line is replaced by a fixed header and every other line is copied as is. The ref
		/// argument is then pointed at the copy. IndexOf must be greater than 0, so a match at
		/// position 0 does not count, and the path is left alone.
		/// </summary>
		private void NormalizeHeader(ref string a){
			StreamReader sr=new StreamReader(a);
			StreamWriter sw=null;
			try{
				string istr=sr.ReadLine();
				if (istr!=null){
					if (istr.IndexOf(EmbeddedStrings.GetString(7950))>0){
						string outfile=Path.ChangeExtension(a,EmbeddedStrings.GetString(7971));
						// Only the extension changes, so the copy lands in the source's folder
						// under the same base name.
						sw=new StreamWriter(outfile);
						istr=EmbeddedStrings.GetString(2365);
						// WriteLine ends each line with Environment.NewLine, so line endings in
						// the copy follow the platform rather than the source.
						while(istr!=null){
							sw.WriteLine(istr);
							istr=sr.ReadLine();
						}
						// Reassigned only after every line is copied. An exception part way
						// through leaves the caller on the original path.
						a=outfile;
					}
				}
			}catch{
			}finally{
				// Errors are swallowed, and both streams are closed whichever branch ran.
				if (sr!=null){
					sr.Close();
				}
				if (sw!=null){
					sw.Close();
				}
			}
		}	
		
		/// <summary>
		/// Every element with this tag, at any depth, is handed to ReadTrack in document order.
		/// </summary>
		private void ReadTracks(XmlDocument a){
			XmlNodeList xmlTrkNodeList = a.GetElementsByTagName(EmbeddedStrings.GetString(7980));
			for (int trkNodeListIndex = 0; trkNodeListIndex < xmlTrkNodeList.Count; ++trkNodeListIndex){
				ReadTrack((XmlElement)xmlTrkNodeList.Item(trkNodeListIndex));
			}
		}
		private void ReadTrack(XmlNode a) {	
			// A track with no name attribute, or with an empty name, is skipped whole, including
			// its progress reports.
			XmlNode xmlNode0=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(7921));
			if (xmlNode0 != null) {
				if (xmlNode0.Value.Length > 0) {
					string alignmentName = xmlNode0.Value;
					double value = 0;		
					// The optional attribute is parsed with ParseValue and defaults to 0. It is
					// passed with the name to the resolver, and the id it returns tags every
					// delegate call for this track's children.
					xmlNode0=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8083));
					if (xmlNode0!=null){
						value = ParseValue(xmlNode0.Value);
					}
					uint alignmentId=alignmentIdResolver(alignmentName,value);
					for (int i = 0; i < a.ChildNodes.Count; ++i){
						// Progress is reported before each child using integer division. With 4
						// children it reports 0, 25, 50 and 75, then 100 after the loop. Every
						// child counts, including ones that match no branch.
						progressCallback(i*100/a.ChildNodes.Count);
						// Children are told apart by exact element name: segment containers,
						// vertex group containers and surface containers. Anything else is
						// ignored.
						if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8100)){
							ReadSegments(alignmentId,a.ChildNodes[i]);
						}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8119)){
							ReadVertexGroups(alignmentId,a.ChildNodes[i]);
						}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8134)){
							ReadSurfaces(alignmentId,a.ChildNodes[i]);
						}
					}
					progressCallback(100);
				}
			}
		}
		private void ReadSegments(uint alignmentId, XmlNode a) {
			// cumLength starts at 0 for each container. It grows by the length that each
			// stationDeviationCallback call reports, and is passed by ref through every reader in
			// document order.
			bool doClose=false;
			double cumLength=0;
			for (int j = 0; j < a.ChildNodes.Count; ++j){
				// Line, offset and shift children each produce at most one station deviation call.
				// Polyline groups produce one call for each polyline segment.
				if (a.ChildNodes[j].Name==EmbeddedStrings.GetString(8155)){
					ReadLine(alignmentId,a.ChildNodes[j],ref cumLength);
				}else if (a.ChildNodes[j].Name==EmbeddedStrings.GetString(8164)){
					ReadOffset(alignmentId,a.ChildNodes[j],ref cumLength);
				}else if (a.ChildNodes[j].Name==EmbeddedStrings.GetString(8175)){
					ReadShift(alignmentId,a.ChildNodes[j],ref cumLength);
				}else if (a.ChildNodes[j].Name==EmbeddedStrings.GetString(8188)){
					doClose=true;
					ReadPolylineGroup(alignmentId,a.ChildNodes[j],ref cumLength);
				}
			}
			// If any polyline group was present, the alignment type is set to 1 once, after all
			// children have been read.
			if (doClose){
				alignmentTypeCallback(alignmentId,1);
			}
		}
		
		private void ReadLine(uint alignmentId, XmlNode a,ref double cumLength) {
			bool ptlatLonReturned = false;
			bool ptendlatLonReturned = false;
			double ptlat = 0;
			double ptlon = 0;
			double dummy = 0;
			double ptendLat = 0;
			double ptendLon = 0;
			double dummyEnd = 0;
			// Start and end children may come in any order. If one repeats, the last occurrence
			// wins.
			for (int i = 0; i < a.ChildNodes.Count; ++i) {
				if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8215)){
					// ParseCoordinates puts the first token in ptlon and the second in ptlat, so
					// "5 7" gives ptlon 5 and ptlat 7. It returns true only when there are at
					// least two tokens.
					ptlatLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText,out ptlat,out ptlon,out dummy);
				}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8226)){
					ptendlatLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText,out ptendLat,out ptendLon,out dummyEnd);
				}
			}
			// Both ends must have parsed. Otherwise the line produces no callback and adds no
			// length.
			if (ptlatLonReturned) {
				if (ptendlatLonReturned) {
					double dPN1;
					double dPN2;
					double offset1;
					double offset2;
					double line1Angle;
					// The delegate gets the bearing of the two values ComputeOffsets returns
					// first, together with line1Angle. The station value is unset and the offsets
					// are zero.
					AngleFormatter.ComputeOffsets(ptlat,ptlon,ptendLat,ptendLon,out dPN1,out dPN2,out offset1,out offset2,out line1Angle);
					double tmpLength;
					stationDeviationCallback(alignmentId, new StationValue(0,false),ptlat,ptlon,AngleFormatter.Bearing(dPN1,dPN2),line1Angle,0,0,0, out tmpLength);
					cumLength+=tmpLength;
				}
			}
		}
		private void ReadOffset(uint alignmentId, XmlNode a, ref double cumLength) {
			// Without the width attribute the element is ignored whole.
			XmlNode b=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8233));
			if (b!=null){
				double pageWidth=ParseValue(b.Value);
				// Mirroring is on by default. It turns off only when the attribute equals the
				// compared string exactly, case included.
				bool mirror=true;
				b=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8246));
				if (b!=null && (b.Value==EmbeddedStrings.GetString(8253))){
					mirror=false;
				}
				bool latLonReturned = false;
				bool offRefLatLonReturned = false;
				bool tieMarkLatLonReturned = false;
				double lat = 0;
				double lon = 0;
				double dummyOne = 0;
				double offRefLat = 0;
				double offRefLon = 0;
				double dummyTwo = 0;
				double tiePointLat = 0;
				double tiePointLon = 0;
				double dummyThree = 0;
				// Needs three children: start, end and a tie point. All three must parse before
				// anything is reported.
				for (int i = 0; i < a.ChildNodes.Count; ++i) {
					if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8215)){
						latLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText,out lat,out lon,out dummyOne);
					}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8226)){
						offRefLatLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText,out offRefLat,out offRefLon,out dummyTwo);
					}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8260)){
						tieMarkLatLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText, out tiePointLat, out tiePointLon,out dummyThree);
					}
				}
				if (latLonReturned) {
					if (offRefLatLonReturned) {
						if (tieMarkLatLonReturned) {
							// TrueNorthAngle is computed before the sign change below, so it
							// receives the width as parsed.
							double trueNorthAngle=AngleFormatter.TrueNorthAngle(tiePointLat,tiePointLon,lat,lon,offRefLat,offRefLon,pageWidth,mirror);
							
							double tPN1;
							double tPN2;
							double offset1;
							double offset2;
							double offRefAngle;
							AngleFormatter.ComputeOffsets(lat,lon,tiePointLat,tiePointLon,out tPN1,out tPN2,out offset1,out offset2,out offRefAngle);
							double refAngle;
							// The reference angle is the bearing from ComputeOffsets between the
							// start and the tie point, turned a quarter turn. It is minus π/2 when
							// mirrored and plus π/2 otherwise, so a bearing of π/4 gives -π/4
							// mirrored and 3π/4 not mirrored.
							if (mirror){
							    refAngle=AngleFormatter.Bearing(tPN1,tPN2)-(System.Math.PI / 2);
							}else{
							    refAngle=AngleFormatter.Bearing(tPN1,tPN2)+(System.Math.PI / 2);
							}
							// Without mirroring the width is negated, so the delegate sees the
							// side through its sign. The same value goes into both width slots.
							if (!mirror){
								pageWidth=-pageWidth;
							}
							double tmpLength;
							stationDeviationCallback(alignmentId, new StationValue(0,false),lat,lon,refAngle,trueNorthAngle,pageWidth,pageWidth,0,out tmpLength);
							cumLength+=tmpLength;
						}
					}
				}
			}
		}
		private void ReadShift(uint alignmentId, XmlNode a, ref double cumLength) {
			// Four attributes are read up front: a width, two moves and the mirror flag. All four
			// must exist.
			XmlNode xmlNode0=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8273));
			XmlNode xmlNode1=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8286));
			XmlNode xmlNode2=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8309));
			XmlNode xmlNode3=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8246));
			if (xmlNode0 != null) {
				if (xmlNode1 != null && xmlNode2 != null && xmlNode3 != null) {
					double xMove, yMove;
					double pageWidth=ParseValue(xmlNode0.Value);
					// A move that equals one of three strings after upper-casing counts as 0.
					// Otherwise its absolute value is taken, so the sign written in the file is
					// dropped.
					if (xmlNode1.Value.ToUpper() != EmbeddedStrings.GetString(8328) && xmlNode1.Value.ToUpper() != EmbeddedStrings.GetString(8335) && xmlNode1.Value.ToUpper() != EmbeddedStrings.GetString(8344)) {
						xMove = System.Math.Abs(ParseValue(xmlNode1.Value));
					} else {
						xMove = 0;
					}
					if (xmlNode2.Value.ToUpper() != EmbeddedStrings.GetString(8328) && xmlNode2.Value.ToUpper() != EmbeddedStrings.GetString(8335) && xmlNode2.Value.ToUpper() != EmbeddedStrings.GetString(8344)) {
						yMove = System.Math.Abs(ParseValue(xmlNode2.Value));
					} else {
						yMove = 0;
					}
					bool mirror=true;
					if (xmlNode3.Value==EmbeddedStrings.GetString(8253)){
						mirror=false;
					}
					// The sign comes only from mirroring: unmirrored moves are negative. A move of
					// "-2.5" gives 2.5 when mirrored and -2.5 when not.
					if (xMove != 0 && !mirror) {
						xMove = -xMove;
					}
					if (yMove != 0 && !mirror) {
						yMove = -yMove;
					}
					// Nothing is reported unless at least one move is non-zero and the width is
					// positive.
					if (xMove != 0 || yMove != 0) {
						if (pageWidth > 0) {
							bool latLonReturned = false;
							bool offRefLatLonReturned = false;
							bool tieMarkLatLonReturned = false;
							double lat = 0;
							double lon = 0;
							double dummyOne = 0;
							double offRefLat = 0;
							double offRefLon = 0;
							double dummyTwo = 0;
							double tiePointLat = 0;
							double tiePointLon = 0;
							double dummyThree = 0;
							// Start, end and tie point children must all parse. The tie point
							// child here is matched by a different index from the one ReadOffset
							// uses.
							for (int i = 0; i < a.ChildNodes.Count; ++i) {
								if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8215)){
									latLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText,out lat,out lon,out dummyOne);
								}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8226)){
									offRefLatLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText,out offRefLat,out offRefLon,out dummyTwo);
								}else if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8353)){
									tieMarkLatLonReturned=ParseCoordinates(a.ChildNodes[i].InnerText, out tiePointLat, out tiePointLon,out dummyThree);
								}
							}
							if (latLonReturned) {
								if (offRefLatLonReturned) {
									if (tieMarkLatLonReturned) {
										double oPN1;
										double oPN2;
										double offset1;
										double offset2;
										double offRefAngle;
										// The delegate gets the bearing between the start and the
										// tie point, then the width and the two signed moves.
										AngleFormatter.ComputeOffsets(lat,lon,tiePointLat,tiePointLon,out oPN1,out oPN2,out offset1,out offset2,out offRefAngle);
										double trueNorthAngle=AngleFormatter.Bearing(oPN1,oPN2);
										double tmpLength;
										stationDeviationCallback(alignmentId, new StationValue(0,false),lat,lon,trueNorthAngle,pageWidth,xMove,yMove,0,out tmpLength);
										cumLength+=tmpLength;
									}
								}
							}
						}
					}
				}
			}
		}
		private void ReadPolylineGroup(uint alignmentId, XmlNode a, ref double cumLength) {
			// An optional rotation attribute sets the station value passed to the polylines.
			StationValue rotateTo = new StationValue(0,false);
			XmlNode rotation=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8083));
			if (rotation != null) {
				rotateTo.Value=ParseValue(rotation.Value);
				rotateTo.IsSet=true;
			}
			for (int i = 0; i < a.ChildNodes.Count; ++i){
				if (a.ChildNodes[i].Name==EmbeddedStrings.GetString(8358)){
					ReadPolyline(alignmentId,a.ChildNodes[i], rotateTo,ref cumLength);
					// Cleared after each polyline, so only the first polyline of the group
					// receives the rotation as set.
					rotateTo.IsSet=false;
				}
			}			
		}
		/// <summary>
		/// Each pair of neighbouring points becomes one segment that starts at the earlier point.
		/// So n points give n - 1 callbacks, and a single point gives none. The helpers receive Y
		/// before X.
		/// </summary>
		private void ReadPolyline(uint alignmentId, XmlNode a, StationValue sticky, ref double cumLength) {
			List<PointXY> latLonArray=ParseCoordinateList(a.InnerText);
			// A list of one point, or none, produces no callback and adds no length.
			if (latLonArray.Count > 1) {
				double lastLeft = 0;
				double lastTop = 0;
				for (int i = 0; i < latLonArray.Count; ++i) {
					if (i > 0) {
						double dPN1;
						double dPN2;
						double offset1;
						double offset2;
						double line1Angle;
						// ComputeOffsets takes Y first and X second, for the previous point and
						// then for this one.
						AngleFormatter.ComputeOffsets(lastTop,lastLeft,latLonArray[i].Y,latLonArray[i].X,out dPN1,out dPN2,out offset1,out offset2,out line1Angle);
						double calcLatlonLength;
						stationDeviationCallback(alignmentId, sticky, lastTop,lastLeft,AngleFormatter.Bearing(dPN1,dPN2),line1Angle,0,0,0, out calcLatlonLength);
						// The sticky station value reaches only the first segment of the polyline;
						// later segments get it unset.
						sticky.IsSet=false;
						cumLength+=calcLatlonLength;
					}
					// The current point becomes the start of the next segment.
					lastLeft = latLonArray[i].X;
					lastTop = latLonArray[i].Y;
				}
			}
		}
		/// <summary>
		/// Each vertex group starts from an empty list. Plain vertices carry no distance. Distance
		/// and angle vertices store their distance in Z with IsSet true, and they are dropped
		/// when their attribute is missing. The four flag is decided by the last distance or angle
		/// vertex: a distance vertex sets it, an angle vertex clears it, and plain vertices leave
		/// it alone.
		/// </summary>
		private void ReadVertexGroups(uint alignmentId, XmlNode a) {
			// One list serves every group. It is cleared before each group is filled and passed to
			// alignmentVertexCallback each time, so its contents change after the callback
			// returns.
			List<Point3D> pt=new List<Point3D>();
			XmlNode group;
			double distance, angle;
			Point3D vertex = default(Point3D);
			bool four;
			XmlNode lineGroup;
			Point3D linePoint = default(Point3D);
			for (int jj = 0; jj < a.ChildNodes.Count; ++jj){
				// Vertex groups report their vertices with the four flag. Line groups report
				// flattened polylines with the flag false.
				if (a.ChildNodes[jj].Name == EmbeddedStrings.GetString(8377)){
					group = a.ChildNodes[jj];
					four=false;
					pt.Clear();
					for (int j = 0; j < group.ChildNodes.Count; ++j) {
						if (group.ChildNodes[j].Name==EmbeddedStrings.GetString(8396)) {
							// Plain vertices are added even when their text has fewer than two
							// tokens; both coordinates then stay 0.
							ReadVertex(group.ChildNodes[j],out vertex.X,out vertex.Y);
							vertex.Z.Value=0;
							vertex.Z.IsSet=false;
							pt.Add(vertex);
						}else if (group.ChildNodes[j].Name==EmbeddedStrings.GetString(8403)) {
							if (ReadVertexWithDistance(group.ChildNodes[j],out distance,out vertex.X,out vertex.Y)) {
								vertex.Z.Value=distance;
								vertex.Z.IsSet=true;
								pt.Add(vertex);
								four=true;
							}
						}else if (group.ChildNodes[j].Name==EmbeddedStrings.GetString(8422)) {
							if (ReadVertexWithAngle(group.ChildNodes[j],out distance,out angle,out vertex.X,out vertex.Y)) {
								vertex.Z.Value=distance;
								vertex.Z.IsSet=true;
								pt.Add(vertex);
								four=false;
							}
						}
					}
					// Called once per group, even when no vertex was added, so the delegate can
					// receive an empty list.
					alignmentVertexCallback(alignmentId, pt, four);
				}else if (a.ChildNodes[jj].Name == EmbeddedStrings.GetString(8441)){
					lineGroup = a.ChildNodes[jj];
					pt.Clear();
					for (int j = 0; j < lineGroup.ChildNodes.Count; ++j) {
						if (lineGroup.ChildNodes[j].Name==EmbeddedStrings.GetString(8358)) {		
							// Every polyline in the line group with two or more points is appended
							// to the same list, so several polylines arrive joined as one
							// sequence.
							List<PointXY> coordinates=ParseCoordinateList(lineGroup.ChildNodes[j].InnerText);
							if (coordinates.Count > 1) {
								foreach(PointXY curCoord in coordinates) {
									linePoint.X = curCoord.X;
									linePoint.Y = curCoord.Y;
									linePoint.Z.Value=0;
									linePoint.Z.IsSet=false;
									pt.Add(linePoint);
								}
							}
						}
					}
					// Called for every line group, even when no polyline qualified.
					alignmentVertexCallback(alignmentId, pt, false);
				}
			}
		}
		/// <summary>
		/// The first token goes to b, the second to c and the third is dropped, the same
		/// X-then-Y order as ParseCoordinateList.
		/// </summary>
		private bool ReadVertex(XmlNode a, out double b,out double c) {
			double dummy;
			// Returns false when the text has fewer than two tokens; both outputs are then 0.
			return ParseCoordinates(a.InnerText, out c, out b, out dummy);
		}
		private bool ReadVertexWithDistance(XmlNode a, out double b,out double c,out double d) {
			// The distance attribute is required. Without it every output is 0 and the caller
			// drops the vertex.
			XmlNode xmlNode0 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8273));
			if (xmlNode0 != null) {
				b=ParseValue(xmlNode0.Value);
				double dummy;
				// The parse result is not checked: when the attribute is present the method
				// returns true even if the text has fewer than two tokens, and both coordinates
				// are then 0. The first token goes to c and the second to d.
				ParseCoordinates(a.InnerText, out d,out c,out dummy);
				return true;
			}else {
				b = 0;
				c = 0;
				d = 0;
				return false;
			}
		}
		
		private bool ReadVertexWithAngle(XmlNode a, out double b, out double c,out double d,out double e) {
			XmlNode xmlNode0 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8273));
			XmlNode xmlNode1 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8233));
			// Both the distance attribute and the angle attribute are required. If either is
			// missing, all four outputs are 0 and the result is false.
			if (xmlNode0 != null && xmlNode1 != null) {
				b=ParseValue(xmlNode0.Value);
				c=ParseValue(xmlNode1.Value);
				double dummy;
				// As in ReadVertexWithDistance, the first token goes to d and the second to e, and
				// the result is true whatever the token count.
				ParseCoordinates(a.InnerText,out e,out d,out dummy);
				return true;
			}else {
				b = 0;
				c = 0;
				d = 0;
				e = 0;
				return false;
			}
		}
		private void ReadSurfaces(uint alignmentId, XmlNode a) {
			// Only children with the surface element name are read; any other child is ignored.
			for (int j = 0; j < a.ChildNodes.Count; ++j){
				if (a.ChildNodes[j].Name == EmbeddedStrings.GetString(8458)){
					ReadSurface(alignmentId,a.ChildNodes[j]);
				}
			}			
		}
		private void ReadSurface(uint alignmentId,  XmlNode a) {
			// The attribute parsed as plotsPerInch is required. A surface without it is skipped
			// whole.
			XmlNode xmlNode0 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8477));
			if (xmlNode0 != null) {
				string attribName="";
				double plotsPerInch = ParseValue(xmlNode0.Value);
				xmlNode0=a.Attributes.GetNamedItem(EmbeddedStrings.GetString(7921));
				if (xmlNode0!=null){
					attribName=xmlNode0.Value;
				}
				// The label object from stationLabelProvider is passed through untouched. It is
				// handed to crossSectionValueGetter for every point set and line set of this
				// surface.
				object label = stationLabelProvider(alignmentId,plotsPerInch,attribName);
				for (int j = 0; j < a.ChildNodes.Count; ++j) {
					// Point sets and line sets are read in document order.
					if (a.ChildNodes[j].Name == EmbeddedStrings.GetString(8484)) {
						ReadPointSet(label,a.ChildNodes[j]);
					}else if (a.ChildNodes[j].Name==EmbeddedStrings.GetString(8523)){
						ReadLineSet(label,a.ChildNodes[j]);
					}
				}
			}
		}
		private void ReadPointSet(object label, XmlNode a) {
			// A point set needs a name. With one, the getter returns the object that every point
			// of the set is added to.
			XmlNode xmlNode0 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(7921));
			if (xmlNode0 != null) {
				string attribName = xmlNode0.Value;
				object pt=crossSectionValueGetter(label,attribName);
				for (int i = 0; i < a.ChildNodes.Count; ++i) {
					if (a.ChildNodes[i].Name == EmbeddedStrings.GetString(8550)) {
						ReadSurfacePoint(pt,a.ChildNodes[i]);
					}
				}
				// The surface delegate runs once after all points, even when the set had no
				// readable point.
				surfaceCallback(pt);
			}
		}
		/// <summary>
		/// Unlike ReadPointSet, this method makes no surface call itself. ReadSurfaceLine makes one
		/// for each qualifying polyline, so a set of three polylines calls surfaceCallback three
		/// times on the same object.
		/// </summary>
		private void ReadLineSet(object label, XmlNode a) {
			XmlNode xmlNode0 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(7921));
			if (xmlNode0 != null) {
				string attribName = xmlNode0.Value;
				object pt=crossSectionValueGetter(label,attribName);
				for (int i = 0; i < a.ChildNodes.Count; ++i) {
					if (a.ChildNodes[i].Name == EmbeddedStrings.GetString(8358)) {
						ReadSurfaceLine(pt,a.ChildNodes[i]);
					}
				}
			}
		}
		private void ReadSurfacePoint(object pt, XmlNode a) {
			double dX,dY,plotNumber;
			// The first token becomes X, the second Y and the third plotNumber, so "3 4 9" gives X
			// 3 and Y 4. Text with fewer than two tokens adds no point.
			if (ParseCoordinates(a.InnerText,out dY,out dX,out plotNumber)) {
				string dText = "";
				// The description attribute becomes the point's text; it is empty when the
				// attribute is absent.
				XmlNode xmlNode0 = a.Attributes.GetNamedItem(EmbeddedStrings.GetString(8014));
				if (xmlNode0 != null) {
					dText = xmlNode0.Value;
				}
				surfacePointCallback(pt,dX,dY,dText,false);
			}
		}
		private void ReadSurfaceLine(object pt, XmlNode a) {
			// Polylines with fewer than two points add nothing. Otherwise each point goes in with
			// empty text, followed by one surface call.
			List<PointXY> latLonArr = ParseCoordinateList(a.InnerText);
			if (latLonArr.Count > 1) {
				for (int i = 0; i < latLonArr.Count; ++i) {
					surfacePointCallback(pt,latLonArr[i].X,latLonArr[i].Y,"",false);
				}
				surfaceCallback(pt);
			}
		}
		
		private void ReadFormatSettings(XmlDocument xmlDoc){
			// Only the first metadata element, and only its first child, are inspected.
			XmlNodeList xmlMetadataNodes=xmlDoc.GetElementsByTagName(MetadataElement);
			if (xmlMetadataNodes != null && xmlMetadataNodes.Count > 0) {
				if (xmlMetadataNodes[0].ChildNodes.Count>0){
					XmlNode xmlNode0=xmlMetadataNodes[0].ChildNodes[0];
					// The format is read from the attribute named by MinLonAttribute. Two exact
					// values select Decimal or Sexagesimal, and any other value resets it to
					// Default. If the attribute is missing, exportFormat keeps what it held
					// before, including a value from an earlier file read by this instance.
					XmlNode xmlNode2=xmlNode0.Attributes.GetNamedItem(MinLonAttribute);
					if (xmlNode2!=null){
						if (xmlNode2.Value==EmbeddedStrings.GetString(8575)){
							exportFormat=ExportFormat.Decimal;
						}else if (xmlNode2.Value==EmbeddedStrings.GetString(8584)){
							exportFormat=ExportFormat.Sexagesimal;
						}else{
							exportFormat=ExportFormat.Default;
						}
					}
					// The angle unit works the same way through SchemaInstanceAttribute. SaveFile
					// writes the bounds element as metadata's first child, with this attribute set
					// from index 8609, the value tested here for Gradians.
					xmlNode2=xmlNode0.Attributes.GetNamedItem(SchemaInstanceAttribute);
					if (xmlNode2!=null){
						if (xmlNode2.Value==EmbeddedStrings.GetString(8609)){
							angleUnit=AngleUnit.Gradians;
							return;
						}else if (xmlNode2.Value==EmbeddedStrings.GetString(8624)){
							angleUnit=AngleUnit.Degrees;
							return;
						}else {
							angleUnit=AngleUnit.Default;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The conversion flag is not passed on; callers use whatever number ParseNumber returns.
		/// Every coordinate and numeric attribute reader in this class goes through here.
		/// </summary>
		private double ParseValue(string a){
			bool converted;
			return AngleFormatter.ParseNumber(a,exportFormat,out converted);
		}
		
		/// <summary>
		/// Converts degrees-minutes-seconds text to decimal degrees. The part before the last '.'
		/// or ',' is whole degrees. The first two digits after it are minutes, the next two are
		/// seconds, and any further digits are the seconds' decimals. Example: "12.3045" gives 12 +
		/// 30/60 + 45/3600 = 12.5125 before normalizing, and "12.304599" 12 + 30/60 + 45.99/3600 =
		/// 12.512775.
		/// </summary>
		private double ParseDegreesMinutes(string a){
			double degrees = 0;
			double minutes = 0;
			double seconds = 0;
			bool pointDec = false;
			int multiplier = 1;
			string fraction = null;
			int fractionStart = 0;
			for (int i = 0; i < a.Length; ++i) {
				if (a[i] == '-') {
					multiplier = -1;
				}else if (a[i] == '.' || a[i] == ',') {
					degrees = Convert.ToDouble(a.Substring(0,i));
					fractionStart = i + 1;
					pointDec = true;
				}
			}
			if (pointDec) {
				// Padding to four digits makes a short fraction read as tens. "12.3" becomes
				// "3000", which gives minutes 30 and seconds 0, so the result is 12.5 before
				// normalizing.
				fraction = a.Substring(fractionStart,a.Length-fractionStart).PadRight(4,'0');
				minutes = Convert.ToDouble(fraction.Substring(0,2));
				if (fraction.Length > 2) {
					// Digits beyond the first four scale the seconds down. "304599" takes "4599"
					// and divides it by 10 to the power 2, giving 45.99 seconds.
					seconds = Convert.ToDouble(fraction.Substring(2)) / System.Math.Pow(10, fraction.Length - 4);
				}
			}
			if (!pointDec) {
				// With no separator the whole text is degrees, with no minutes or seconds.
				degrees = Convert.ToDouble(a);
				pointDec = true;
			}

			if (pointDec) {
				// Minutes and seconds take the sign of the degrees, so "-12.3000" gives -12 - 0.5
				// = -12.5 before normalizing. When the degrees are zero, as in "-0.3000", the '-'
				// seen in the loop supplies the sign, giving -0.5.
				int sign = System.Math.Sign(degrees);
				if (sign == 0) {sign = multiplier;}
				degrees = AngleFormatter.NormalizeDegrees(degrees + minutes/60.0 * sign + seconds/3600.0 * sign);
			}
			return degrees;
		}
		
		/// <summary>
		/// The key carries only the id, in Count, the one field PointIdComparer compares. The list
		/// must already be sorted with that comparer. BinarySearch returns the index of a match,
		/// which with duplicate ids can be any of them, or a negative number when the id is absent.
		/// Callers treat any negative result as not found.
		/// </summary>
		private int FindSample(int a,List<SampleRange> b,IComparer<SampleRange> c) {
			int index = -1;
			SampleRange key = new SampleRange();
			key.Count = a;
			index = b.BinarySearch(key, c);
			return index;
		}
		
		private bool ParseCoordinates(string a, out double b,out double c,out double d){
			// Outputs start at 0, so any missing or empty token leaves its output at 0.
			a=a.Trim();
			b = 0;
			c = 0;
			d = 0;
			// Splits on single spaces only. Tabs or line breaks inside the text do not separate
			// tokens, and repeated spaces yield empty tokens that keep their output at 0. "1  2"
			// splits into "1", "" and "2", giving c 1, b 0 and d 2.
			string[] array = a.Trim().Split(' ');
			if (array.Length >= 2) {
				if (array[0] != "") {
					// The first token goes to c and the second to b. A caller passing (out y, out
					// x) therefore receives x from the first token.
					c = ParseValue(array[0]);
				}
				if (array[1] != "") {
					b = ParseValue(array[1]);
				}
				// A third token, when present, goes to d, and later tokens are ignored. True means
				// at least two tokens were found, not that they parsed.
				if (array.Length >= 3) {
					if (array[2] != "") {
						d = ParseValue(array[2]);
					}
				}
				return true;
			}
			else{
				return false;
			}
		}
		
		/// <summary>
		/// Tokens are taken in pairs, the first of each pair as X and the second as Y. This is
		/// the same order ParseCoordinates and ReadVertex give the first two tokens. Example: "1 2
		/// 3 4" gives (X 1, Y 2) and (X 3, Y 4).
		/// </summary>
		private List<PointXY> ParseCoordinateList(string a){
			a=a.Trim();
			List<PointXY> upL=new List<PointXY>();
			// Uses the same single-space split as ParseCoordinates. The loop needs two tokens per
			// point, so an odd trailing token is dropped: "1 2 3" yields one point.
			string[] array=a.Trim().Split(' ');
			PointXY pt;
			for (int i = 0; i + 1 < array.Length; ) {
				pt=new PointXY();
				pt.X=ParseValue(array[i++]);
				pt.Y=ParseValue(array[i++]);
				upL.Add(pt);
			}
			return upL;
		}
						
		public bool SaveFile(string penColor,string backColor,string hatchColor,PointCountGetter pointCount,DatumCountGetter datumCount,PointDetailedCallback pointDetails,PointRecordCallback pointRecord,MeasurementCountGetter measurementCount,MeasurementStateGetter measurementState,GnssMeasurementCallback gnssMeasurement,MeasurementDetailsGetter measurementDetails,GeoidModeGetter geoidMode,ProjectionDefinitionReader projectionDefinition,ItemCounter itemCount,VertexGroupCallback vertexGroup){
			// True only when the document was saved without an exception.
			bool ExpSuccess = false;
			pointCountGetter = pointCount;
			datumCountGetter = datumCount;
			pointDetailedCallback = pointDetails;
			pointRecordCallback = pointRecord;
			measurementCountGetter = measurementCount;
			measurementStateGetter = measurementState;
			gnssMeasurementCallback = gnssMeasurement;
			measurementDetailsGetter = measurementDetails;
			geoidModeGetter = geoidMode;
			projectionDefinitionReader = projectionDefinition;
			itemCounter = itemCount;
			vertexGroupCallback = vertexGroup;
			// Nothing is written unless the point count, datum count, detailed point, point
			// record, item counter and vertex group delegates are all set. The other delegates are
			// optional.
			if (pointCountGetter!=null) {
				if (datumCountGetter!=null && pointDetailedCallback!=null && pointRecordCallback!=null && itemCounter!=null && vertexGroupCallback!=null) {
					XmlAttribute xmlAttrib;
					Cursor currentCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					// A new document is built from the delegates. The existing file at filePath is
					// not read; Save replaces it.
					XmlDocument xmlDoc = new XmlDocument();
					try{
						XmlDeclaration xmldecl;
						// An XML declaration with the version string, UTF-8 as the encoding name
						// and no standalone attribute.
						xmldecl = xmlDoc.CreateXmlDeclaration(EmbeddedStrings.GetString(23), System.Text.Encoding.UTF8.WebName, null);
						xmlDoc.AppendChild(xmldecl);
						XmlElement xmlElement1;
						xmlElement1 = xmlDoc.CreateElement(RootElement);
						xmlDoc.AppendChild(xmlElement1);
						xmlAttrib = xmlDoc.CreateAttribute(CreatorAttribute);
						// The creator attribute formats today's date and the time attribute the
						// current time, each through a format string from EmbeddedStrings.
						xmlAttrib.Value = String.Format(EmbeddedStrings.GetString(8655), DateTime.Today.Date);
						xmlElement1.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(TimeAttribute);
						xmlAttrib.Value = String.Format(EmbeddedStrings.GetString(8684), DateTime.Now);
						xmlElement1.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(VersionAttribute);
						xmlAttrib.Value = GeneratorVersion;
						xmlElement1.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(NamespaceAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8709);
						xmlElement1.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(SchemaLocationAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8720);
						xmlElement1.Attributes.Append(xmlAttrib);
						
						XmlElement xmlElement2;
						// Metadata holds a bounds element with fixed values. Because it is
						// metadata's first child, ReadFormatSettings reads the format and angle
						// unit from this element.
						xmlElement2 = xmlDoc.CreateElement(MetadataElement);
						xmlElement1.AppendChild(xmlElement2);
						XmlElement xmlElement3;
						xmlElement3 = xmlDoc.CreateElement(BoundsElement);
						xmlElement2.AppendChild(xmlElement3);
						xmlAttrib = xmlDoc.CreateAttribute(MinLatAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8735);
						xmlElement3.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(MinLonAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8758);
						xmlElement3.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(MaxLatAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8769);
						xmlElement3.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(MaxLonAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8790);
						xmlElement3.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ExtensionNamespaceAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8805);
						xmlElement3.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(SchemaInstanceAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8609);
						xmlElement3.Attributes.Append(xmlAttrib);

						// The layer is written only when both the geoid mode and the projection
						// delegates are set. It goes under the root, between metadata and
						// extensions.
						if (geoidModeGetter!=null && projectionDefinitionReader!=null) {
							WriteLayer(ref xmlElement1, ref xmlDoc);
						}
						XmlElement xmlElement4;
						xmlElement4 = xmlDoc.CreateElement(ExtensionsElement);
						xmlElement1.AppendChild(xmlElement4);
						xmlAttrib = xmlDoc.CreateAttribute(ApplicationAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8812);
						xmlElement4.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(CrsAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(8837);
						xmlElement4.Attributes.Append(xmlAttrib);
						XmlElement xmlElement5;
						// One track holds every point: plain points first, then datum points, each
						// kind in reverse index order. ReadPoints reads all named children of
						// track elements, so both kinds come back through it.
						xmlElement5 = xmlDoc.CreateElement(TrackElement);
						xmlElement1.AppendChild(xmlElement5);
						WritePoints(false, ref xmlElement5, ref xmlDoc);
						WritePoints(true, ref xmlElement5, ref xmlDoc);
						// The survey section needs the count and state delegates plus at least one
						// of the GNSS and details delegates. Header and style are written whenever
						// the section is. Profiles need the details delegate and observations need
						// the GNSS delegate.
						if (measurementCountGetter!=null && measurementStateGetter!=null) {
							if (gnssMeasurementCallback!=null || measurementDetailsGetter!=null) {
								XmlElement surveyElement;
								surveyElement = xmlDoc.CreateElement(SurveyElement);
								xmlElement1.AppendChild(surveyElement);
								WriteSurveyHeader(1,ref surveyElement,ref xmlDoc);
								if (measurementDetailsGetter!=null) {
									WriteProfiles(ref surveyElement, ref xmlDoc);
								}
								// The style id returned here is written on every observation.
								string styleId = WriteStyle(1,penColor,backColor,hatchColor,ref surveyElement,ref xmlDoc);
								if (gnssMeasurementCallback!=null) {
									WriteObservations(styleId, ref surveyElement, ref xmlDoc);
								}
							}
						}
						// Created up front but appended only if WriteRoutes wrote at least one
						// route, so a file with no routes has no empty routes element.
						XmlElement xmlElement6;
						xmlElement6 = xmlDoc.CreateElement(RoutesElement);
						bool hasRoutes;
						WriteRoutes(ref xmlElement6,ref xmlDoc,out hasRoutes);
						if (hasRoutes) {
							xmlElement1.AppendChild(xmlElement6);
						}
						// Overwrites filePath. If Load redirected filePath to a rewritten copy,
						// the save targets that copy.
						xmlDoc.Save(filePath);
						ExpSuccess=true;
					}catch (Exception e){
						// Any exception is shown to the user, and the method returns false.
						DialogResult result = MessageBox.Show(e.Message);
					}finally {
						Cursor.Current = currentCursor;
					}
				}
			}
			return ExpSuccess;
		}
		
		private void WriteRoutes(ref XmlElement xmlElement,ref XmlDocument xmlDoc,out bool hasRoutes){
			int routeCount=0;
			string description;
			Point3D[] xy;
			Point3D previous = default(Point3D);
			Color color;
			int routeNumber = 1;
			XmlElement xmlElement2, xmlElement3;
			XmlElement segment = null;
			
			hasRoutes = false;
			// itemCounter gives the number of candidate routes. vertexGroupCallback is asked about
			// each index and may decline it.
			routeCount=itemCounter();
			if (routeCount > 0){
				XmlElement start, end, group, property;
				XmlAttribute nameAttrib, descriptionAttrib, propertyName, propertyValue;
				for (int index = 0; index < routeCount; index++) {
					// Created before the delegate is asked. When the delegate declines, this
					// element is dropped and never appended.
					xmlElement2 = xmlDoc.CreateElement(RouteElement);
					nameAttrib = xmlDoc.CreateAttribute(RouteNameAttribute);
					// The route number advances only for accepted routes, so the names stay
					// consecutive. With three candidates where index 1 is declined, the routes are
					// numbered 1 and 2.
					nameAttrib.Value = EmbeddedStrings.GetString(8852) + Convert.ToString(routeNumber);
					xmlElement2.Attributes.Append(nameAttrib);
					xmlElement3 = xmlDoc.CreateElement(RoutePointsElement);
					xy=null;
					if (vertexGroupCallback(index, out xy, out color, out description)) {
						hasRoutes=true;
						// Each pair of neighbouring points becomes one segment from the earlier
						// point to the later one. n points give n - 1 segments, and a one-point
						// route has no segments but still gets its property group.
						for (int j = 0; j < xy.Length; j++) {
							if (j == 0) {
								previous = xy[j];
							}else {
								segment = xmlDoc.CreateElement(RouteSegmentElement);
								start = xmlDoc.CreateElement(SegmentStartElement);
								// Segment ends use Y, X, Z, the same order as Top, Left, Right of track
								// points.
								start.InnerText = Convert.ToString(previous.Y) + EmbeddedStrings.GetString(15) + Convert.ToString(previous.X) + EmbeddedStrings.GetString(15) + Convert.ToString(previous.Z.Value);
								segment.AppendChild(start);
								end = xmlDoc.CreateElement(SegmentEndElement);
								end.InnerText = Convert.ToString(xy[j].Y) + EmbeddedStrings.GetString(15) + Convert.ToString(xy[j].X) + EmbeddedStrings.GetString(15) + Convert.ToString(xy[j].Z.Value);
								segment.AppendChild(end);
								previous = xy[j];
								xmlElement3.AppendChild(segment);
							}
						}
						// Every accepted route gets a property group holding the delegate's
						// description and three properties with empty values.
						group = xmlDoc.CreateElement(PropertyGroupElement);
						descriptionAttrib = xmlDoc.CreateAttribute(PropertyDescriptionAttribute); 
						descriptionAttrib.Value = description;
						group.Attributes.Append(descriptionAttrib);
							
						property = xmlDoc.CreateElement(PropertyElement);
						propertyName = xmlDoc.CreateAttribute(PropertyNameAttribute);
						propertyName.Value = EmbeddedStrings.GetString(8855);
						propertyValue = xmlDoc.CreateAttribute(PropertyValueAttribute);
						propertyValue.Value = "";
						property.Attributes.Append(propertyName);
						property.Attributes.Append(propertyValue);
						group.AppendChild(property);
						
						property = xmlDoc.CreateElement(PropertyElement);
						propertyName = xmlDoc.CreateAttribute(PropertyNameAttribute);
						propertyName.Value = EmbeddedStrings.GetString(8866);
						propertyValue = xmlDoc.CreateAttribute(PropertyValueAttribute);
						propertyValue.Value = "";
						property.Attributes.Append(propertyName);
						property.Attributes.Append(propertyValue);
						group.AppendChild(property);
						
						property = xmlDoc.CreateElement(PropertyElement);
						propertyName = xmlDoc.CreateAttribute(PropertyNameAttribute);
						propertyName.Value = EmbeddedStrings.GetString(8877);
						propertyValue = xmlDoc.CreateAttribute(PropertyValueAttribute);
						propertyValue.Value = "";
						property.Attributes.Append(propertyName);
						property.Attributes.Append(propertyValue);
						group.AppendChild(property);
						
						xmlElement3.AppendChild(group);
						xmlElement2.AppendChild(xmlElement3);
						// Appended only after its points and properties are complete.
						xmlElement.AppendChild(xmlElement2); 
						routeNumber++;
					}
				}
			}							
		}
		/// <summary>
		/// Adds one child element carrying a name attribute and a value attribute to the given
		/// element. The two attribute indices are the ones PropertyNameAttribute and
		/// PropertyValueAttribute use.
		/// </summary>
		private void AppendProperty(ref XmlElement xmlElement,ref XmlDocument xmlDoc,string xmlAttribName, string xmlAttribValue){
			XmlElement xmlElement3;
			XmlAttribute xmlAttrib;
			
			xmlElement3 = xmlDoc.CreateElement(EmbeddedStrings.GetString(8894));
			xmlAttrib = xmlDoc.CreateAttribute(EmbeddedStrings.GetString(1626));
			xmlAttrib.Value = xmlAttribName;
			xmlElement3.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(EmbeddedStrings.GetString(6207));
			xmlAttrib.Value = xmlAttribValue;
			xmlElement3.Attributes.Append(xmlAttrib);
			xmlElement.AppendChild(xmlElement3); 
		}

		private void WriteLayer(ref XmlElement xmlElement,ref XmlDocument xmlDoc){
			XmlElement xmlElement4,xmlElement5;
			XmlAttribute xmlAttrib;
			int modeA, modeB, extraInt;
			string units, geoidName, layerKind, geoidModel, palettePath;
			// The geoid mode delegate supplies the units, layer kind and palette path. The
			// projection delegate supplies the names, origin, filter, range, depth and palette
			// values written below.
			geoidModeGetter(out modeA, out modeB, out units, out geoidName, out layerKind, out geoidModel, out palettePath);
			string layerName, title, source, depthName, depthUnits, extraText;
			double XmlDepth_FilterMin, XmlDepth_FilterMax, XmlDepth_RotationAngle, XmlDepth_OriginX, XmlDepth_OriginY, XmlDepth_OriginZ, XmlDepth_RangeMax, paletteMin, paletteMax,
			       depthOrigin, XmlDepth_DepthOffset, XmlDepth_DepthMax, XmlDepth_DepthMin, display, extra1, extra2, extra3, extra4, extra5;
			projectionDefinitionReader(out layerName, out title, out XmlDepth_FilterMin, out XmlDepth_FilterMax, out XmlDepth_RotationAngle, out XmlDepth_OriginX, out XmlDepth_OriginY, out XmlDepth_OriginZ,
			              out XmlDepth_RangeMax, out source, out paletteMin, out paletteMax, out depthName, out depthUnits, out extraText,
			              out depthOrigin, out XmlDepth_DepthOffset, out XmlDepth_DepthMax, out XmlDepth_DepthMin, out display, out extra1, out extra2,
			              out extraInt, out extra3, out extra4, out extra5);	
			xmlElement4 = xmlDoc.CreateElement(LayerElement);
			xmlAttrib = xmlDoc.CreateAttribute(LayerNameAttribute);
			xmlAttrib.Value= layerName;
			xmlElement4.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(LayerUnitsAttribute);
			// Two unit strings map to one value; anything else, including null, maps to the other.
			if (units==EmbeddedStrings.GetString(3958) || units==EmbeddedStrings.GetString(1537)){
				xmlAttrib.Value = EmbeddedStrings.GetString(8911);
			}else{
				xmlAttrib.Value = EmbeddedStrings.GetString(8922);
			}
			xmlElement4.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(LayerTypeAttribute);
			// Four layer kinds map to fixed type values. For any other kind the attribute is still
			// written, with an empty value.
			if (layerKind==EmbeddedStrings.GetString(3012)){
				xmlAttrib.Value = EmbeddedStrings.GetString(8955);
			}else if (layerKind==EmbeddedStrings.GetString(3958)){
				xmlAttrib.Value = EmbeddedStrings.GetString(8966);
			}else if (layerKind==EmbeddedStrings.GetString(1537)){
				xmlAttrib.Value = EmbeddedStrings.GetString(8911);
			}else if (layerKind==EmbeddedStrings.GetString(8989)){
				xmlAttrib.Value = EmbeddedStrings.GetString(8992);
			}
			xmlElement4.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(LayerSourceAttribute);
			xmlAttrib.Value = source;
			xmlElement4.Attributes.Append(xmlAttrib);
			// The title attribute receives layerName. The title from the projection delegate goes
			// into the first property group instead.
			xmlAttrib = xmlDoc.CreateAttribute(LayerTitleAttribute);
			xmlAttrib.Value = layerName;
			xmlElement4.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(LayerModeAttribute);
			xmlAttrib.Value = "";
			xmlElement4.Attributes.Append(xmlAttrib);
			
			// First property group: the title, the origin, three fixed properties, the filter
			// limits, the rotation, the range and the layer kind again.
			xmlElement5 = xmlDoc.CreateElement(EmbeddedStrings.GetString(7999));
			xmlAttrib = xmlDoc.CreateAttribute(EmbeddedStrings.GetString(8014));
			xmlAttrib.Value = EmbeddedStrings.GetString(9003);
			xmlElement5.Attributes.Append(xmlAttrib);
			
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(7921),title);
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9042),"");
			// Numbers here are formatted with one format string from EmbeddedStrings, the same one
			// used for every numeric property of the layer.
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9051),XmlDepth_OriginX.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9077),XmlDepth_OriginY.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9096),XmlDepth_OriginZ.ToString(EmbeddedStrings.GetString(9070)));
			
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9115),EmbeddedStrings.GetString(9150));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9185),EmbeddedStrings.GetString(9150));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9220),EmbeddedStrings.GetString(9150));
			
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9255),XmlDepth_FilterMin.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9270),XmlDepth_FilterMax.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9285),XmlDepth_RotationAngle.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9300),XmlDepth_RangeMax.ToString(EmbeddedStrings.GetString(9070)));
			
			// The same four-way kind mapping as the type attribute. An unmatched kind adds no
			// property here.
			if (layerKind==EmbeddedStrings.GetString(3012)){
				AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9311),EmbeddedStrings.GetString(8955));
			}else if (layerKind==EmbeddedStrings.GetString(3958)){
				AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9311),EmbeddedStrings.GetString(8966));
			}else if (layerKind==EmbeddedStrings.GetString(1537)){
				AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9311),EmbeddedStrings.GetString(8911));
			}else if (layerKind==EmbeddedStrings.GetString(8989)){
				AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9311),EmbeddedStrings.GetString(8992));
			}
			
			// The last property depends on whether all three origin values are exactly zero.
			if (XmlDepth_OriginX == 0 && XmlDepth_OriginY == 0 && XmlDepth_OriginZ == 0){
				AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9332),EmbeddedStrings.GetString(9371));
			}else{
				AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9332),EmbeddedStrings.GetString(9392));
			}
			xmlElement4.AppendChild(xmlElement5);
			// Second group: depth name, units, limits, offset, origin and display value.
			xmlElement5 = xmlDoc.CreateElement(EmbeddedStrings.GetString(7999));
			xmlAttrib = xmlDoc.CreateAttribute(EmbeddedStrings.GetString(8014));
			xmlAttrib.Value = EmbeddedStrings.GetString(9411);
			xmlElement5.Attributes.Append(xmlAttrib);
			
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(7921),depthName);
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9042),depthUnits);
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9432),XmlDepth_DepthMax.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9445),XmlDepth_DepthMin.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9458),XmlDepth_DepthOffset.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9473),depthOrigin.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9482),EmbeddedStrings.GetString(9501));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9536),display.ToString(EmbeddedStrings.GetString(9070)));
			
			xmlElement4.AppendChild(xmlElement5);
			// Third group: the source and the palette limits.
			xmlElement5 = xmlDoc.CreateElement(EmbeddedStrings.GetString(7999));
			xmlAttrib = xmlDoc.CreateAttribute(EmbeddedStrings.GetString(8014));
			xmlAttrib.Value = EmbeddedStrings.GetString(9549);
			xmlElement5.Attributes.Append(xmlAttrib);
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(7921),source);
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9568),paletteMin.ToString(EmbeddedStrings.GetString(9070)));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9595),paletteMax.ToString(EmbeddedStrings.GetString(9070)));
			xmlElement4.AppendChild(xmlElement5);
			
			// Fourth group: the palette file name, first without and then with its extension,
			// taken from the last part of the path.
			xmlElement5 = xmlDoc.CreateElement(EmbeddedStrings.GetString(7999));
			xmlAttrib = xmlDoc.CreateAttribute(EmbeddedStrings.GetString(8014));
			xmlAttrib.Value = EmbeddedStrings.GetString(9620);
			xmlElement5.Attributes.Append(xmlAttrib);
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(7921),Path.GetFileNameWithoutExtension(palettePath));
			AppendProperty(ref xmlElement5,ref xmlDoc,EmbeddedStrings.GetString(9641),Path.GetFileName(palettePath));
			
			xmlElement4.AppendChild(xmlElement5);
			// The layer is appended to the element passed in, which SaveFile supplies as the root.
			xmlElement.AppendChild(xmlElement4); 
		}
		
		private void WritePoints(bool isPt,ref XmlElement xmlElement,ref XmlDocument xmlDoc){
			XmlElement xmlElement3;
			XmlAttribute xmlAttrib;
			double xmlPoint_X,xmlPoint_Y,xmlPoint_Z;
			short xmlPoint_Symbol;
			DateTime xmlPoint_Time;
			uint xmlPoint_GroupId;
			int xmlNodesCount;
			// isPt picks the source. Datum points come from datumCountGetter and
			// pointRecordCallback, plain points from pointCountGetter and pointDetailedCallback.
			if (isPt){
				datumCountGetter(out xmlNodesCount);
			}else{
				pointCountGetter(out xmlNodesCount);
			}
			// Indices run from the last one down to 0, so elements appear in reverse index order.
			// A count of 0 writes nothing.
			for (int i = xmlNodesCount-1; i >= 0; --i) {
				xmlElement3 = xmlDoc.CreateElement(TrackPointElement);	
				LabelStyle tDisplayParams;
				tDisplayParams = new LabelStyle();
				tDisplayParams.Reset();
				// Both delegates fill the same outputs; hidden and isTrigger decide whether the
				// point is written at all.
				bool hidden=false, isTrigger=false;
				if (isPt){
					pointRecordCallback(i,
					out xmlPoint_GroupId,
					out xmlPoint_Symbol,
					out tDisplayParams.Label,
					out tDisplayParams.Caption,
					out tDisplayParams.Tooltip,
					out tDisplayParams.Left,
					out tDisplayParams.Top,
					out tDisplayParams.Right,
					out tDisplayParams.Bottom,
					out tDisplayParams.Scale,
					out tDisplayParams.Opacity,
					out xmlPoint_X,out xmlPoint_Y,out xmlPoint_Z,out xmlPoint_Time,
					out isTrigger,out hidden);
				}else{
					pointDetailedCallback(i,
					out xmlPoint_GroupId,
					out xmlPoint_Symbol,
					out tDisplayParams.Label,
					out tDisplayParams.Caption,
					out tDisplayParams.Tooltip,
					out tDisplayParams.Left,
					out tDisplayParams.Top,
					out tDisplayParams.Right,
					out tDisplayParams.Bottom,
					out tDisplayParams.Scale,
					out tDisplayParams.Opacity,
					out xmlPoint_X,out xmlPoint_Y,out xmlPoint_Z,out xmlPoint_Time,
					out isTrigger,out hidden);
				}
				// Hidden and trigger points are skipped. Their element is created but never
				// appended.
				if (!hidden && !isTrigger){
					// Text attributes are written only when not empty, and latitude, longitude and
					// elevation only when non-zero. A value of exactly 0 is left out, and
					// ReadPoints then leaves that field as Reset set it.
					if (tDisplayParams.Label != "") {
						xmlAttrib = xmlDoc.CreateAttribute(NameAttribute);
						xmlAttrib.Value = tDisplayParams.Label;
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					if (tDisplayParams.Caption != "") {
						xmlAttrib = xmlDoc.CreateAttribute(DescriptionAttribute);
						xmlAttrib.Value = tDisplayParams.Caption;
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					if (tDisplayParams.Tooltip != "") {
						xmlAttrib = xmlDoc.CreateAttribute(CommentAttribute);
						xmlAttrib.Value = tDisplayParams.Tooltip;
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					if (tDisplayParams.Bottom != 0) {
						xmlAttrib = xmlDoc.CreateAttribute(LatAttribute);
						// Convert.ToString uses the current culture. ReadPoints reads latitude and
						// longitude back through ParseDegreesMinutes and elevation through
						// ParseValue.
						xmlAttrib.Value = Convert.ToString(tDisplayParams.Bottom);
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					if (tDisplayParams.Scale != 0) {
						xmlAttrib = xmlDoc.CreateAttribute(LonAttribute);
						xmlAttrib.Value = Convert.ToString(tDisplayParams.Scale);
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					if (tDisplayParams.Opacity != 0) {
						xmlAttrib = xmlDoc.CreateAttribute(ElevationAttribute);
						xmlAttrib.Value = Convert.ToString(tDisplayParams.Opacity);
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					// Symbol codes 512 and 1024 each have their own value, 128 and 256 share one,
					// and every other code gets a default. Every written point therefore has a
					// symbol attribute.
					if (xmlPoint_Symbol==512) {
						xmlAttrib = xmlDoc.CreateAttribute(SymbolAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(9658);
						xmlElement3.Attributes.Append(xmlAttrib);
					}else if (xmlPoint_Symbol==1024) {
						xmlAttrib = xmlDoc.CreateAttribute(SymbolAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(9685);
						xmlElement3.Attributes.Append(xmlAttrib);
					}else if (xmlPoint_Symbol==128 || xmlPoint_Symbol==256) {
						xmlAttrib = xmlDoc.CreateAttribute(SymbolAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(9722);
						xmlElement3.Attributes.Append(xmlAttrib);
					}else {
						xmlAttrib = xmlDoc.CreateAttribute(SymbolAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(9743);
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					// Only datum points get the type attribute.
					if (isPt){
						xmlAttrib = xmlDoc.CreateAttribute(TypeAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(9760);
						xmlElement3.Attributes.Append(xmlAttrib);
					}
					xmlAttrib = xmlDoc.CreateAttribute(PointTimeAttribute);
					// The time is formatted through a format string from EmbeddedStrings.
					xmlAttrib.Value = String.Format(EmbeddedStrings.GetString(9775), xmlPoint_Time);
					xmlElement3.Attributes.Append(xmlAttrib);
					
					// The coordinate text is Top, Left and Right joined by the same separator
					// string that route segments and observation positions use.
					xmlElement3.InnerText = Convert.ToString(tDisplayParams.Top) + EmbeddedStrings.GetString(15) + Convert.ToString(tDisplayParams.Left) + EmbeddedStrings.GetString(15) + Convert.ToString(tDisplayParams.Right);
					xmlElement.AppendChild(xmlElement3);
				}				
			}			
		}
		
		/// <summary>
		/// Names the survey after the file name without extension, a separator and the number
		/// passed in; SaveFile passes 1.
		/// </summary>
		private void WriteSurveyHeader(int a,ref XmlElement xmlElement,ref XmlDocument xmlDoc){
			XmlElement header = xmlDoc.CreateElement(SurveyHeaderElement);
			XmlAttribute xmlAttrib = xmlDoc.CreateAttribute(SurveyNameAttribute);
			xmlAttrib.Value = Path.GetFileNameWithoutExtension(filePath) + EmbeddedStrings.GetString(7846) + a.ToString();
			header.Attributes.Append(xmlAttrib);
			xmlElement.AppendChild(header);
		}
		
		/// <summary>
		/// Writes one style group with a single style, whose id is a fixed prefix plus the number.
		/// The three color strings are written as given, and the id is returned for the
		/// observations.
		/// </summary>
		private string WriteStyle(int a,string penColor,string backColor,string hatchColor,ref XmlElement xmlElement,ref XmlDocument xmlDoc){
			XmlElement group = xmlDoc.CreateElement(StyleGroupElement);
			XmlElement style = xmlDoc.CreateElement(StyleElement);
			XmlAttribute xmlAttrib;
			string styleId = "";
			xmlAttrib = xmlDoc.CreateAttribute(StyleIdAttribute);
			styleId = EmbeddedStrings.GetString(9830) + a.ToString();
			xmlAttrib.Value = styleId;
			style.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(PenColorAttribute);
			xmlAttrib.Value = penColor;
			style.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(BackColorAttribute);
			xmlAttrib.Value = backColor;
			style.Attributes.Append(xmlAttrib);
			xmlAttrib = xmlDoc.CreateAttribute(HatchColorAttribute);
			xmlAttrib.Value = hatchColor;
			style.Attributes.Append(xmlAttrib);
			group.AppendChild(style);
			xmlElement.AppendChild(group);
			return styleId;
		}
		
		private void WriteProfiles(ref XmlElement xmlElement,ref XmlDocument xmlDoc){
			bool flag, excluded;
			double angle, slope, height, distance, fraction, extra1, extra2, extra3, extra4, extra5;
			int count, kind, flags, extraInt;
			uint itemId, scanNumber;
			string reference, extraText1, scanName, extraText2, extraText3;
			Point3D firstPoint, secondPoint;
			DateTime time;
			XmlElement profile, entry, referenceElement, scan, extremum, extremumReference;
			XmlAttribute xmlAttrib;
			// lastScan holds the scan name of the previous included measurement. A change starts a
			// new scan element and a new profile.
			string lastScan = "";
			profile = null;
			measurementCountGetter(out count);
			// Measurements are walked from the last index down. Only kind 306 is written, and
			// excluded ones are skipped without changing lastScan.
			for (int index = count - 1; index >= 0; index--) {
				measurementStateGetter(index, out kind, out flags);
				if (kind == 306) {
					measurementDetailsGetter(index, true, out itemId, out scanNumber, out reference, out extraText1, out scanName, out extraText2, out angle, out slope, out height, out distance, out fraction, out extra1, out flag, out excluded, out time, out firstPoint, out secondPoint, out extraText3, out extra2, out extra3, out extra4, out extra5, out extraInt);
					if (!excluded) {
						if (lastScan != scanName) {
							lastScan = scanName;
							scan = xmlDoc.CreateElement(ScanElement);
							xmlAttrib = xmlDoc.CreateAttribute(ScanIdAttribute);
							// Scan, profile and extremum ids share one form: scan name, separator,
							// scan number.
							xmlAttrib.Value = scanName + EmbeddedStrings.GetString(7846) + scanNumber.ToString();
							scan.Attributes.Append(xmlAttrib);
							xmlAttrib = xmlDoc.CreateAttribute(ScanNameAttribute);
							xmlAttrib.Value = scanName;
							scan.Attributes.Append(xmlAttrib);
							xmlAttrib = xmlDoc.CreateAttribute(ScanFractionAttribute);
							// Fraction, distance and height use one format string. Angles and
							// slopes are converted to degrees and use another.
							xmlAttrib.Value = fraction.ToString(EmbeddedStrings.GetString(18));
							scan.Attributes.Append(xmlAttrib);
							referenceElement = xmlDoc.CreateElement(ScanReferenceElement);
							xmlAttrib = xmlDoc.CreateAttribute(ReferenceAttribute);
							xmlAttrib.Value = scanName;
							referenceElement.Attributes.Append(xmlAttrib);
							scan.AppendChild(referenceElement);
							// The scan element is appended at once; its profile is appended when
							// its first entry is added.
							xmlElement.AppendChild(scan);
							profile = xmlDoc.CreateElement(ProfileElement);
							xmlAttrib = xmlDoc.CreateAttribute(ProfileIdAttribute);
							xmlAttrib.Value = scanName + EmbeddedStrings.GetString(7846) + scanNumber.ToString();
							profile.Attributes.Append(xmlAttrib);
						}
						// Flag bit 4 adds an extremum to the current profile, ahead of this entry.
						// It holds the angle in degrees and a reference.
						if ((flags & 4) == 4) {
							extremum = xmlDoc.CreateElement(ExtremumElement);
							xmlAttrib = xmlDoc.CreateAttribute(ExtremumDepthAttribute);
							xmlAttrib.Value = AngleFormatter.ToDegrees(angle).ToString(EmbeddedStrings.GetString(9839));
							extremum.Attributes.Append(xmlAttrib);
							xmlAttrib = xmlDoc.CreateAttribute(ExtremumIdAttribute);
							xmlAttrib.Value = scanName + EmbeddedStrings.GetString(7846) + scanNumber.ToString();
							extremum.Attributes.Append(xmlAttrib);
							extremumReference = xmlDoc.CreateElement(ExtremumReferenceElement);
							xmlAttrib = xmlDoc.CreateAttribute(ReferenceAttribute);
							xmlAttrib.Value = reference;
							extremumReference.Attributes.Append(xmlAttrib);
							extremum.AppendChild(extremumReference);
							profile.AppendChild(extremum);
						}
						entry = xmlDoc.CreateElement(ProfileEntryElement);
						referenceElement = xmlDoc.CreateElement(ProfileReferenceElement);
						xmlAttrib = xmlDoc.CreateAttribute(ReferenceAttribute);
						xmlAttrib.Value = reference;
						referenceElement.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ProfileDistanceAttribute);
						xmlAttrib.Value = distance.ToString(EmbeddedStrings.GetString(18));
						entry.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ProfileAngleAttribute);
						xmlAttrib.Value = AngleFormatter.ToDegrees(angle).ToString(EmbeddedStrings.GetString(9839));
						entry.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ProfileHeightAttribute);
						xmlAttrib.Value = height.ToString(EmbeddedStrings.GetString(18));
						entry.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ProfileSlopeAttribute);
						xmlAttrib.Value = AngleFormatter.ToDegrees(slope).ToString(EmbeddedStrings.GetString(9839));
						entry.Attributes.Append(xmlAttrib);
						entry.AppendChild(referenceElement);
						profile.AppendChild(entry);
						// Appending the profile again for each entry is harmless. AppendChild
						// moves a node already in the tree to the end, and the profile stays last
						// until the next scan element is added, so each profile follows its own
						// scan.
						xmlElement.AppendChild(profile);
					}
				}
			}
		}
		
		private void WriteObservations(string styleId,ref XmlElement xmlElement,ref XmlDocument xmlDoc){
			string reference, zone, extraText1, extraText2, timeText;
			double posX, posY, posZ, stationX, stationY, stationZ, offset;
			double minX, maxX, orgX, minY, maxY, orgY, orgZ;
			double extra1, extra2, extra3, extra4, extra5, extra6, extra7, extra8, extra9, extra10, extra11, extra12, extra13, extra14, extra15, extra16;
			DateTime time;
			int extraInt1, extraInt2;
			bool flag, excluded;
			int count;
			int kind, flags;
			int observationNumber = 0;
			uint itemId;
			XmlElement observation, station, position, extent;
			XmlAttribute xmlAttrib;
			measurementCountGetter(out count);
			// Walked from the last index down. Only kind 302 is written, and excluded ones are
			// skipped.
			for (int index = count - 1; index >= 0; index--) {
				measurementStateGetter(index, out kind, out flags);
				if (kind == 302) {
					gnssMeasurementCallback(index, true, out itemId, out reference, out zone, out extraText1, out extraText2, out timeText, out extra1, out extra2, out extra3, out posX, out posY, out posZ, out stationX, out stationY, out stationZ, out extra4, out extra5, out extra6, out extra7, out extra8, out extra9, out extra10, out extra11, out extra12, out extra13, out offset, out orgZ, out extra14, out extra15, out extra16, out minX, out maxX, out orgX, out minY, out maxY, out orgY, out extraInt1, out extraInt2, out flag, out excluded, out time);
					if (!excluded) {
						// Counts only written observations, so the ids run 1, 2, 3 without gaps in
						// the order written.
						observationNumber++;
						observation = xmlDoc.CreateElement(ObservationElement);
						xmlAttrib = xmlDoc.CreateAttribute(ObservationIdAttribute);
						xmlAttrib.Value = EmbeddedStrings.GetString(9846) + observationNumber.ToString();
						observation.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ObservationStyleAttribute);
						xmlAttrib.Value = styleId;
						observation.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ObservationOffsetAttribute);
						// The offset from the delegate is replaced by 0 before formatting, so this
						// attribute always carries the formatted zero.
						offset = 0;
						xmlAttrib.Value = offset.ToString(EmbeddedStrings.GetString(2330));
						observation.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(ObservationTimeAttribute);
						xmlAttrib.Value = timeText;
						observation.Attributes.Append(xmlAttrib);
						station = xmlDoc.CreateElement(StationElement);
						xmlAttrib = xmlDoc.CreateAttribute(ReferenceAttribute);
						xmlAttrib.Value = reference;
						station.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(StationXAttribute);
						// Station coordinates use ToString without a format; the extent values
						// below use a format string from EmbeddedStrings.
						xmlAttrib.Value = stationX.ToString();
						station.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(StationYAttribute);
						xmlAttrib.Value = stationY.ToString();
						station.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(StationZAttribute);
						xmlAttrib.Value = stationZ.ToString();
						station.Attributes.Append(xmlAttrib);
						position = xmlDoc.CreateElement(PositionElement);
						xmlAttrib = xmlDoc.CreateAttribute(PositionNameAttribute);
						xmlAttrib.Value = reference;
						position.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(PositionZoneAttribute);
						xmlAttrib.Value = zone;
						position.Attributes.Append(xmlAttrib);
						// The position text is Y, X, Z, the same order as route segment ends.
						position.InnerText = Convert.ToString(posY) + EmbeddedStrings.GetString(15) + Convert.ToString(posX) + EmbeddedStrings.GetString(15) + Convert.ToString(posZ);
						station.AppendChild(position);
						extent = xmlDoc.CreateElement(ExtentElement);
						xmlAttrib = xmlDoc.CreateAttribute(MinXAttribute);
						xmlAttrib.Value = minX.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(MaxXAttribute);
						xmlAttrib.Value = maxX.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(OrgXAttribute);
						xmlAttrib.Value = orgX.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(MinYAttribute);
						xmlAttrib.Value = minY.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(MaxYAttribute);
						xmlAttrib.Value = maxY.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(OrgYAttribute);
						xmlAttrib.Value = orgY.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						xmlAttrib = xmlDoc.CreateAttribute(OrgZAttribute);
						xmlAttrib.Value = orgZ.ToString(EmbeddedStrings.GetString(6109));
						extent.Attributes.Append(xmlAttrib);
						station.AppendChild(extent);
						observation.AppendChild(station);
						xmlElement.AppendChild(observation);
					}
				}
			}
		}
		
		/// <summary>
		/// Orders SampleRange values by Count alone, ascending, and equal counts compare as equal.
		/// ReadTraverses sorts with it and FindSample searches with it, which keeps the two
		/// consistent.
		/// </summary>
		private sealed class PointIdComparer : IComparer<SampleRange> {
			/// <summary>
			/// An explicit interface implementation, so it is reachable only through
			/// IComparer&lt;SampleRange&gt;.
			/// </summary>
			int IComparer<SampleRange>.Compare(SampleRange a, SampleRange b) {
				if (a.Count < b.Count) {
					return -1;
				}
				if (a.Count > b.Count) {
					return 1;
				}
				return 0;
			}
		}
	}
}
