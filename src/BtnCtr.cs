/*
 * Relays a UI button's press to a named method on TargetObject, sending true on press and false on
 * release or before the game starts.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class BtnCtr : MonoBehaviour
{

	public GameObject TargetObject;
	public string strMessage;
	private PlayerCtr playerCtr;

	public AudioClip sfx;

	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();
	}

	void Update ()
	{
		// Until the game starts, false is sent every frame, so the target always sees the button
		// released.
		if(playerCtr.b_isGameStart == false)
		{
			TargetObject.SendMessage(strMessage, false);
		}
	}

	void OnPress(bool isPressed)
	{
		if(isPressed == true && playerCtr.b_isGameStart == true)
		{
			if(sfx != null)
			{
				audio.PlayOneShot(sfx);
			}
			TargetObject.SendMessage(strMessage, true);
		}
		else
		{
			TargetObject.SendMessage(strMessage, false);
		}
	}
}
