// Stand-in for the Android bridge (AndroidManager): no Java side or store here. It prints each call
// and answers a purchase (a call with a product id) unpaid, as payResult("0") sent to the object
// "payResult".
using UnityEngine;

public class AndroidManager
{
	static AndroidManager instance;

	public static AndroidManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AndroidManager();
		}
		return instance;
	}

	public void CallJavaFunc(string strFuncName)
	{
		MonoBehaviour.print("[java] " + strFuncName);
	}

	public void CallJavaFunc(string strFuncName, string productId)
	{
		MonoBehaviour.print("[java] " + strFuncName + " " + productId);
		GameObject.Find("payResult").SendMessage("payResult", "0");
	}
}
