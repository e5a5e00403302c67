/*
 * Builds a cadastral-parcel XML document and saves it to the path given to the constructor.
 * TryExport stores two caller-supplied delegates, shows a wait cursor and calls
 * writeCadastralParcelsXml. That method asks the first delegate for a parcel count, then asks the
 * second delegate for each parcel's points, id and area by index. Each parcel becomes one feature
 * under the root collection, with area, geometry and identifier elements. Element names, prefixes
 * and namespace values come from EmbeddedStrings lookups. Any exception reaches TryExport, which
 * shows its message and returns false.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Reporting
{
  public sealed class ParcelGmlExporter
  {
    #region CONSTANTS

    //XML Definitions Constant
    private const string GML_FEATURECOLLECTION = "FeatureCollection";
    private const string GML_FEATUREMEMBER = "featureMember";
    private const string GML_CADASTRALPARCEL = "CadastralParcel";
    private const string GML_AREAVALU = "areaValue";
    private const string GML_ONLIFESPANVERSION = "beginLifespanVersion";
    private const string GML_GEOMETRY = "geometry";
    private const string GML_MULTISURFACE = "MultiSurface";
    private const string GML_SURFACEMEMBER = "surfaceMember";
    private const string GML_SURFACE = "Surface";
    private const string GML_PATCHES = "patches";
    private const string GML_POLYGONPATCH = "PolygonPatch";
    private const string GML_EXTERIOR = "exterior";
    private const string GML_LINEARRING = "LinearRing";
    private const string GML_POSLIST = "posList";
    private const string GML_INSPIREID = "inspireId";
    private const string GML_IDENTIFIER = "Identifier";
    private const string GML_LOCALID = "localId";
    private const string GML_NSPACE = "namespace";
    private const string GML_LABEL = "label";
    private const string GML_NATIONALCADASTRALREFERENCE = "nationalCadastralReference";
    private const string XML_GML = "xmlns:gml";
    private const string XML_GMD = "xmlns:gmd";
    private const string XML_OGC = "xmlns:ogc";
    private const string XML_XLINK = "xmlns:xlink";
    private const string XML_CP = "xmlns:cp";
    private const string XML_BASE = "xmlns:base";
    private const string XML_XSI = "xmlns:xsi";
    private const string XML_SCHEMALOCATION = "schemaLocation";
    private const string XML_ID = "id";
    private const string XML_UOM = "uom";
    private const string XML_NIL = "nil";
    private const string XML_NILREASON = "nilReason";
    private const string XML_SRSNAME = "srsName";
    private const string XML_SRSDIMENSION = "srsDimension";
    private const string GML_NAMESPACE_3_2 = "http://www.opengis.net/gml/3.2";
    private const string NS_NAMESPACE_CADASTRALPARCELSINSPIRE_V30 = "urn:x-inspire:specification:gmlas:CadastralParcels:3.0";
    private const string NS_NAMESPACE_BASETYPESINSPIRE_V32 = "urn:x-inspire:specification:gmlas:BaseTypes:3.2";
    private const string XSI_NAMESPACE = "http://www.w3.org/2001/XMLSchema-instance";
    #endregion

    #region DATA MEMBER
    /// <summary>
    /// Returns the parcel count; it is set anew by each TryExport call and kept afterwards.
    /// </summary>
    private ValueProvider m_ACTIONSetCadastralParcel = null;
    /// <summary>
    /// Fills the points, id, area and flag for one index and returns false when that index should
    /// be skipped.
    /// </summary>
    private ParcelGetter m_FUNCTIONGetCadastralParcel = null;
    /// <summary>
    /// Target file path, read only when the document is saved.
    /// </summary>
    private string m_STRINGSaveXMLPath;
    #endregion

    #region PUBLIC - MEMBER

    /// <summary>
    /// The path is only stored here, so a bad path surfaces as an exception at save time, inside
    /// TryExport.
    /// </summary>
    public ParcelGmlExporter(string a_STRINGSaveXMLPath)
    {
      m_STRINGSaveXMLPath = a_STRINGSaveXMLPath;

    } // Constructor

    /// <summary>
    /// Generate XML
    /// </summary>
    public bool TryExport(
      ValueProvider a_ACTIONSetCadastralParcel,
      ParcelGetter a_FUNCTIONGetCadastralParcel)
    {
      // Stays false unless writeCadastralParcelsXml returns without throwing. That method also
      // returns normally, without saving, when a delegate is null, so true does not prove a file
      // was written.
      bool bl_RETURNIsSuccess = false;

      m_ACTIONSetCadastralParcel = a_ACTIONSetCadastralParcel;
      m_FUNCTIONGetCadastralParcel = a_FUNCTIONGetCadastralParcel;

      // set wait cursor
      Cursor cs_PREVIOUSCursor = Cursor.Current;
      // The previous cursor is captured first so that the finally block can restore it whether the
      // export succeeds or throws.
      Cursor.Current = Cursors.WaitCursor;


      try
      {
        writeCadastralParcelsXml();
        bl_RETURNIsSuccess = true;
      }
      catch (System.Exception ex)
      {
        // Failures are reported only through this message box, and the method then returns false.
        DialogResult dr_DIALOGResult = MessageBox.Show(ex.Message);
      }
      finally
      {
        Cursor.Current = cs_PREVIOUSCursor;
      }

      return bl_RETURNIsSuccess;
    } // TryExport

    #endregion

    #region PRIVATE - MEMBER

    /// <summary>
    /// Build the document for all parcels and save it to the target path
    /// </summary>
    private void writeCadastralParcelsXml()
    {
      // Both delegates are needed: one gives the loop bound, the other the parcel data.
      if (m_ACTIONSetCadastralParcel == null || m_FUNCTIONGetCadastralParcel == null)
        return;

      // Prefixes and namespaces are read once and reused for every element, so each prefix is
      // always paired with the same namespace URI.
      string st_GMLPrefix = EmbeddedStrings.GetString(30);
      string st_GMLNamespace = EmbeddedStrings.GetString(72);
      string st_CPPrefix = EmbeddedStrings.GetString(1038);
      string st_CPNamespace = EmbeddedStrings.GetString(405);
      string st_BASEPrefix = EmbeddedStrings.GetString(1559);
      string st_BASENamespace = EmbeddedStrings.GetString(535);
      string st_XSIPrefix = EmbeddedStrings.GetString(732);
      string st_XSINamespace = EmbeddedStrings.GetString(649);
      string st_IDName = EmbeddedStrings.GetString(1006);

      XmlDocument xd_DOCUMENT = new XmlDocument();
      // The encoding is UTF-8's web name, which matches the encoding XmlDocument.Save writes by
      // default.
      XmlDeclaration xd_DECLARATION = xd_DOCUMENT.CreateXmlDeclaration(EmbeddedStrings.GetString(23), System.Text.Encoding.UTF8.WebName, null);
      xd_DOCUMENT.AppendChild(xd_DECLARATION);

      // Root element with namespace declarations
      XmlElement xe_COLLECTION = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(37), st_GMLNamespace);
      xd_DOCUMENT.AppendChild(xe_COLLECTION);
      // These attributes use the four-argument overload, so each name is passed as a qualified
      // name with no namespace URI.
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(133), st_GMLNamespace);
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(152), EmbeddedStrings.GetString(171));
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(236), EmbeddedStrings.GetString(255));
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(308), EmbeddedStrings.GetString(331));
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(388), st_CPNamespace);
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(514), st_BASENamespace);
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, EmbeddedStrings.GetString(630), st_XSINamespace);
      // The two attributes below use the six-argument overload, binding the prefix to its
      // namespace. The root id gets an empty value.
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, st_XSIPrefix, EmbeddedStrings.GetString(739), st_XSINamespace, EmbeddedStrings.GetString(768));
      appendAttribute(xd_DOCUMENT, xe_COLLECTION, st_GMLPrefix, st_IDName, st_GMLNamespace, "");

      // The first parcel goes into this member element, which is appended even when there are no
      // parcels, so an empty export still produces a collection with one empty member. Each
      // further parcel gets a member element of its own, as a member holds one feature.
      XmlElement xe_MEMBER = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1011), st_GMLNamespace);
      xe_COLLECTION.AppendChild(xe_MEMBER);

      // A count of zero or less skips the loop, and the saved document holds the root and one
      // empty member.
      int in_PARCELCount = m_ACTIONSetCadastralParcel.Invoke();
      if (in_PARCELCount > 0)
      {
        for (int in_INDEX = 0; in_INDEX < in_PARCELCount; in_INDEX++)
        {
          List<Point3D> ls_POINTS;
          string st_PARCELId;
          double db_AREA;
          bool bl_FLAG;

          // A rejected index adds nothing, not even a member element.
          if (!m_FUNCTIONGetCadastralParcel.Invoke(in_INDEX, out ls_POINTS, out st_PARCELId, out db_AREA, out bl_FLAG))
            continue;

          // Parcel
          if (xe_MEMBER.HasChildNodes)
          {
            xe_MEMBER = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1011), st_GMLNamespace);
            xe_COLLECTION.AppendChild(xe_MEMBER);
          }
          XmlElement xe_PARCEL = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1043), st_CPNamespace);
          xe_MEMBER.AppendChild(xe_PARCEL);
          // The parcel id also forms the suffix of the MultiSurface and Surface ids below, so
          // those three ids differ only by their leading strings.
          appendAttribute(xd_DOCUMENT, xe_PARCEL, st_GMLPrefix, st_IDName, st_GMLNamespace, st_PARCELId);

          // Area
          XmlElement xe_AREA = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1074), st_CPNamespace);
          xe_PARCEL.AppendChild(xe_AREA);
          // Math.Round uses round-half-to-even by default: 2.5 becomes 2 and 3.5 becomes 4.
          // Convert.ToString then formats the result with the current culture.
          xe_AREA.InnerText = Convert.ToString(Math.Round(db_AREA));
          appendAttribute(xd_DOCUMENT, xe_AREA, EmbeddedStrings.GetString(1093), EmbeddedStrings.GetString(1100));

          // Lifespan version
          XmlElement xe_LIFESPAN = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1105), st_CPNamespace);
          // The element gets no content and carries only the two attributes below.
          xe_LIFESPAN.InnerText = "";
          xe_PARCEL.AppendChild(xe_LIFESPAN);
          appendAttribute(xd_DOCUMENT, xe_LIFESPAN, st_XSIPrefix, EmbeddedStrings.GetString(1146), st_XSINamespace, EmbeddedStrings.GetString(1153));
          appendAttribute(xd_DOCUMENT, xe_LIFESPAN, EmbeddedStrings.GetString(1162), EmbeddedStrings.GetString(1181));

          // Geometry
          XmlElement xe_GEOMETRY = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1216), st_CPNamespace);
          xe_PARCEL.AppendChild(xe_GEOMETRY);

          // Each parcel gets exactly one surface member, one patch and one exterior ring, and no
          // interior rings are written.
          XmlElement xe_MULTISURFACE = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1233), st_GMLNamespace);
          xe_GEOMETRY.AppendChild(xe_MULTISURFACE);
          appendAttribute(xd_DOCUMENT, xe_MULTISURFACE, st_GMLPrefix, st_IDName, st_GMLNamespace, EmbeddedStrings.GetString(1258) + st_PARCELId);
          // The Surface below gets the same attribute name and value.
          appendAttribute(xd_DOCUMENT, xe_MULTISURFACE, EmbeddedStrings.GetString(1285), EmbeddedStrings.GetString(1300));

          XmlElement xe_SURFACEMEMBER = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1355), st_GMLNamespace);
          xe_MULTISURFACE.AppendChild(xe_SURFACEMEMBER);

          XmlElement xe_SURFACE = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1382), st_GMLNamespace);
          xe_SURFACEMEMBER.AppendChild(xe_SURFACE);
          appendAttribute(xd_DOCUMENT, xe_SURFACE, st_GMLPrefix, st_IDName, st_GMLNamespace, EmbeddedStrings.GetString(1397) + st_PARCELId);
          appendAttribute(xd_DOCUMENT, xe_SURFACE, EmbeddedStrings.GetString(1285), EmbeddedStrings.GetString(1300));

          XmlElement xe_PATCHES = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1414), st_GMLNamespace);
          xe_SURFACE.AppendChild(xe_PATCHES);

          XmlElement xe_POLYGONPATCH = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1429), st_GMLNamespace);
          xe_PATCHES.AppendChild(xe_POLYGONPATCH);

          XmlElement xe_EXTERIOR = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1454), st_GMLNamespace);
          xe_POLYGONPATCH.AppendChild(xe_EXTERIOR);

          XmlElement xe_LINEARRING = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1471), st_GMLNamespace);
          xe_EXTERIOR.AppendChild(xe_LINEARRING);

          // Coordinates
          XmlElement xe_POSLIST = xd_DOCUMENT.CreateElement(st_GMLPrefix, EmbeddedStrings.GetString(1492), st_GMLNamespace);
          string st_SEPARATOR = EmbeddedStrings.GetString(15);
          string st_FORMAT = EmbeddedStrings.GetString(1507);
          string st_POSITIONS = "";
          // Each point adds separator, X, separator and Y, so Z is never written. Example: points
          // (1,2) and (3,4) give sep 1 sep 2 sep 3 sep 4, each number formatted with the looked-up
          // format. A null list throws here and aborts the whole export.
          foreach (Point3D pt_POINT in ls_POINTS)
          {
            // InvariantCulture keeps '.' as the decimal mark whatever the machine locale is.
            st_POSITIONS = st_POSITIONS
              + st_SEPARATOR + pt_POINT.X.ToString(st_FORMAT, CultureInfo.InvariantCulture)
              + st_SEPARATOR + pt_POINT.Y.ToString(st_FORMAT, CultureInfo.InvariantCulture);
          }
          // TrimStart removes only leading white-space, so the leading separator is dropped only
          // when it is white-space.
          xe_POSLIST.InnerText = st_POSITIONS.TrimStart();
          // The dimension attribute is set before the element is attached, and the element goes in
          // as the ring's only child.
          appendAttribute(xd_DOCUMENT, xe_POSLIST, EmbeddedStrings.GetString(1512), EmbeddedStrings.GetString(1537));
          xe_LINEARRING.AppendChild(xe_POSLIST);

          // Identifier
          XmlElement xe_INSPIREID = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1540), st_CPNamespace);
          xe_PARCEL.AppendChild(xe_INSPIREID);

          XmlElement xe_IDENTIFIER = xd_DOCUMENT.CreateElement(st_BASEPrefix, EmbeddedStrings.GetString(1568), st_BASENamespace);
          xe_INSPIREID.AppendChild(xe_IDENTIFIER);

          // The id is split on dots, and a null id throws here. Example: "A.B.C.D" gives four
          // parts.
          List<string> ls_IDPARTS = st_PARCELId.Split(new char[] { '.' }).ToList();

          XmlElement xe_LOCALID = xd_DOCUMENT.CreateElement(st_BASEPrefix, EmbeddedStrings.GetString(1589), st_BASENamespace);
          string st_VALUE = "";
          // localId is filled only for exactly four parts: "A.B.C.D" gives "D", while "A.B.C" or
          // "A.B.C.D.E" give an empty localId.
          if (ls_IDPARTS.Count == 4)
            st_VALUE = ls_IDPARTS[3];
          xe_LOCALID.InnerText = st_VALUE;
          xe_IDENTIFIER.AppendChild(xe_LOCALID);

          XmlElement xe_NAMESPACE = xd_DOCUMENT.CreateElement(st_BASEPrefix, EmbeddedStrings.GetString(1604), st_BASENamespace);
          // With any other part count, the namespace element holds the whole unsplit id.
          st_VALUE = st_PARCELId;
          if (ls_IDPARTS.Count == 4)
          {
            string st_JOIN = EmbeddedStrings.GetString(1623);
            // Example: "A.B.C.D" joins A, B and C with the looked-up joiner, leaving out the
            // fourth part, which went to localId.
            st_VALUE = ls_IDPARTS[0] + st_JOIN + ls_IDPARTS[1] + st_JOIN + ls_IDPARTS[2];
          }
          xe_NAMESPACE.InnerText = st_VALUE;
          xe_IDENTIFIER.AppendChild(xe_NAMESPACE);

          // Label and national reference
          XmlElement xe_LABEL = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1626), st_CPNamespace);
          xe_PARCEL.AppendChild(xe_LABEL);

          XmlElement xe_REFERENCE = xd_DOCUMENT.CreateElement(st_CPPrefix, EmbeddedStrings.GetString(1637), st_CPNamespace);
          xe_PARCEL.AppendChild(xe_REFERENCE);
        }
      }

      // The file is written only after every parcel is processed. XmlDocument.Save replaces any
      // existing file, and I/O errors propagate to TryExport.
      xd_DOCUMENT.Save(m_STRINGSaveXMLPath);
    } // writeCadastralParcelsXml

    /// <summary>
    /// CreateAttribute(name) parses the name as a qualified name, so a prefixed name keeps its
    /// prefix without an explicit namespace argument.
    /// </summary>
    private static void appendAttribute(XmlDocument a_DOCUMENT, XmlElement a_ELEMENT, string a_STRINGName, string a_STRINGValue)
    {
      XmlAttribute xa_ATTRIBUTE = a_DOCUMENT.CreateAttribute(a_STRINGName);
      xa_ATTRIBUTE.Value = a_STRINGValue;
      a_ELEMENT.Attributes.Append(xa_ATTRIBUTE);
    } // appendAttribute

    /// <summary>
    /// Supplies the prefix, local name and namespace URI explicitly, so the attribute is bound to
    /// that namespace when written.
    /// </summary>
    private static void appendAttribute(XmlDocument a_DOCUMENT, XmlElement a_ELEMENT, string a_STRINGPrefix, string a_STRINGLocalName, string a_STRINGNamespace, string a_STRINGValue)
    {
      XmlAttribute xa_ATTRIBUTE = a_DOCUMENT.CreateAttribute(a_STRINGPrefix, a_STRINGLocalName, a_STRINGNamespace);
      xa_ATTRIBUTE.Value = a_STRINGValue;
      a_ELEMENT.Attributes.Append(xa_ATTRIBUTE);
    } // appendAttribute

    #endregion
  }  
}
