// Stand-in for IndieYP's ActivityView plugin (the iOS share sheet): prints what is shared.
using UnityEngine;

namespace IndieYP
{
	public static class ActivityView
	{
		public enum UIActivityType { }

		public static void Share(string text, string subject, byte[] image, uint length, UIActivityType[] excluded)
		{
			EngineHost.Print("share sheet: " + subject + ": \"" + text + "\", image " + length + " bytes"
				+ (excluded == null || excluded.Length == 0 ? "" : ", excluding " + string.Join(", ", excluded)));
		}
	}
}
