/*
 * Simulates a ball's height py under gravity, with a spring pushing it back up while it sits below
 * ground. The result is shown as object position plus a MegaStretch squash. FixedUpdate integrates
 * the height. Update keeps the object at or above ground and sets the stretch amount to the depth
 * below ground divided by radius. The modifier object is switched off while there is no squash.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class BallBounce : MonoBehaviour {
	
	public float radius = 1.0f;
	public float spring = 10.0f;
	public float py = 1.0f;
	public float mass = 1.0f;
	public float ground;
	public float vel;
	public float timescale = 1.0f;
	
	private MegaStretch mod;
    private MegaModifyObject modobj;
	
	
	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime * timescale;
		float force = -9.81f;
	
		// The spring acts only below ground. For example, with spring 10, mass 1, ground 0 and py
		// -0.2, it adds 2.
		if(py < ground)
		{
			force += spring * (ground - py) / mass;
		}
		
		vel += force * dt;
		py += vel * dt;
	}
	
	void Update()
	{
		
		if(!mod)
        {
			mod = GetComponent<MegaStretch>();
            modobj = GetComponent<MegaModifyObject>();
        }
		if(mod)
        {
			
			Vector3 p = transform.position;
			
			// The depth below ground is never positive. For example, py -0.2 with ground 0
			// and radius 1 gives an amount of -0.2.
			float depth = py - ground;
			if(depth > 0.0f)
				depth = 0.0f;
			
			float height = py;

            if(height < ground)
                height = ground;
			
			// The old amount is checked before it is overwritten. The frame in which the ball
			// leaves the ground therefore still runs the modifier with amount 0 to restore the
			// mesh, and only then is the modifier switched off.
			if(mod.amount == 0.0f && depth == 0.0f)
				modobj.enabled = false;
			else
				modobj.enabled = true;
			
			mod.amount = depth / radius;
			
			p.y = height;
			
			transform.position = p;
		}
	}
}
