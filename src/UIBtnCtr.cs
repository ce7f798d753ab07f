/*
 * Calls strMessage on TargetObject with true on press and false on release.
 */
using UnityEngine;

public class UIBtnCtr : MonoBehaviour 
{
	public GameObject TargetObject;
	public string strMessage;

	void Start () 
	{
	
	}


	void Update () 
	{
	
	}
        
	void OnPress(bool isPressed)
	{
		if( isPressed )
		{
			TargetObject.SendMessage( strMessage , true );	
		}
		else
		{
			TargetObject.SendMessage( strMessage , false );	
			
		}
	}
}
