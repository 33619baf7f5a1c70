using UnityEngine;

/// <summary>
/// Root of a bike prefab: the parts Player.ResynchPlayer takes over when the bike is made.
/// </summary>
public class PlayerBike : JabJect
{
	public JabParentCollisionInform FrontArea;
	public JabParentCollisionInform LeftArea;
	public JabParentCollisionInform RightArea;
	public JabParentCollisionInform ChargeHorn;
	public JabParentCollisionInform Squisher;
	public BikerRagdoll Ragdoll;
	public BikerRagdollTempNoCollision CollideTimer;
	public Animation BikeAnim;
	public Renderer BikerBody;
	public Renderer Motorcycle;
	public bool IsSportBike;
}
