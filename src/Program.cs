/*
 * Console entry point that waits for Enter and empties the log file on the desktop. It then runs a
 * fixed sequence of diagnostics, each appending its results to that file: ipconfig, workstation
 * and domain details, systeminfo, pings, a traceroute, nslookup queries, TCP port checks through
 * PowerShell, a public IP lookup and the DNS leak test. Finally it logs an end stamp and waits for
 * Enter again. It returns 0 on completion.
 */
using System;

namespace TeltaFen
{
	class Program
	{
		static int Main()
		{
			Meta meta = new Meta();

			Console.WriteLine("");
			Console.WriteLine("TeltaFen irá coletar informações básicas sobre o computador e testes de rede.");
			Console.WriteLine("");
			Console.WriteLine("Os resultados serão gravadas em um arquivo, que você poderá visualizar e enviar à equipe de Suporte da Veltenor.");
			Console.WriteLine("");
			Console.WriteLine("Pressione a tecla Enter para continuar...");
			Console.ReadLine();

			// Start with a fresh log file.
			string logFile = Environment.GetFolderPath(
				Environment.SpecialFolder.Desktop) + "\\" + meta.MyName + ".txt";
			// Logger only appends, so the file is truncated here to keep output from an earlier
			// run from staying above this one.
			System.IO.File.WriteAllText(logFile, string.Empty);

			Logger.Log("");
			Logger.Log("Início do " + meta.MyName + " versão " + meta.MyVersion + " em " + DateTime.UtcNow + " UTC");

			// An empty description makes Command.Run use the command text itself as the section
			// header.
			Command.Run("ipconfig /all", "");

			NetWorkstation.Run();

			Command.Run("systeminfo", "");

			Command.Run("ping -n 10 8.8.8.8", "ping para 8.8.8.8 (aguarde...)");

			Command.Run("ping -n 10 1.1.1.1", "ping para 1.1.1.1 (aguarde...)");

			Command.Run("ping -n 10 ABC123456789.c.probe.example", "ping para ABC123456789.c.probe.example (aguarde...)");

			// -d skips reverse name lookups and -w 1000 waits at most one second for each reply,
			// which keeps the trace shorter.
			Command.Run("tracert -d -w 1000 8.8.8.8", "traceroute para 8.8.8.8 (aguarde...)");

			Command.Run("nslookup www.google.com.", "consulta dns www.google.com usando servidor DNS padrão");
			Command.Run("nslookup ABC123456789.c.probe.example.", "consulta dns ABC123456789.c.probe.example usando servidor DNS padrão");
			// Naming a server after the host queries that resolver directly, so its answer can be
			// compared with the default resolver's answer above.
			Command.Run("nslookup ABC123456789.c.probe.example. 8.8.8.8", "consulta dns ABC123456789.c.probe.example usando servidor 8.8.8.8");
			Command.Run("nslookup ABC123456789.c.probe.example. 1.1.1.1", "consulta dns ABC123456789.c.probe.example usando servidor 1.1.1.1");

			// PowerShell Invoke-WebRequest sample
			Command.Run("powershell \"try { Invoke-WebRequest -UseBasicParsing http://portquiz.net:1194 | Select-Object -Expand StatusDescription } catch [System.Net.WebException] { echo \"FAIL\"; }\"", "acesso à porta TCP 1194 na internet");

			// PowerShell Invoke-WebRequest sample
			Command.Run("powershell \"try { Invoke-WebRequest -UseBasicParsing http://portquiz.net:80 | Select-Object -Expand StatusDescription } catch [System.Net.WebException] { echo \"FAIL\"; }\"", "acesso à porta TCP 80 na internet");

			// PowerShell Invoke-WebRequest sample
			Command.Run("powershell \"try { Invoke-WebRequest -UseBasicParsing http://portquiz.net:443 | Select-Object -Expand StatusDescription } catch [System.Net.WebException] { echo \"FAIL\"; }\"", "acesso à porta TCP 443 na internet");

			// Content holds only the response body, which is the public address as seen by that
			// service.
			Command.Run("powershell \"Invoke-WebRequest -UseBasicParsing https://ifconfig.me/ip | Select-Object -Expand Content\"", "endereço IP público");

			// Runs last because it changes process-wide ServicePointManager settings.
			DnsLeakTest.Run();

			Logger.Log("");
			Logger.Log("Fim do " + meta.MyName + " versão " + meta.MyVersion + " em " + DateTime.UtcNow + " UTC");

			Console.WriteLine("");
			Console.WriteLine("O arquivo TeltaFen.txt com as informações de diagnóstico encontra-se na sua área de trabalho.");
			Console.WriteLine("");
			Console.WriteLine("Pressione a tecla Enter para fechar este programa...");
			Console.ReadLine();

			return (0);
		}
	}
}
