/*
 * Spawns a line of ExplosionTrailBit copies: one at its own position, then ten more, each 1 unit
 * further along its forward, every 0.05 s. It removes itself a second after the last one. If it is
 * destroyed during play while the player is not crashing, the dodge-ground-attack objective is
 * completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplosionTrail : JabJect {
	public GameObject ExplosionTrailBit;
	int m_trailCount = 0;
	List<GameObject> m_bits = new List<GameObject>();
	// Use this for initialization
	void Start () {
		StartCoroutine(TrailMake(0));
		
		
		Instantiate(ExplosionTrailBit,Position,Quaternion.identity);
	}
	IEnumerator TrailMake(float _WaitTime){
		// The counter rises before the wait, so the bits land 1 through 10 units ahead, and the
		// call that reaches 10 ends the chain.
		m_trailCount++;
		yield return new WaitForSeconds(_WaitTime);
		Instantiate(ExplosionTrailBit,Position + transform.forward*m_trailCount,Quaternion.identity);
		
		if(m_trailCount < 10){
			StartCoroutine(TrailMake(0.05f));
		}else{
			Destroy(gameObject,1);
		}
	}
	
	void OnDestroy(){
		if(Application.isPlaying && !JabSingleton<Player>.Instance.IsCrashing){
			JabSingleton<ObjectiveManager>.Instance.CompleteObjective(ObjectiveID.DODGEGROUNDATTACK);

		}
	}
	// Update is called once per frame
	void Update () {
	}
}
