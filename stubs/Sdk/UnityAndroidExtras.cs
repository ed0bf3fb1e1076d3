// Stand-in for the UnityAndroidExtras plugin (native Android alert dialogs and toasts): prints them.
using UnityEngine;

public class UnityAndroidExtras
{
	public static readonly UnityAndroidExtras instance = new UnityAndroidExtras();

	public void alert(string message, string button)
	{
		EngineHost.Print("alert: " + message + " [" + button + "]");
	}

	public void makeToast(string message, int length)
	{
		EngineHost.Print("toast: " + message);
	}
}
