// Stand-in for the AdBuddiz plugin (full-screen ads): shows nothing and prints the call.
using UnityEngine;

public static class AdBuddizBinding
{
	public static void ShowAd() { Engine.Print("adbuddiz", "show ad"); }
}
