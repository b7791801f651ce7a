// Stand-ins for outside services the game calls: iTween events (found by name, nothing
// plays), Stan's Assets singletons and analytics (only log), the native app-store binding
// (internet from a setting, none by default) and the ad component (only logs).
using System;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = "";
	public bool playAutomatically;
	public int playCount;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
			if (e.tweenName == name) return e;
		throw new ArgumentException("No tween with the name '" + name + "' could be found on the GameObject named '" + obj.name + "'");
	}

	/// <summary>
	/// Only counts and logs; iTween's own Play starts the tween, which here never moves anything.
	/// </summary>
	public void Play() { playCount++; Debug.Log("[iTween] " + tweenName); }
	public void Stop() { }
}

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void SendView(string view) { Debug.Log("[analytics] view " + view); }
	public void SendEvent(string category, string action, string label) { Debug.Log("[analytics] event " + category + " / " + action + " / " + label); }
}

public static class appstore
{
	// The setting the answer comes from: 0, no internet (the default), or 1.
	public static int internetSetting;
	public static int internet_available() { return internetSetting; }
}

// The ad component: receives ShowBannerAd / ShowInterstitialAd and only logs.
public class AdsController : MonoBehaviour
{
	public int bannersShown, interstitialsShown;
	public void ShowBannerAd() { bannersShown++; Debug.Log("[ads] banner"); }
	public void ShowInterstitialAd() { interstitialsShown++; Debug.Log("[ads] interstitial"); }
}
