using System.Reflection;

namespace TeltaFen
{
	/// <summary>
	/// Program name, version and entry assembly path, captured once at construction.
	/// </summary>
	public class Meta
	{
		public Meta()
		{
			string name = "TeltaFen";
			string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			string file = Assembly.GetEntryAssembly().Location.ToString();
			MyName = name;
			MyVersion = version;
			MyFile = file;
		}

		public string MyName { get; } // read-only
		public string MyVersion { get; }
		public string MyFile { get; }
		public string Token { get; set; }
	}
}
