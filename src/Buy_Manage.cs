/*
 * Wraps the native purchase SDKs for the two mobile platforms. On Android, a lazily created
 * singleton holds the current Unity activity and forwards callback setup, channel and user
 * queries, and purchase requests to it by Java method name. On iOS, a static method passes an item
 * level to a natively linked purchase function.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class AndroidBuyManager {
	
	private static AndroidBuyManager _instance;
	private AndroidJavaObject paySDK = null;
	
	private AndroidBuyManager() {
		if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// paySDK is assigned only on Android and stays null elsewhere, so the forwarding
			// methods below are reached only from Android branches, as PlatformBuyManager does.
			this.paySDK = cls.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	public static AndroidBuyManager Instance {
		get {
			if(_instance == null)
			{
				_instance = new AndroidBuyManager();
			}			
			return _instance;
		}
	}
	
	public void SetCallbackObject(string objName) {
		this.paySDK.Call("SetPayCallbackObject", objName);
	}
	
	public string GetChannel() {
		return this.paySDK.Call<string>("GetChannel");
	}
	
	public void SetCallbackMethod(string sucMethod, string failMethod) {
		this.paySDK.Call("SetPayCallbackMethod", sucMethod, failMethod);
	}
	
	public string GetUserID() {
		return this.paySDK.Call<string>("GetUserID");
	}
	
	public void BuyGoods(string item) {
		Debug.Log("Try to buy the item: " + item);
		this.paySDK.Call("BuyGoods", item);
	}

}


public class IosBuyManager {

	/// <summary>
	/// "__Internal" binds to a function linked statically into the iOS player binary.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void OOIOSIapBuy(int level);

	public static void BuyJewel (int itemLevel) 
	{
		OOIOSIapBuy(itemLevel);
	}
	
}
