/*
 * Shows the combo count as a sprite that pops from scale 2 down to 1 whenever PlayerCtr raises
 * bisCombo. It then holds for 0.2 seconds and clears bisCombo, which lets PlayerCtr count the next
 * point.
 */
using UnityEngine;

public class ComboSystem : MonoBehaviour {

	private PlayerCtr playerCtr;
	private UISprite sprite;
	private bool ShowCombo;
	private float	comboTime;
	private float	scale = 2;

	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();
		sprite = GetComponent<UISprite>();
		sprite.spriteName = "combo_" + playerCtr.Combo;
		ShowCombo = true;
	}
	
	void Update ()
	{
		if(playerCtr.Combo == 0)
		{
			sprite.enabled = false;
		}
		else
		{
			sprite.enabled = true;
		}

		if(playerCtr.bisCombo)
		{
			if(playerCtr.Combo == 10)
			{
				sprite.spriteName = string.Empty;
			}
			else
			{
				sprite.spriteName = "combo_" + playerCtr.Combo;
			}
			ShowCombo = true;
		}
		else
		{
			scale = 2;
		}

		if(ShowCombo)
		{
			// Shrinking at 5 per second takes scale 2 to 1 in 0.2 seconds.
			scale -= Time.deltaTime * 5;
			transform.localScale = new Vector3(scale, scale, -scale);

			if(scale <= 1.0f)
			{
				scale = 1.0f;
				comboTime += Time.deltaTime;
				if(comboTime >= 0.2f)
				{
					ShowCombo = false;
					playerCtr.bisCombo = false;
					comboTime = 0;
				}
			}
		}
	}
}
