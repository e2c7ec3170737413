// A plain stand-in for the VAMP video-ad SDK: it reaches no ad network.
using UnityEngine;

public static class VAMPUnitySDK
{
	static GameObject target;
	static string placement;
	static bool ready;
	static float loadedAt;

	public static void setDebugMode(bool enabled)
	{
	}

	public static void initVAMP(GameObject gameObject, string placementId)
	{
		target = gameObject;
		placement = placementId;
		ready = false;
	}

	public static bool isReady()
	{
		if(ready && Time.time >= loadedAt + 3600f)
		{
			ready = false;
			Send("VAMPDidExpired");
		}
		return ready;
	}

	public static void load()
	{
		Send("VAMPLoadStart");
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Send("VAMPDidFailToLoad");
			return;
		}
		ready = true;
		loadedAt = Time.time;
		Send("VAMPLoadResult");
		Send("VAMPDidReceive");
	}

	public static void show()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Send("VAMPDidFailToShow");
			return;
		}
		ready = false;
		Send("VAMPDidComplete");
		Send("VAMPDidClose");
	}

	static void Send(string message)
	{
		target.SendMessage(message, placement);
	}
}
