/*
 * Tests a logging tool by checking the text each step appends to a shared log file on the desktop.
 * Appended notes the file's length before a step, runs the step, and reads from that offset
 * onward. Tests that change environment variables to steer the code under test put the old values
 * back in finally blocks. The last test runs the whole assembly under mono and checks the fresh
 * log's headings for order and for echo on the console.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace TeltaFen.Tests
{
	/// <summary>
	/// Every test writes to the one TeltaFen.txt on the desktop, so they stay in one class, which
	/// xunit runs in sequence, and each reads only what it appended.
	/// </summary>
	public class TeltaFenTests
	{
		static readonly string logFile = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "TeltaFen.txt");

		/// <summary>
		/// Runs the step and returns what it appended to the log.
		/// </summary>
		static string Appended(Action step)
		{
			// A missing file counts as length 0, so a step that creates the log has its whole
			// content returned.
			long start = File.Exists(logFile) ? new FileInfo(logFile).Length : 0;
			step();
			using (FileStream f = File.OpenRead(logFile))
			{
				f.Seek(start, SeekOrigin.Begin);
				return new StreamReader(f).ReadToEnd();
			}
		}

		[Fact]
		public void CommandLogsOnlyStandardOutput()
		{
			// The line sent to standard error must stay out of the log, and the given description
			// takes the command's place in the header.
			string log = Appended(() => Command.Run("echo saída; echo erro >&2", "descrição"));
			Assert.Contains("> descrição\n------------------------------\nsaída\n", log);
			Assert.DoesNotContain("erro", log);

			log = Appended(() => Command.Run("echo saída"));
			Assert.Contains("> echo saída\n", log);
		}

		[Fact]
		public void WorkstationTellsLocalLogonFromDomainServer()
		{
			string saved = Environment.GetEnvironmentVariable("logonserver");
			try
			{
				// A logon server equal to this machine's name is the local-logon case.
				Environment.SetEnvironmentVariable("logonserver", "\\\\" + Environment.MachineName);
				Assert.Contains("Não é membro de um domínio ou é o próprio servidor de domínio.",
					Appended(NetWorkstation.Run));

				Environment.SetEnvironmentVariable("logonserver", "\\\\localhost");
				string log = Appended(NetWorkstation.Run);
				Assert.Contains("Servidor de domínio: localhost\n", log);
				Assert.Contains("IP do servidor de domínio: 127.0.0.1\n", log);

				// A name under .invalid cannot resolve, so the failure must be logged instead of
				// escaping Run.
				Environment.SetEnvironmentVariable("logonserver", "\\\\dc01.corp.invalid");
				Assert.Contains("Exception caught: System.Net.Sockets.SocketException",
					Appended(NetWorkstation.Run));
			}
			finally
			{
				Environment.SetEnvironmentVariable("logonserver", saved);
			}
		}

		[Fact]
		public void DnsLeakTestLogsOnlyResolvers()
		{
			string log = Appended(DnsLeakTest.Run);
			Assert.Contains("|dns\n", log);
			Assert.DoesNotContain("|ip", log);
			Assert.DoesNotContain("|conclusion", log);

			string saved = Environment.GetEnvironmentVariable("dnsleakserver");
			try
			{
				// Nothing is expected to listen on port 1 of loopback, so the request fails and
				// the exception is logged.
				Environment.SetEnvironmentVariable("dnsleakserver", "http://127.0.0.1:1");
				Assert.Contains("Exception caught: System.Net.WebException", Appended(DnsLeakTest.Run));
			}
			finally
			{
				Environment.SetEnvironmentVariable("dnsleakserver", saved);
			}
		}

		[Fact]
		public void ProgramWritesFreshLogInOrder()
		{
			File.WriteAllText(logFile, "linha antiga\n");
			Process process = new Process();
			process.StartInfo.FileName = "mono";
			process.StartInfo.Arguments = String.Format("\"{0}\"", typeof(Command).Assembly.Location);
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.RedirectStandardInput = true;
			process.StartInfo.RedirectStandardOutput = true;
			process.Start();
			process.StandardInput.Write("\n\n");
			// ReadToEnd returns only once the process closes its output, so the log is complete
			// before it is read.
			string console = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);

			string log = File.ReadAllText(logFile);
			Assert.DoesNotContain("linha antiga", log);
			// Trim drops the trailing newline, so Last is the final line of text.
			Assert.StartsWith("Fim do TeltaFen", log.Trim().Split('\n').Last());
			int last = -1;
			foreach (string line in new string[] { "Início do TeltaFen versão", "> ipconfig /all",
				"> nome do computador", "> systeminfo", "> endereço IP público",
				"> servidor(es) DNS recursivo(s)", "Fim do TeltaFen" })
			{
				// Since last starts at -1, a heading at index 0 passes, and a missing heading
				// fails because IndexOf returns -1.
				int at = log.IndexOf(line);
				Assert.True(at > last, line);
				last = at;
				Assert.Contains(line, console);
			}
		}
	}
}
