/*
 * Chains two two-second fades: the child sprite fades out, then logoFade fades the logo object.
 */
using UnityEngine;

public class LogoWhite : MonoBehaviour 
{
	public GameObject logo;
	void Start () 
	{
		iTween.FadeTo(GetComponentInChildren<UISprite>().gameObject,iTween.Hash("a",0,"loopType","none","time",2,
		                                                                    "oncomplete","logoFade"));
	}

	public void logoFade()
	{
		// iTween sends oncomplete to the tweened object, so gomain must exist on logo.
		iTween.FadeTo(logo,iTween.Hash("a",0,"loopType","none","time",2,
		                                                  "oncomplete","gomain"));


	}

}
