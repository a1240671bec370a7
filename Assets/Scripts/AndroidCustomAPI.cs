/*
 * Receives string callbacks on an object that survives scene loads and acts on them: "reward"
 * triggers the continue panel's action and "Pay_success" triggers a coin update. It renames its
 * object to the class name so messages sent by that name reach it.
 */
using UnityEngine;

public class AndroidCustomAPI : MonoBehaviour
{
    public static AndroidCustomAPI instance;

    void Awake()
    {
        // Whichever instance wakes last overwrites this static reference.
        instance = this;
        gameObject.name = GetType().ToString();
        DontDestroyOnLoad(this);
    }
	//触发广告的回调函数
	public void OnRewardCall(string adtype)
	{
        Debug.Log("pay_ AndroidCustomAPI.OnRewardCallback(), adtype is " + adtype);
        // Comparisons are case-sensitive, and a null adtype throws here.
        bool isAd = adtype.Equals("reward");
        if(isAd)
        {
            Debug.Log("");
            ContinuePanel.Instance.onClickContinue.Invoke();
        }
        isAd = adtype.Equals("Pay_success");
        if (isAd)
             GameManager.instance.netCoinChange("");
        isAd = adtype.Equals("Golden");
        if (isAd)
            Debug.Log("");
        isAd = adtype.Equals("Golden");
        if (isAd)
            Debug.Log("");
    }

    public void OnTestCall(string str)
	{ 

	}
}
