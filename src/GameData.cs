/*
 * Keeps the game's saved values in PlayerPrefs behind a lazily created singleton, so every
 * property read and write goes straight to its stored key rather than to a field. InitData writes
 * starting values for all keys; reading a key that was never written returns 0.
 */
using UnityEngine;

public class GameData
{
	private static GameData instance = null;
	public static GameData GetInstance
	{
		get
		{
			if(instance == null )
			{
				instance = new GameData();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Overwrites every key, HISCORE included, so calling it resets a saved game; the six Last*
	/// time parts start at 0 and TimeCountDown at 300.
	/// </summary>
	public void InitData()
	{
		PlayerPrefs.SetInt("MYHEART", 5);
		PlayerPrefs.SetInt("HISCORE", 0);
		PlayerPrefs.SetInt("SCORE", 0);
		PlayerPrefs.SetInt("GOLD", 0);
		PlayerPrefs.SetInt("STAGE", 1);
		PlayerPrefs.SetInt("COIN", 5);
		
		PlayerPrefs.SetInt("LastYear", 0);
		PlayerPrefs.SetInt("LastMonth", 0);
		PlayerPrefs.SetInt("LastDay", 0);
		PlayerPrefs.SetInt("LastHour", 0);
		PlayerPrefs.SetInt("LastMin", 0);
		PlayerPrefs.SetInt("LastSec", 0);

		PlayerPrefs.SetInt("TimeCountDown", 300);
	}
	
	public int MyHeart
	{
		get
		{
			// The default of 0 applies only while the key has never been written; after InitData
			// this reads 5.
			return PlayerPrefs.GetInt( "MYHEART" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "MYHEART" , value);
		}
	}
	
	public int HiScore
	{
		get
		{
			return PlayerPrefs.GetInt( "HISCORE" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "HISCORE" , value);
		}
	}
	
	public int Score
	{
		get
		{
			return PlayerPrefs.GetInt( "SCORE" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "SCORE" , value);
		}
	}
	
	public int Gold
	{
		get
		{
			return PlayerPrefs.GetInt( "GOLD" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "GOLD" , value);
		}
	}
	
	public int Stage
	{
		get
		{
			// Returns 0 before any write, even though InitData starts Stage at 1.
			return PlayerPrefs.GetInt( "STAGE" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "STAGE" , value);
		}
	}
	
	public int COIN
	{
		get
		{
			return PlayerPrefs.GetInt( "COIN" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "COIN" , value);
		}
	}
	
	/// <summary>
	/// The Last* properties store the parts of a time as separate ints; nothing here combines or
	/// checks them, so each can be written on its own.
	/// </summary>
	public int LastYear
	{
		get
		{
			return PlayerPrefs.GetInt( "LastYear" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "LastYear" , value);
		}
	}
	
	public int LastMonth
	{
		get
		{
			return PlayerPrefs.GetInt( "LastMonth" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "LastMonth" , value);
		}
	}
	
	public int LastDay
	{
		get
		{
			return PlayerPrefs.GetInt( "LastDay" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "LastDay" , value);
		}
	}
	
	public int LastHour
	{
		get
		{
			return PlayerPrefs.GetInt( "LastHour" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "LastHour" , value);
		}
	}
	
	public int LastMin
	{
		get
		{
			return PlayerPrefs.GetInt( "LastMin" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "LastMin" , value);
		}
	}
	
	public int LastSec
	{
		get
		{
			return PlayerPrefs.GetInt( "LastSec" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "LastSec" , value);
		}
	}
	
	public int TimeCountDown
	{
		get
		{
			return PlayerPrefs.GetInt( "TimeCountDown" ,0);
		}
		set 
		{
			PlayerPrefs.SetInt( "TimeCountDown" , value);
		}
	}
}
