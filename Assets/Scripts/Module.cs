/*
 * Static helpers between game code and a Java ad class: they forward ad results to the
 * AndroidCustomAPI component, ask the Java side to show ads or report video readiness, and map
 * shop indices to coin amounts. InitAndroidCustomAPI must run before isAdShow, whose call goes
 * through the static instance that the component's Awake sets.
 */
using UnityEngine;
using System;

internal class Module {

    public static void isAdShow(string adtype) 
    {
        AndroidCustomAPI.instance.OnRewardCall(adtype);
    }
    public static void isAdShowFailed() 
    {
       
        // Each call builds a new Java object only to invoke a static method; the using block
        // releases the Java reference afterwards.
        using (AndroidJavaObject jo = new AndroidJavaObject("com.csxluh.kuar.business.AdBusiness"))
        {
            jo.CallStatic("showIAd");
        }
    }
	public static void InitAndroidCustomAPI() {
        GameObject apiObject = new GameObject("AndroidCustomAPI");
        apiObject.AddComponent<AndroidCustomAPI>();
        // Awake also calls DontDestroyOnLoad, so the object persists across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(apiObject);

    }
    public static void isAdShowWin()
    {
        using (AndroidJavaObject jo = new AndroidJavaObject("com.csxluh.kuar.business.AdBusiness"))
        {
            jo.CallStatic("showBAd");
        }
    }

    /// <summary>
    /// Indices 0 to 5 map to labels with no space, e.g. 2 gives "40000Coins"; any other index
    /// returns an empty string.
    /// </summary>
    public static string getCoinPriceStr(int index)
    {
        string num = "";
        switch (index)
        {
            case 0: num = 10000 + "Coins"; break;
            case 1: num = 20000 + "Coins"; break;
            case 2: num = 40000 + "Coins"; break;
            case 3: num = 60000 + "Coins"; break;
            case 4: num = 100000 + "Coins"; break;
            case 5: num = 200000 + "Coins"; break;
        }
        return num;

    }
    /// <summary>
    /// Here index 1 gives 10000 and index 6 gives 200000; any other value, including 0, returns 0.
    /// </summary>
    public static int getCoinPriceInt(int index)
    {
        int num= 0;
        switch (index)
        {
            case 1: num = 10000; break;
            case 2: num = 20000; break;
            case 3: num = 40000; break;
            case 4: num = 60000; break;
            case 5: num = 100000; break;
            case 6: num = 200000; break;
        }
        return num;

    }
    

    public static bool isRewardLoaded(string tag)
    {
        Debug.Log("xxz, isAvailable");
        // Off Android the Java bridge is unavailable, so no video is reported as ready.
        if (Application.platform != RuntimePlatform.Android)
            return false;
        AndroidJNIHelper.debug = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.csxluh.kuar.business.AdBusiness"))
        {
            return jc.CallStatic<bool>("isVideoReady",tag);
        }
    }
}
