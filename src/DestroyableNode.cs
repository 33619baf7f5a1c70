using UnityEngine;
using System.Collections.Generic;

public class DestroyableNode : RoadProp
{
	public EventOccured OnExplosion;
	
	public bool PlayerCanDestroy = true;

	public List<DestroyableNode> Children = new List<DestroyableNode>();
	
	protected override void Update ()
	{
		base.Update ();
		// Once physics takes over, the node is detached so that a moving parent no longer drags
		// it.
		if(rigidbody.isKinematic == false && transform.parent != null)
		{
			transform.parent = null;
		}
	}

	public override void ExplosionInVicinity (Vector3 _ExplosionPosition, float _ExplostionForce, float _ExplotionRadius)
	{
		Rigidize();
		rigidbody.AddExplosionForce(_ExplostionForce, _ExplosionPosition, _ExplotionRadius);
	}
	
	protected override void Start ()
	{
		base.Start ();
		// set up our hirarchy:
		if(rigidbody.GetComponent<FixedJoint>() != null)
		{
			// then I am a child of him:
			rigidbody.GetComponent<FixedJoint>().connectedBody.GetComponent<DestroyableNode>().Children.Add(this);
		}

	}

	public void Rigidize()
	{
		// The kinematic check makes this run once per node and stops loops through the child
		// graph.
		if(rigidbody.isKinematic == true)
		{
			if(OnExplosion!=null) {
				OnExplosion(this, null);
			}
			rigidbody.isKinematic = false;
			transform.parent = null;

			if(Children != null)
				foreach(DestroyableNode node in Children)
					node.Rigidize();

		}
	}

	// this rigidize forces a velocity upon them
	public void Rigidize(Vector3 _Vel)
	{
		// Unlike Rigidize(), this neither raises OnExplosion nor frees the children.
		if (rigidbody.isKinematic == true) {
			rigidbody.isKinematic = false;
			transform.parent = null;
			rigidbody.velocity = _Vel;
			rigidbody.angularVelocity = JabMath.RandomVectorInRange(-35, 35);
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		
		// The connected body can already be gone, so it is checked before this node is taken off
		// its list.
		if(rigidbody.GetComponent<FixedJoint>() != null && rigidbody.GetComponent<FixedJoint>().connectedBody != null) {
			rigidbody.GetComponent<FixedJoint>().connectedBody.GetComponent<DestroyableNode>().Children.Remove(this);
		}
	}
	
	/// <summary>
	/// Blow awaies the node.
	/// </summary>
	/// <param name='_ExplosionPos'>
	/// _ Explosion position.
	/// </param>
	/// <param name='_Force'>
	/// _ Force.
	/// </param>
	/// <param name='_Radius'>
	/// _ Radius.
	/// </param>
	private void BlowAwayNode(Vector3 _ExplosionPos, float _Force, float _Radius)
	{
		//  add explosive effect to any children
		DestroyableNode[] nodes = transform.GetComponentsInChildren<DestroyableNode>();

		// Jointed children are freed first, then direct transform children; the node itself is
		// destroyed last.
		foreach(DestroyableNode d in Children) {
			d.transform.parent = null;	
			d.Rigidize();
			d.rigidbody.AddExplosionForce(_Force, _ExplosionPos, _Radius);
		}
		
		foreach(DestroyableNode d in nodes)
		{
			if(d.transform.parent == transform)
			{
				d.transform.parent = null;	
				d.Rigidize();
				d.rigidbody.AddExplosionForce(_Force, _ExplosionPos, _Radius);
			}
		}
		//blow up self:
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Blow awaies the node.
	/// </summary>
	/// <param name='dir'>
	/// Dir.
	/// </param>
	private void BlowAwayNode(Vector3 dir)
	{
		//  add explosive effect to any children
		DestroyableNode[] nodes = transform.GetComponentsInChildren<DestroyableNode>();
		
		foreach(DestroyableNode d in nodes) {
			d.transform.parent = null;	
			d.Rigidize(dir);
		}
		
		Destroy (gameObject);
	}
	
	public void OnTriggerEnter(Collider _Col)
	{
		if(_Col.name == "Horn") {
		}
	}
}
