/*
 * Pulses the child sprite's alpha to zero and back, half a second each way, without end.
 */
using UnityEngine;

public class Tapglitter : MonoBehaviour 
{
	
	void Start () 
	{
		iTween.ColorTo(GetComponentInChildren<UISprite>().gameObject,iTween.Hash("a",0,"loopType","pingPong","time",0.5));

	}


	void Update () 
	{
	
	}
}
