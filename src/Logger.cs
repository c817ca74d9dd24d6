using System;
using System.IO;

namespace TeltaFen
{
	/// <summary>
	/// Appends each message to TeltaFen.txt on the desktop and echoes it to the console; the file
	/// is opened and closed per call, so every line is on disk even if a later step throws.
	/// </summary>
	public class Logger
	{
		public static void Log(string logMessage)
		{
			bool toFile = true;
			string logFile = Environment.GetFolderPath(
				Environment.SpecialFolder.Desktop) + "\\" + "TeltaFen" + ".txt";

			bool toStdOut = true;

			if (toFile)
			{
				using (StreamWriter w = new StreamWriter(logFile, true))
				{
					w.WriteLine("{0}", logMessage);
				}
				if (toStdOut)
				{
					Console.WriteLine("{0}", logMessage);
				}
			}
		}
	}
}
