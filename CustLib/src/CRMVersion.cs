/// <summary>
/// Builds dotted version strings from three parts and checks compatibility by prefix. With the
/// current values "2.5", "0" and "0", a database version passes if it starts with "2.5." and a web
/// version passes if it starts with "2.5.0.".
/// </summary>
internal static class CRMVersion
{
	public static string getCompatDbVer()
	{
		return CoreVersion;
	}

	public static string getCompatWebVer()
	{
		return CoreVersion + "." + WebApiRevision;
	}

	public static string getFullWebVer()
	{
		return CoreVersion + "." + WebApiRevision + "." + WebPatchVer;
	}

	public static bool checkCompatDbVer(string dbVersion)
	{
		return dbVersion.StartsWith(getCompatDbVer() + ".");
	}

	public static bool checkCompatWebVer(string webVersion)
	{
		return webVersion.StartsWith(getCompatWebVer() + ".");
	}

	private static readonly string CoreVersion = "2.5";
	private static readonly string WebApiRevision = "0";
	private static readonly string WebPatchVer = "0";
}
