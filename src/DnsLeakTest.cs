/*
 * Performs a DNS leak check. It pings ten hostnames under a random key, so the resolvers in use
 * have to look them up. It then downloads the text report for that key from the server and logs
 * only the lines marked as DNS resolvers. If the download fails, it logs the exception and
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

namespace TeltaFen
{
	public class DnsLeakTest
	{
		public static void Run()
		{
			Logger.Log("");
			Logger.Log("> servidor(es) DNS recursivo(s)");
			Logger.Log("------------------------------");
			Random rand = new Random();
			// The seven-digit key ties these lookups to the report URL requested below.
			int clientKey = rand.Next(1000000, 9999999);
			using (Process process = new Process())
			{
				process.StartInfo.FileName = "cmd.exe";
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.RedirectStandardOutput = false;
				// Each iteration pings a distinct name such as 3.4821907.bash.ws, so every lookup
				// is new; output is discarded because only the name resolution matters.
				for (int i = 0; i < 10; i++)
				{
					process.StartInfo.Arguments = String.Format(
						"/C ping -n 1 {0}.{1}.bash.ws >NUL", i, clientKey);
					process.Start();
					process.WaitForExit();
				}
			}
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			string server = Environment.GetEnvironmentVariable("dnsleakserver") ?? "https://bash.ws";
			string responseString;
			try
			{
				using (WebClient client = new WebClient())
				{
					responseString =
						client.DownloadString(String.Format(
							"{0}/dnsleak/test/{1}?txt", server, clientKey));
				}
			}
			catch (WebException ex)
			{
				Logger.Log(String.Format("Exception caught: {0}", ex));
				return;
			}
			// Parse the DNS server IP addresses and filter out extraneous output
			// before writing it to the log file.
			List<string> lines = new List<string>(
				responseString.Split(new string[] { "\n" },
									 StringSplitOptions.RemoveEmptyEntries));
			// Decrementing i after RemoveAt keeps the element that shifted into slot i from being
			// skipped.
			for (int i = 0; i < lines.Count; i++)
			{
				if (!lines[i].Contains("|dns"))
				{
					lines.RemoveAt(i);
					i--;
				}
			}
			responseString = String.Join(Environment.NewLine, lines);
			Logger.Log(responseString);
		}
	}
}
