/*
 * On every primary mouse or touch press, it switches this sprite to "main", shows the menu, and
 * hides the tap prompt and title. It also sets TitleMove's move flag, which only takes effect
 * once.
 */
using UnityEngine;

public class CoverTouch : MonoBehaviour 
{
	TitleMove titlemove;

	public GameObject tap;
	public GameObject menu;
	public GameObject title;

	void Start () 
	{
		// Find only locates active objects, so "Title" must be active when Start runs.
		titlemove = GameObject.Find("Title").GetComponent<TitleMove>();
	
	}
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			GetComponent<UISprite>().spriteName = "main";

			tap.SetActive(false);
			menu.SetActive(true);
			title.SetActive(false);
			titlemove.move = true;

		}
	}
}
