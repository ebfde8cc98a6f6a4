// Stand-in for the Unity engine's Android bridge (AndroidJavaClass/AndroidJavaObject) and for the phone's
// `com.unity3d.player.UnityPlayer.currentActivity`, the billing and user service: it answers unpaid and nobody signed in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public virtual void Call(string method, params object[] args) { }
		public virtual T Call<T>(string method, params object[] args) { return default(T); }
		public virtual T GetStatic<T>(string field) { return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string m_Name;
		public AndroidJavaClass(string className) { m_Name = className; }

		public override T GetStatic<T>(string field)
		{
			if (m_Name == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return (T)(object)BillingService.Activity;
			return default(T);
		}
	}

	/// <summary>The activity's billing and user service. A purchase is answered on a later frame by sending the
	/// callback object its failure method: unpaid. Only tests may set Answer to report a payment.</summary>
	public class BillingService : AndroidJavaObject
	{
		public static readonly BillingService Activity = new BillingService();
		/// <summary>Decides a purchase by its goods name; unpaid unless a test says otherwise.</summary>
		public static Func<string, bool> Answer = goods => false;
		public static string Channel = "host";

		string m_Object, m_Succeed, m_Failed;

		public override void Call(string method, params object[] args)
		{
			switch (method)
			{
				case "SetPayCallbackObject": m_Object = (string)args[0]; break;
				case "SetPayCallbackMethod": m_Succeed = (string)args[0]; m_Failed = (string)args[1]; break;
				case "BuyGoods":
					string goods = (string)args[0];
					bool paid = Answer(goods);
					Engine.Log("[Billing] " + goods + (paid ? ": paid" : ": unpaid"));
					GameObject receiver = null;
					Engine.Later(() =>
					{
						receiver = GameObject.Find(m_Object);
						if (receiver != null) receiver.SendMessage(paid ? m_Succeed : m_Failed, goods, SendMessageOptions.DontRequireReceiver);
					});
					break;
			}
		}

		public override T Call<T>(string method, params object[] args)
		{
			if (method == "GetChannel") return (T)(object)Channel;
			if (method == "GetUserID") return (T)(object)"";
			return default(T);
		}
	}
}
