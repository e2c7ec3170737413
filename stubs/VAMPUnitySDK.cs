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
			Send("VAMPDidExpired", placement);
		}
		return ready;
	}

	public static void load()
	{
		Send("VAMPLoadStart", placement + ",stand-in");
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Send("VAMPDidFailToLoad", "offline," + placement);
			return;
		}
		ready = true;
		loadedAt = Time.time;
		Send("VAMPLoadResult", placement + ",true,stand-in,loaded");
		Send("VAMPDidReceive", placement + ",stand-in");
	}

	public static void show()
	{
		ready = false;
		Send("VAMPDidComplete", placement + ",stand-in");
		Send("VAMPDidClose", placement + ",stand-in");
	}

	static void Send(string message, string value)
	{
		target.SendMessage(message, value);
	}
}
