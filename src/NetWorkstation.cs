/*
 * Logs the machine name, user name, domain and logon server. When the logon server differs from
 * this machine, it also resolves that server's name and logs each of its IP addresses.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace TeltaFen
{
	public class NetWorkstation
	{
		public static void Run()
		{
			Logger.Log("");
			Logger.Log("> nome do computador, nome de usuário, domínio e servidor de domínio");
			Logger.Log("------------------------------");

			// Get host computer name
			string myComputerName = Environment.MachineName;
			string myUserName = Environment.UserName;
			string myDomainName = Environment.UserDomainName;
			// The logonserver variable has the form \\NAME, so removing the first two characters
			// leaves the bare server name.
			string myDomainServerName = Environment.GetEnvironmentVariable("logonserver").Remove(0, 2);

			Logger.Log("Nome do computador: " + myComputerName);
			Logger.Log("Nome de usuário: " + myUserName);
			Logger.Log("Domínio: " + myDomainName);
			if (myDomainServerName == myComputerName)
			{
				Logger.Log("Não é membro de um domínio ou é o próprio servidor de domínio.");
			}
			else
			{
				Logger.Log("Servidor de domínio: " + myDomainServerName);
				// Get domain controller IPAddress
				try
				{
					IPHostEntry hostEntry = Dns.GetHostEntry(myDomainServerName);
					// A host can resolve to several addresses, IPv4 and IPv6, and each gets its
					// own log line.
					foreach (IPAddress addr in hostEntry.AddressList)
					{
						Logger.Log("IP do servidor de domínio: " + addr);
					}
				}
				catch (SocketException ex)
				{
					Logger.Log(String.Format("Exception caught: {0}", ex));
				}
			}
		}
	}
}
