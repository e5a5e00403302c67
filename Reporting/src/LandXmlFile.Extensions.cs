using System.Xml;

namespace Reporting {
	public sealed partial class LandXmlFile {
		/// <summary>
		/// Hands the two attributes of each extensions element, the ones SaveFile writes there, to
		/// the alignment names callback that Load stores for this reader. An element without both
		/// attributes is skipped.
		/// </summary>
		private void ReadExtensions(XmlDocument a){
			XmlNodeList extensions=a.GetElementsByTagName(ExtensionsElement);
			for (int i = 0; i < extensions.Count; ++i) {
				XmlNode first=extensions[i].Attributes.GetNamedItem(ApplicationAttribute);
				XmlNode second=extensions[i].Attributes.GetNamedItem(CrsAttribute);
				if (first!=null && second!=null) {
					alignmentNamesCallback(first.Value,second.Value);
				}
			}
		}
	}
}
