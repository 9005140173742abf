// Stand-in for the Facebook SDK (not the SDK): Init calls back at once.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static void Init (Action onInitComplete, Action<bool> onHideUnity)
		{
			Console.WriteLine ("Facebook: initialized");
			onInitComplete ();
		}

		public static void ActivateApp ()
		{
			Console.WriteLine ("Facebook: app activated");
		}
	}
}
