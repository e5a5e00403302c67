using System;
using System.IO;
using System.Linq;
using ALRINOR.Renvirio.GNSS.NMEA;

namespace Examples
{
	/// <summary>ALRINOR.Renvirio.GNSS: parses the NMEA sentences (GLL, GST, GSV, RMC, VTG) of a file and prints their fields.</summary>
	public static class Nmea
	{
		public static void Run(string[] args)
		{
			foreach (string line in File.ReadAllLines(args[0]))
			{
				string id = line.Length > 6 ? line.Substring(3, 3) : "";
				NMEAMessage msg = id == "GLL" ? new GLLMessage() : id == "GST" ? new GSTMessage() : id == "GSV" ? new GSVMessage()
					: id == "RMC" ? new RMCMessage() : id == "VTG" ? (NMEAMessage)new VTGMessage() : null;
				if (msg == null || !msg.IsValid(line))
				{
					Console.WriteLine("not parsed: " + line);
					continue;
				}
				Console.Write(msg.MessageType + ": ");
				if (msg is GSVMessage gsv)
					Console.WriteLine("{0} {1}/{2}, {3} in view; {4}", gsv.TalkerID, gsv.MessageNumber, gsv.TotalNumberOfMessages, gsv.TotalNumberOfSatsInView,
						string.Join(" ", gsv.SatelliteInfo.Select(s => string.Format("#{0} el {1} az {2} snr {3}", s.SatelliteNr, s.Elevation, s.Azimuth, s.SNR))));
				else
					Console.WriteLine(string.Join(", ", msg.GetType().GetProperties().Where(p => p.Name != "Message" && p.Name != "MessageType" && p.Name != "MessageIdentifier")
						.Select(p => p.Name + " " + p.GetValue(msg))));
			}
		}
	}
}
