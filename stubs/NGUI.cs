// Stand-in for NGUI's widgets (UISprite, UILabel, UIButtonScale): they keep what the scripts set
// and draw nothing.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float alpha = 1;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButtonScale : MonoBehaviour
{
}
