using System;
using Geometry;

namespace Examples
{
	/// <summary>Geometry: loads the DXF drawing IN, tells what it holds and saves it as OUT.</summary>
	public static class Dxf
	{
		public static int Run(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: Examples.exe dxf IN.dxf OUT.dxf");
				return 2;
			}
			try
			{
				CacheHost drawing = CacheHost.Load(args[0]);
				Console.WriteLine("{0}: {1} objects, {2} layers, {3} blocks", args[0], drawing.Entities.Count, drawing.SettingsTable.Count, drawing.BlockTable.Count);
				drawing.Save(args[1]);
				Console.WriteLine("saved " + args[1]);
				return 0;
			}
			catch (TypeInitializationException e)
			{
				// Record and section names come from TextResources, whose encrypted resource is not shipped.
				Console.Error.WriteLine("stopped: {0} could not be initialised ({1}); nothing was saved", e.TypeName, e.InnerException == null ? "" : e.InnerException.GetType().Name);
				return 1;
			}
		}
	}
}
