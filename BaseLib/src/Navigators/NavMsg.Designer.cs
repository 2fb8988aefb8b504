using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BaseLib.Navigators;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
[CompilerGenerated]
internal class NavMsg
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	internal NavMsg()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				ResourceManager resourceManager = new ResourceManager("BaseLib.Navigators.NavMsg", typeof(NavMsg).Assembly);
				resourceMan = resourceManager;
			}
			return resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo Culture
	{
		get
		{
			return resourceCulture;
		}
		set
		{
			resourceCulture = value;
		}
	}

	internal static string OperActivation => ResourceManager.GetString("OperActivation", resourceCulture);

	internal static string OperActivationFailure => ResourceManager.GetString("OperActivationFailure", resourceCulture);

	internal static string OperActivationSuccess => ResourceManager.GetString("OperActivationSuccess", resourceCulture);

	internal static string OperatorNameMismatchFormat => ResourceManager.GetString("OperatorNameMismatchFormat", resourceCulture);

	internal static string OperCertWarning => ResourceManager.GetString("OperCertWarning", resourceCulture);

	internal static string PhyPersonMsgDeleteConfirmation => ResourceManager.GetString("PhyPersonMsgDeleteConfirmation", resourceCulture);
}
