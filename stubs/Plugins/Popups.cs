// Stand-in for the phone's native popups and helpers: Message (an alert), Dialog (a yes/no
// question whose answer the host hands in), UniRate (the store's rating page) and
// AndroidNativeUtility (asks whether another app is installed: it never is here).
using System;
using UnityEngine.Hosting;

public class Message
{
	public static void Create (string title, string text)
	{
		Host.Print ("[message] " + title + ": " + text);
	}
}

public class Dialog
{
	// For the host: the dialog waiting for its answer, or null.
	public static Dialog Pending { get; private set; }

	public event Action<bool> OnComplete;

	public static Dialog Create (string title, string text, string yes, string no)
	{
		Host.Print ("[dialog] " + title + ": " + text + " (" + yes + "/" + no + ")");
		Pending = new Dialog ();
		return Pending;
	}

	// For the host: the person's answer to the pending dialog; OnComplete runs on a later frame.
	public static void Answer (bool yes)
	{
		Dialog dialog = Pending;
		if (dialog == null)
			return;
		Pending = null;
		Host.Later (delegate {
			if (dialog.OnComplete != null)
				dialog.OnComplete (yes);
		});
	}
}

public class UniRate
{
	public static readonly UniRate Instance = new UniRate ();

	public void RateIfNetworkAvailable ()
	{
		Host.Print ("[store] rate page");
	}
}

public class AN_PackageCheckResult
{
	public bool IsSucceeded;
}

public class AndroidNativeUtility
{
	public static readonly AndroidNativeUtility Instance = new AndroidNativeUtility ();

	public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

	public void CheckIsPackageInstalled (string packageId)
	{
		Host.Later (delegate {
			if (OnPackageCheckResult != null)
				OnPackageCheckResult (new AN_PackageCheckResult ());
		});
	}
}
