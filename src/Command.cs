/*
 * Runs one command line through cmd.exe /C and logs a header followed by its captured standard
 * output; exceptions are logged instead of thrown, so callers can chain steps.
 */
using System;
using System.Diagnostics;

namespace TeltaFen
{
	public class Command
	{
		public static void Run(string command, string description = "")
		{
			try
			{
				Logger.Log("");
				if (description.Length < 1)
				{
					description = command;
				}
				Logger.Log("> " + description);
				Logger.Log("------------------------------");
				using (Process process = new Process())
				{
					process.StartInfo.FileName = "cmd.exe";
					process.StartInfo.Arguments = "/C " + command;
					process.StartInfo.UseShellExecute = false;
					process.StartInfo.RedirectStandardOutput = true;
					process.Start();
					// Output is read to the end before WaitForExit, since waiting first can block
					// once the output pipe buffer fills.
					string result = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					Logger.Log(result);
				}
			}
			catch (Exception ex)
			{
				Logger.Log(String.Format("Exception caught: {0}", ex));
			}
		}
	}
}
