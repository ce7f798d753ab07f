// Stand-in for iTween: FadeTo and ColorTo tween the alpha of the target's UISprite and MoveBy moves
// the target, each linearly over "time" in game time. "pingPong" repeats back and forth; at the end
// "oncomplete" is sent to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	UISprite sprite;
	float time, elapsed, from, to;
	Vector3 amount, moved;
	bool back;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween.sprite = target.GetComponent<UISprite>();
		tween.from = tween.sprite.alpha;
		tween.to = Value(args, "a");
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		FadeTo(target, args);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args).amount = new Vector3(Value(args, "x"), Value(args, "y"), Value(args, "z"));
	}

	static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.time = Value(args, "time");
		return tween;
	}

	static float Value(Hashtable args, string key)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
	}

	void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float t = back ? 1 - elapsed / time : elapsed / time;
		if (sprite != null)
		{
			sprite.alpha = from + (to - from) * t;
		}
		transform.position += amount * t - moved;
		moved = amount * t;
		if (elapsed < time)
		{
			return;
		}
		elapsed = 0;
		if ((args["loopType"] as string) == "pingPong")
		{
			back = !back;
			return;
		}
		Destroy(this);
		if (args["oncomplete"] is string message)
		{
			gameObject.Send(message, null);
		}
	}
}
