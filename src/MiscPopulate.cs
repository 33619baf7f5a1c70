/*
 * Once more than one rival has been knocked this game, adds five ZombieHand entries to the prop
 * pool so the base picker favours them; a game reset removes them all, and m_props mirrors Props
 * for rebuilding.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiscPopulate : EnemyPopulate {

	public RoadProp ZombieHand;
	
	private bool m_zombieArmAdded = false;
	
	List<RoadProp> m_props = new List<RoadProp>();
	
	protected override void Update ()
	{
		base.Update();
		if(m_zombieArmAdded==false && JabSingleton<GameManager>.Instance.NumRivalsKnockedThisGame>1){
			for(int i = 0; i<5; i++){
				m_props.Add(ZombieHand);
			}
			Props=m_props.ToArray();
			m_zombieArmAdded=true;
		}
	}
	
	void Start ()
	{
		JabSingleton<GameManager>.Instance.OnGameReset+=OnGameReset;
		foreach(RoadProp prop in Props){
			m_props.Add(prop);
		}
	}
	private void OnGameReset(JabJect _J, object _O)
	{
		if(m_zombieArmAdded==true){
			while(m_props.Remove(ZombieHand)){};
			Props=m_props.ToArray();
			m_zombieArmAdded=false;
		}
	}
}
