/*
 * Stores alignment templates as XML files in a folder beside the running assembly and rebuilds
 * AlignmentPlotter objects from them. LoadTemplates lists that folder and passes each file to
 * LoadTemplate. LoadTemplate reads a root element for the title and start offset and one child
 * element per AlignmentElement. SaveTemplate first has DeleteTemplateFile remove any file of the
 * same name, then writes the element and attribute names that LoadTemplate reads, all taken from
 * the same string-table ids, so both sides must change together when a field is added. Every
 * method except LoadTemplate creates the folder if it is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Text;

namespace Import
{
	public sealed class TemplateStore
	{

		public const string TemplateFolder = "Templates\\";
		public const string TemplateExtension = ".TPL";

		public TemplateStore()
		{

		}

		public List<AlignmentPlotter> LoadTemplates()
		{

			List<AlignmentPlotter> Templates = new List<AlignmentPlotter>();

			// CodeBase is a URI-style string, so it is turned into a local path before
			// GetDirectoryName takes the folder of the running assembly from it.
			string ExecutingPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
			// Every method builds the folder path the same way: the assembly's directory followed
			// by one string-table entry.
			string TemplatesPath = ExecutingPath + StringTable.GetString(1191);
			if (!Directory.Exists(TemplatesPath))
			{

				// Creating the folder gives GetFiles something to list, so a first run simply
				// returns an empty list.
				DirectoryInfo Info = Directory.CreateDirectory(TemplatesPath);

			}

			DirectoryInfo Directory_Info = new DirectoryInfo(TemplatesPath);
			FileInfo[] Info_Files = Directory_Info.GetFiles(StringTable.GetString(1214));

			AlignmentPlotter Loaded_Template;

			foreach (FileInfo File in Info_Files)
			{

				// The full path is passed, but LoadTemplate keeps only the base name and looks in
				// the template folder again.
				Loaded_Template = this.LoadTemplate(File.FullName);
				// Files without the root element yield null and are left out, so the list can be
				// shorter than the file count.
				if (Loaded_Template != null)
				{

					Templates.Add(Loaded_Template);

				}
			}

			return Templates;
		}

		public AlignmentPlotter LoadTemplate(string Name)
		{

			AlignmentPlotter Style = null;

			// Directory and extension are dropped, so a path such as some other folder's Road.xyz
			// loads Road with the template extension from the template folder.
			Name = Path.GetFileName(Name);
			Name = Path.GetFileNameWithoutExtension(Name);

			string ExecutingPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
			string TemplatesPath = ExecutingPath + StringTable.GetString(1191);
			string FulPath = TemplatesPath + Name + StringTable.GetString(1225);

			// A missing file returns null.
			if (File.Exists(FulPath))
			{

				XmlDocument Document = new XmlDocument();
				// With no resolver set, references to external resources inside the file are not
				// fetched.
				Document.XmlResolver = null;
				Document.Load(FulPath);

				// GetElementsByTagName searches the whole document; only the first match supplies
				// the title and offset.
				XmlNodeList ParentList = Document.GetElementsByTagName(StringTable.GetString(1234));

				if (ParentList.Count > 0)
				{
					Style = new AlignmentPlotter();

					// This attribute and every one read below must be present. GetNamedItem
					// returns null for a missing attribute, and the exception from reading its
					// Value is not caught here, so it reaches the caller.
					Style.Title = ParentList.Item(0).Attributes.GetNamedItem(StringTable.GetString(1251)).Value;
					Style.StartOffset = (float)Shared.ToDouble(ParentList.Item(0).Attributes.GetNamedItem(StringTable.GetString(1260)).Value);

					ParentList = Document.GetElementsByTagName(StringTable.GetString(1279));
					// Without the container element, the template comes back with its title and
					// offset but no elements.
					if (ParentList.Count > 0)
					{

						AlignmentElement Line_Style;
						bool Is_Entry_Line = true;
						// Entries are matched anywhere in the document rather than only under the
						// container, and are added in document order.
						ParentList = Document.GetElementsByTagName(StringTable.GetString(1296));

						for (int I = 0; I < ParentList.Count; I++)
						{

							Line_Style = new AlignmentElement();

							Line_Style.Text = ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1309)).Value;
							Line_Style.X = (float)Shared.ToDouble(ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1318)).Value);
							Line_Style.Y = (float)Shared.ToDouble(ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1331)).Value);
							Line_Style.Grade = (float)Shared.ToDouble(ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1344)).Value);

							// Kind is stored as its integer value, matching the int cast in
							// SaveTemplate.
							Line_Style.Kind = (ElementKind)Shared.ToInteger(ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1365)).Value);

							Line_Style.LeftOffset = (float)Shared.ToDouble(ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1374)).Value);
							Line_Style.RightOffset = (float)Shared.ToDouble(ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1401)).Value);

							// IsClosed is read only up to and including the first entry whose
							// value equals the table string, compared ordinally and
							// case-sensitively; later entries get no IsClosed value from the file.
							if (Is_Entry_Line)
							{

								Line_Style.IsClosed = (ParentList.Item(I).Attributes.GetNamedItem(StringTable.GetString(1430)).Value == StringTable.GetString(1445));
								if (Line_Style.IsClosed)
								{

									Is_Entry_Line = false;
								}
							}

							Style.Elements.Add(Line_Style);
						}
					}
				}
			}

			return Style;
		}

		public void SaveTemplate(string Name, AlignmentPlotter Style)
		{

			string ExecutingPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
			string TemplatesPath = ExecutingPath + StringTable.GetString(1191);
			if (!Directory.Exists(TemplatesPath))
			{

				DirectoryInfo Info = Directory.CreateDirectory(TemplatesPath);

			}

			//first we check to see if a template exists with the name given and delete it.
			this.DeleteTemplateFile(Name);

			XmlDocument Doc = new XmlDocument();
			// The declaration takes its version and encoding strings from the table and has no
			// standalone value.
			XmlDeclaration xmldecl = Doc.CreateXmlDeclaration(StringTable.GetString(1454), StringTable.GetString(1461), "");
			XmlNode Declaration_Node = Doc.AppendChild(xmldecl);

			XmlNode Parent_Node = Doc.CreateElement(StringTable.GetString(1234));
			Parent_Node = Doc.AppendChild(Parent_Node);

			XmlAttribute Attribute = Doc.CreateAttribute(StringTable.GetString(1251));
			Attribute.Value = Style.Title;
			Attribute = Parent_Node.Attributes.Append(Attribute);

			Attribute = Doc.CreateAttribute(StringTable.GetString(1260));
			Attribute.Value = Style.StartOffset.ToString(StringTable.GetString(1472));
			Attribute = Parent_Node.Attributes.Append(Attribute);

			XmlNode Lines_Node = Doc.CreateElement(StringTable.GetString(1279));
			Lines_Node = Parent_Node.AppendChild(Lines_Node);

			XmlNode Node;
			// Writes one child per element in list order; an empty list saves an empty container,
			// which loads back as a template with no elements.
			for (int I = 0; I < Style.Elements.Count; I++)
			{
				Node = Doc.CreateElement(StringTable.GetString(1296));

				Attribute = Doc.CreateAttribute(StringTable.GetString(1309));
				Attribute.Value = Style.Elements[I].Text;
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1318));
				Attribute.Value = Style.Elements[I].X.ToString(StringTable.GetString(1472));
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1331));
				Attribute.Value = Style.Elements[I].Y.ToString(StringTable.GetString(1472));
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1344));
				Attribute.Value = Style.Elements[I].Grade.ToString(StringTable.GetString(1472));
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1365));
				Attribute.Value = ((int)Style.Elements[I].Kind).ToString();
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1374));
				Attribute.Value = Style.Elements[I].LeftOffset.ToString(StringTable.GetString(1472));
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1401));
				Attribute.Value = Style.Elements[I].RightOffset.ToString(StringTable.GetString(1472));
				Attribute = Node.Attributes.Append(Attribute);

				Attribute = Doc.CreateAttribute(StringTable.GetString(1430));
				// bool.ToString() writes True or False, and on load only a value equal to the
				// table string in LoadTemplate counts as closed.
				Attribute.Value = Style.Elements[I].IsClosed.ToString();
				Attribute = Node.Attributes.Append(Attribute);

				Node = Lines_Node.AppendChild(Node);
			}

			// Name is used exactly as given, unlike LoadTemplate, which strips directory and
			// extension, so a bare name is needed for the file to be found again.
			Doc.Save(TemplatesPath + Name + StringTable.GetString(1225));
		}

		public void DeleteTemplateFile(string Name)
		{

			string ExecutingPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
			string TemplatesPath = ExecutingPath + StringTable.GetString(1191);
			if (!Directory.Exists(TemplatesPath))
			{

				DirectoryInfo Info = Directory.CreateDirectory(TemplatesPath);

			}

			// A missing file is not an error, which lets SaveTemplate call this for a name that
			// has never been saved.
			if (File.Exists(TemplatesPath + Name + StringTable.GetString(1225)))
			{

				File.Delete(TemplatesPath + Name + StringTable.GetString(1225));
			}
		}
	}
}
