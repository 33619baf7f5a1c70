/*
 * Base for objects laid along the road. Place positions the prop from a PathOrbiter and records
 * the path and alpha it sits at. Update destroys it through OnOutOfRangeDestroy once the player is
 * no longer behind it and it is more than 50 units from PlayerRoot. PlayerBehind compares path
 * segments and alphas through the game manager's connecter, and falls back to a facing test when
 * no path is recorded. Every prop is removed on game reset or return to the main menu.
 */
using UnityEngine;

public class RoadProp : JabJect {
	public virtual float NormalDistanceToPlayer{
		get{

			return (Position - JabSingleton<Player>.Instance.Position).magnitude;
		}
	}
	public ConnectPath Path{
		set{
			m_placementPath = value;
		}
	}
	public float Alpha{
		set{
			m_placementAlpha = value;
		}
	}
	protected virtual void Start () {
		JabSingleton<GameManager>.Instance.OnGameReset += RestartGame;
		JabSingleton<GameManager>.Instance.OnMainMenu += RestartGame;
	}
	protected virtual void OnDestroy(){
		if(JabSingleton<GameManager>.IsAlive){
			JabSingleton<GameManager>.Instance.OnGameReset -= RestartGame;
			JabSingleton<GameManager>.Instance.OnMainMenu -= RestartGame;
		}
	}
	public Vector3 PlacementOffset = Vector3.zero;
	public bool FlipForward;
	public bool DoForward = true;
	public bool DoSideDistance = true;
	public bool DoPlace = true;
	public bool SetToFloor;
	protected ConnectPath m_placementPath;
	protected ConnectPath m_propPath;
	/// <summary>
	/// -1 means no alpha is known; while it is negative, PlayerBehind skips the same-path alpha
	/// checks.
	/// </summary>
	protected float m_placementAlpha = -1;
	public virtual void Place(PathOrbiter _Orbiter){
		if(DoPlace){
			if(DoSideDistance){
				
				// A random side offset between -5 and 5. Otherwise the orbiter's current side
				// distance is applied again.
				_Orbiter.SetSideDistance(JabMath.RandomFloatInRange(-5,5));
				
			}else{
				_Orbiter.SetSideDistance(_Orbiter.SideDistance);
			}
			Position = _Orbiter.SidePathPosition + PlacementOffset;
			m_propPath = _Orbiter.Path;
			m_placementPath = _Orbiter.Path;
			m_placementAlpha = _Orbiter.Alpha;
		}
		if(DoForward){
		
			transform.forward = _Orbiter.PathForward;
		}
		if(FlipForward){
			transform.forward *= -1;
		}
		// The prop is raised by 10 before the floor snap, so the snap starts above the placed
		// height.
		if(SetToFloor){
			PosY += 10;
			JabSingleton<PushToFloor>.Instance.SetToFloor( gameObject,0.00001f);
		}
	}
	public virtual void ExplosionInVicinity(Vector3 _ExplosionPosition,float _ExplostionForce,float _ExplotionRadius){
		if (rigidbody != null) {
			// The final argument is the upwards modifier, which also lifts the body as it pushes
			// it away.
			rigidbody.AddExplosionForce (_ExplostionForce, _ExplosionPosition, _ExplotionRadius, 2);
		}
	}
	/// <summary>
	/// Distance to PlayerRoot from the end of the last Update; it starts at int.MaxValue.
	/// </summary>
	protected float m_lastPlayerDistance = int.MaxValue;
	/// <summary>
	/// Subclasses override this to release their own resources around the destroy.
	/// </summary>
	protected virtual void OnOutOfRangeDestroy(){
		Destroy(gameObject);
	}
	protected virtual void Update () {
		// The range test applies only to props the player has passed, so a distant prop that is
		// still ahead survives.
		if(!PlayerBehind){
			if( (Position - JabSingleton<PlayerRoot>.Instance.Position).magnitude > 50 ){
				OnOutOfRangeDestroy();
			}
		}
		m_lastPlayerDistance = (Position - JabSingleton<PlayerRoot>.Instance.Position).magnitude;
	}
	public virtual bool PlayerBehind{
		get{
			if(m_placementPath != null){
				ConnectPath playerPath = JabSingleton<Player>.Instance.Orbit.Path;

				// For example, on the same path a prop at alpha 0.6 with the player at 0.4 gives
				// true, while a player at 0.7 gives false. Equal alphas fall through to the path
				// walks below.
				if(m_placementAlpha >= 0){
					if(playerPath == m_placementPath && m_placementAlpha > JabSingleton<Player>.Instance.Orbit.Alpha){
						return true;
					}else if(JabSingleton<GameManager>.Instance.Connecter.NextPath( m_placementPath ) == playerPath){

						return false;
					}else if(playerPath == m_placementPath && m_placementAlpha < JabSingleton<Player>.Instance.Orbit.Alpha){
						return false;
					}
				}

				//checking next
				{
					// The first walk moves forward from the player's path; reaching the prop's
					// path means the prop lies ahead. The second walk moves forward from the
					// prop's path; reaching the player's path means it lies behind. Each walk
					// stops at a null NextPath.
					ConnectPath pToCheck = playerPath;
					while(pToCheck != null){
						pToCheck = JabSingleton<GameManager>.Instance.Connecter.NextPath(pToCheck);
						if(pToCheck == m_placementPath){
							return true;
						}
					}
					pToCheck = m_placementPath;
					while(pToCheck != null){
						pToCheck = JabSingleton<GameManager>.Instance.Connecter.NextPath(pToCheck);
						if(pToCheck == playerPath){
							return false;
						}
					}
				}



				return false;
			}
			// With no recorded path, the prop counts as ahead when the dot product with the bike's
			// forward is positive.
			Vector3 toProp = Position - JabSingleton<Player>.Instance.Position;
			toProp.Normalize();
			return( Vector3.Dot(toProp, JabSingleton<Player>.Instance.BikeForward.forward) > 0);
		}
	}

	private void RestartGame(JabJect _Obj,object _Data){
		Destroy(gameObject);
	}
}
