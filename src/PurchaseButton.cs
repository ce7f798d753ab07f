using UnityEngine;

public class PurchaseButton : MonoBehaviour
{


	PayResult payresult;

	public string strMessage;//java
	public string P_ID;//product id
	public string Item; //아이템 이름
	// Use this for initialization
	void Start ()
	{
		// Needs an object named "payResult" with a PayResult component.
		payresult = GameObject.Find("payResult").GetComponent<PayResult>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnClick()
	{
		if(P_ID != null)
		{
			// Set before the Java call so that PayResult credits this item's amount.
			payresult.item = Item;
			AndroidManager.GetInstance().CallJavaFunc(strMessage,P_ID);
		}

		else
		{
			AndroidManager.GetInstance().CallJavaFunc(strMessage);
		}
	}
}
