using System;
using System.Reflection;

namespace Examples
{
	/// <summary>
	/// Runs one library part's example: <c>mono examples/bin/Debug/net48/Examples.exe NAME ARGS...</c> calls the
	/// static <c>Run(string[])</c> of the class <c>Examples.NAME</c> with the remaining arguments.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			Type type = args.Length > 0 ? typeof(Program).Assembly.GetType("Examples." + args[0], false, true) : null;
			if (type == null)
			{
				Console.Error.WriteLine("usage: Examples.exe NAME ARGS...   where NAME is one of:");
				foreach (Type t in typeof(Program).Assembly.GetTypes())
					if (t.GetMethod("Run", BindingFlags.Public | BindingFlags.Static) != null) Console.Error.WriteLine("  " + t.Name);
				return 2;
			}
			string[] rest = new string[args.Length - 1];
			Array.Copy(args, 1, rest, 0, rest.Length);
			object result = type.GetMethod("Run", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { rest });
			return result is int code ? code : 0;
		}
	}
}
