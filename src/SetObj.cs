/*
 * Places up to five child objects at random x positions on start and destroys the unused ones,
 * with ObjNum clamped to 1..5. It can also move otherObj onto one of the kept objects.
 */
using UnityEngine;

public class SetObj : MonoBehaviour
{
	public int ObjNum = 1;
	public GameObject[] setObj;
	private int maxObjNum = 5;
	public int firstValue;
	public int SecondValue;
	private int DeleteNum;

	public bool bhaveOtherObj;
	public GameObject otherObj;
	
	void Start ()
	{
		if(ObjNum > maxObjNum)
		{
			ObjNum = maxObjNum;
		}
		if(ObjNum < 1)
		{
			ObjNum = 1;
		}

		for(int i = 0; i < ObjNum-1; i++)
		{
			// Only the first ObjNum-1 entries move, each by a random offset plus i*30/ObjNum, e.g.
			// ObjNum 3 adds 0 and 10.
			setObj[i].transform.localPosition = new Vector3(Random.Range(firstValue,SecondValue) + i*(30.0f/ObjNum), 0, 0);
		}
		DeleteNum = maxObjNum - ObjNum;
		for(int i = 0; i < DeleteNum; i++)
		{
			Destroy(setObj[maxObjNum-1-i]);
			setObj[maxObjNum-1-i] = null;
		}

		if(bhaveOtherObj == true)
		{
			// The integer Random.Range excludes its upper bound, so rnd picks one of the ObjNum
			// kept entries.
			int rnd = Random.Range(0,ObjNum);
			otherObj.transform.localPosition = new Vector3(setObj[rnd].transform.localPosition.x, 0, 0);
		}

	}
	
	
	void Update ()
	{
	
	}
}
