/*
 * Spawns twelve Medal prefabs from Resources as children and numbers them 0 to 11, which lays them
 * out in four rows of three.
 */
using UnityEngine;
using Color3Runtime;

public class MedalScrollArea : JabJect 
{
	protected void Start () 
	{
		for (int i = 0; i < 12; i++)
		{
			GameObject obj = Instantiate(Resources.Load("Medal")) as GameObject;
			obj.transform.parent = transform;
			
			Medal medal = obj.GetComponent<Medal>();
			
			medal.SetNumber(i);
		}
	}
}
