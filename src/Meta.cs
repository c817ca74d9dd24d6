/*
 * Holds the program name, assembly version and entry-assembly path, all set at construction; Token
 * is the only settable property.
 */
using System.Reflection;

namespace TeltaFen
{
	public class Meta
	{
		public Meta()
		{
			MyName = "TeltaFen";
			MyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			MyFile = Assembly.GetEntryAssembly().Location;
		}

		public string MyName { get; } // read-only
		public string MyVersion { get; }
		public string MyFile { get; }
		public string Token { get; set; }
	}
}
