/*
 * Draws a 50 by 50 "back" button at the screen's top-left corner that loads the Main scene.
 */
using UnityEngine;

public class BackBtn : MonoBehaviour 
{
	Rect r = new Rect(0,0,50,50);

	void Start () 
	{
	
	}



	void Update ()
	{

	
	}




	void OnGUI()
	{
		if(GUI.Button(r,"back"))
		{
			Application.LoadLevel("Main");
		}
	}
}
