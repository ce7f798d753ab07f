/*
 * An empty behaviour: Start and Update do nothing.
 */
using UnityEngine;

public class Plus : MonoBehaviour 
{
	void Start () 
	{
	
	}


	void Update () 
	{
	
	}
}
