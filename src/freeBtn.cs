using UnityEngine;

public class freeBtn : MonoBehaviour 
{
	// Use this for initialization
	public string strjavaFunc = string.Empty;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// NGUI click handler. It calls the Java function named in strjavaFunc.
	/// </summary>
	void OnClick()
	{
		AndroidManager.GetInstance().CallJavaFunc(strjavaFunc);
	}
}
