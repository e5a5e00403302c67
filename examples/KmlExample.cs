using System;
using System.Xml;
using App.Layout;

namespace Examples
{
	/// <summary>App.Layout: writes a KML folder with the given name and description to standard output.</summary>
	public static class Kml
	{
		public static void Run(string[] args)
		{
			Folder folder = new Folder { Id = "f1", Name = args.Length > 0 ? args[0] : "", Comment = args.Length > 1 ? args[1] : "" };
			XmlTextWriter writer = new XmlTextWriter(Console.Out) { Formatting = Formatting.Indented };
			folder.WriteXml(writer);
			writer.Flush();
			Console.WriteLine();
		}
	}
}
