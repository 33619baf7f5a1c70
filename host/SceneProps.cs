// The populators and the prefabs they place: props, enemies, the rival, and the bikes.
using UnityEngine;

static partial class Scene
{
	/// <summary>
	/// Shared templates that later builders read (Gib, Zombie, Charger, PileUp and others), so each
	/// must be assigned before any builder that reads it runs.
	/// </summary>
	static GameObject blood, slam;
	static CashWad wad;
	static Zombie zombie;

	/// <summary>
	/// Builds every enemy and prop template, wires them into three populators (track wreckage,
	/// zombie lines, pickups) and hands those to one regulator; the first six calls must come first
	/// because later builders read what they set.
	/// </summary>
	static void Populators()
	{
		// Blood comes first: Gib, Zombie and Charger copy it into their parts.
		blood = Blood();
		// Slam must exist before Ghoul and Charger, which both take it as their ground slam.
		slam = Slam();
		// Wad must exist before Zombie and PileUp, which hold it as cash, and before the pickup
		// list that names it.
		wad = Wad();
		// Zombie must exist before Cardboard, BlockArea, PileUp and the zombie line populator,
		// which all reference this one template.
		zombie = Zombie();
		// One ghoul and one arm are shared: the ghoul goes to the conga line, the ghoul populator
		// and the pile-up; the arm is both a track prop and the misc populator's hand.
		Ghoul ghoul = Ghoul();
		ZombieArm arm = Arm();

		TrackPopulate track = Pop<TrackPopulate>("TrackPopulate", 80);
		track.Rival = Rival();
		track.ZombieCharger = Charger();
		// A size of 0 gives no mesh or collider and a zero placement offset, half of 0.
		GhoulCongo congo = Prop<GhoulCongo>("GhoulCongo", 0, 0, 0);
		congo.GhoulGuy = ghoul;
		RoadWreckage wreck = Wreckage();
		// Road blocks and wreckage; those whose own Place sets their side keep it (DoSideDistance off).
		GhoulPopulate ghouls = Prop<GhoulPopulate>("GhoulPopulate", 0, 0, 0);
		ghouls.GhoulGuy = ghoul;
		ghouls.DoSideDistance = false;
		// The array holds the same wreck template twice, as the pickup list below does with the
		// wad; PileUp is built here, after the charger exists.
		track.Props = new RoadProp[] { wreck, wreck, PileUp(ghoul, track.ZombieCharger), congo, Gargoyle(), arm,
			BlockArea(), CarWreck(), Standing<BoxWreckage>("BoxWreckage", 1.5f, 1.5f, 1.5f, true), LongCar(), Billboard(), HangingSign(), ghouls };

		ZombieStraightLinePopulate zp = Pop<ZombieStraightLinePopulate>("ZombiePopulate", 6);
		zp.ZombieNormal = zombie;
		zp.ZombieCardboard = Cardboard();
		zp.Target = Prop<ZombieLineTarget>("ZombieLineTarget", 0, 0, 0);
		// The only prop is the same template as ZombieNormal.
		zp.Props = new RoadProp[] { zombie };

		MiscPopulate mp = Pop<MiscPopulate>("MiscPopulate", 30);
		mp.ZombieHand = arm;
		mp.Props = new RoadProp[] { wad, wad, Prop<Fuel>("Fuel", 1, 2, 1, true), Crate("ShotgunCrate", ItemCrate.GoodyType.ShotGun), Crate("InvincibleCrate", ItemCrate.GoodyType.Invincibility),
			MailBox(), Prop<BarrierWoodenBreakable>("BarrierWoodenBreakable", 4, 1, 0.3f), Crates() };

		// The regulator only receives references to the three populators built above.
		PopulateRegulator reg = Add<PopulateRegulator>(Root("PopulateRegulator"));
		reg.RoadWreckagePopulate = track;
		reg.ZombiePopulate = zp;
		reg.CratesPopulate = mp;
	}

	/// <summary>
	/// Makes a scene object carrying a PathOrbiter on the road plus the populator; it reads the
	/// road, targetPopulate and playerOrbit fields, so those must be set before Populators runs.
	/// </summary>
	static T Pop<T>(string name, float every) where T : EnemyPopulate
	{
		GameObject g = Root(name);
		Add<PathOrbiter>(g).Connecter = road;
		T p = Add<T>(g);
		p.PopulateTarget = targetPopulate;
		p.PlayerOrbiter = playerOrbit;
		p.PopulateFrequency = every;
		// Fudge is a fifth of the frequency: 80 gives 16, 30 gives 6, 6 gives 1.2.
		p.PopulateFudge = every / 5;
		return p;
	}

	// A prop template with a placeholder mesh and, when sized, a box collider lifted onto the road.
	static T Prop<T>(string name, float sx, float sy, float sz, bool trigger = false) where T : RoadProp
	{
		GameObject g = Prefab(name);
		// Only sx gates the mesh and collider; with sx 0 the other sizes are ignored except sy in
		// the offset.
		if (sx > 0)
		{
			Rend(g, sx, sy, sz);
			Box(g, sx, sy, sz, trigger);
		}
		T p = Add<T>(g);
		// Half the height lifts the box onto the road: Fuel's height 2 gives an offset of 1 up.
		p.PlacementOffset = Vector3.up * sy / 2;
		return p;
	}

	// A prop whose own Place (or the floor snap) sets its root on the road: mesh and collider stand on it.
	static T Standing<T>(string name, float sx, float sy, float sz, bool brick = false, bool trigger = false) where T : RoadProp
	{
		// Needs sx above 0, since the next lines read the BoxCollider and renderer that Prop only
		// adds when sized.
		T p = Prop<T>(name, sx, sy, sz, trigger);
		p.PlacementOffset = Vector3.zero;
		// Instead of lifting the root, the collider and mesh bounds are raised by half the height:
		// 1.5 tall puts their centres at 0.75.
		p.GetComponent<BoxCollider>().center = p.renderer.localBounds.center = Vector3.up * sy / 2;
		// Brick is the same layer Wreckage puts its plain wreck on.
		if (brick) p.gameObject.layer = Layer("Brick");
		return p;
	}

	// A plank on the RunningFloor layer that the bike rides up, pitched up by `rise` degrees toward its far end.
	static GameObject Ramp(string name, Transform p, float y, float z, float length, float rise)
	{
		GameObject r = Go(name, p, 0, y, z);
		r.layer = Layer("RunningFloor");
		// A negative x rotation raises the +z end; rise 0 leaves the plank flat.
		r.transform.localRotation = Quaternion.Euler(-rise, 0, 0);
		Rend(r, 4, 0.3f, length);
		Box(r, 4, 0.3f, length);
		return r;
	}

	// A road block: the ramp (Place tilts it onto the floor layer in a random lane) and the zombie crowd beyond it.
	static CarBlockArea BlockArea()
	{
		CarBlockArea a = Prop<CarBlockArea>("CarBlockArea", 0, 0, 0);
		a.DoSideDistance = false;
		// Built flat with rise 0, centred 8 ahead and 1.65 up; the 8 long plank spans z 4 to 12.
		a.CarRamp = Ramp("CarRamp", a.transform, 1.65f, 8, 8, 0);
		a.ZombieCharacter = zombie;
		return a;
	}

	// A wrecked car with a ramp leaning on its near side.
	static CarWreckage CarWreck()
	{
		CarWreckage w = Standing<CarWreckage>("CarWreckage", 3, 1.5f, 2, true);
		// Centred 3.8 behind the car on its -z side; half of the 6 long plank at 22 degrees lifts
		// the end nearer the car about 1.1 above the centre height of 1.1.
		w.Ramp = Ramp("Ramp", w.transform, 1.1f, -3.8f, 6, 22);
		w.RampPos = w.Ramp.transform;
		return w;
	}

	// The long car's root mesh only gives the blocker's width; the car itself is its rubble, a wreck along the road.
	static LongCar LongCar()
	{
		LongCar c = Prop<LongCar>("LongCar", 0, 0, 0);
		// Prop added nothing at size 0, so this mesh has no box collider and the offset stays
		// zero.
		Rend(c.gameObject, 2, 1.5f, 6);
		c.DoSideDistance = false;
		// The rubble is its own Standing template on the Brick layer, not a child of the car.
		RoadWreckage rubble = Standing<RoadWreckage>("LongCarRubble", 6, 1.5f, 2, true);
		c.RubbleParts = new[] { rubble.gameObject };
		return c;
	}

	static Billboard Billboard()
	{
		Billboard b = Standing<Billboard>("Billboard", 1, 3, 4, true);
		b.DoSideDistance = false;
		// Mesh only, no collider: the ad panel is centred 4 up, just above the 3 tall base.
		Rend(Go("AdComponent", b.transform, 0, 4, 0), 0.2f, 2, 5);
		return b;
	}

	// A sign across the road; bikers hang from it.
	static HangingSign HangingSign()
	{
		HangingSign h = Prop<HangingSign>("HangingSign", 0, 0, 0);
		h.DoSideDistance = false;
		// The 20 wide sign is centred 10 above the root and has no collider.
		Rend(Go("Sign", h.transform, 0, 10, 0), 20, 2, 0.3f);
		// The hanging biker is a separate template that the sign keeps in Hangers, not a child of
		// it.
		GameObject hanger = Prefab("HangingBiker");
		Add<BikerHanging>(hanger);
		Add<HangingBiker>(hanger);
		Rend<SkinnedMeshRenderer>(Go("Mesh", Go("Rope", hanger.transform).transform), 0.6f, 2, 0.4f);
		h.Hangers = new[] { hanger };
		return h;
	}

	static MailBox MailBox()
	{
		MailBox m = Standing<MailBox>("MailBox", 0.5f, 1.2f, 0.5f, false, true);
		// Sized, so the paper gets its own box and an offset of half of 0.05.
		NewsPaper paper = Prop<NewsPaper>("NewsPaper", 0.4f, 0.05f, 0.3f);
		Body(paper.gameObject, false);
		m.Paper = paper;
		return m;
	}

	// A pile of crates on a trigger; what knocks it frees the crates (kinematic bodies) to fall.
	static PileOfCrates Crates()
	{
		PileOfCrates p = Standing<PileOfCrates>("PileOfCrates", 2, 2, 2, false, true);
		for (int i = 0; i < 3; i++)
		{
			// x runs -1, 0, 1 and y is 0.5 + i % 2, so 0.5, 1.5, 0.5: the middle crate sits a
			// level above the outer two.
			GameObject c = Go("Crate" + (i + 1), p.transform, i - 1, 0.5f + (i % 2), 0);
			Rend(c, 0.9f, 0.9f, 0.9f);
			Body(c, true);
		}
		return p;
	}

	static CashWad Wad()
	{
		CashWad w = Prop<CashWad>("CashWad", 1, 1, 0.3f, true);
		Audio(w.gameObject);
		w.OnGrabSFX = Clip("CashGrab");
		// Prop set half of height 1 as the offset; resetting it keeps the wad's root where it is
		// placed.
		w.PlacementOffset = Vector3.zero;
		Sprite(Go("Bill", w.transform), 1, 0.5f);
		return w;
	}

	static ItemCrate Crate(string name, ItemCrate.GoodyType goody)
	{
		ItemCrate c = Prop<ItemCrate>(name, 1, 1, 1, true);
		// The open clip's name is built from the template name, so "ShotgunCrate" loads
		// "ShotgunCrateOpen" at 0.5.
		Audio(c.gameObject, Clip(name + "Open", 0.5f));
		c.Goody = goody;
		c.AutoRotate = true;
		return c;
	}

	static RoadWreckage Wreckage()
	{
		// Unlike Standing, the root is lifted by PlacementOffset, 0.75 for height 1.5, and the
		// renderer bounds are left alone.
		RoadWreckage w = Prop<RoadWreckage>("Wreckage", 3, 1.5f, 2);
		w.gameObject.layer = Layer("Brick");
		w.CreateNavBlocker = true;
		return w;
	}

	static GameObject Blood()
	{
		GameObject b = Prefab("Blood");
		Audio(b);
		Add<BloodEffect>(b).SquishSfx = Clips("Squish", 2);
		return b;
	}

	static Splatter Splat()
	{
		GameObject g = Prefab("Splat");
		Sprite(g, 0.3f, 0.3f);
		Audio(g);
		Splatter s = Add<Splatter>(g);
		s.OnSplat = Clips("Splat", 2);
		s.Thud = Clip("Thud");
		return s;
	}

	static ShotgunTarget Marker()
	{
		GameObject g = Prefab("AimMarker");
		Rend(g, 0.5f, 0.5f, 0.01f);
		return Add<ShotgunTarget>(g);
	}

	// A ground slam: a trail of floor bits that crash a player caught near their centre.
	static GameObject Slam()
	{
		// The bit is its own prefab; the trail on GroundSlam keeps a reference to it.
		GameObject bit = Prefab("SlamBit");
		Add<SphereCollider>(bit).isTrigger = true;
		bit.GetComponent<SphereCollider>().radius = 1.5f;
		Body(bit, true);
		Add<ExplosionBit>(bit);
		Add<DeathTrigger>(bit);
		GameObject s = Prefab("GroundSlam");
		Add<ExplosionTrail>(s).ExplosionTrailBit = bit;
		return s;
	}

	static GameObject Gib(string name)
	{
		GameObject g = Prefab(name);
		Rend(g, 0.4f, 0.4f, 0.4f);
		Box(g, 0.4f, 0.4f, 0.4f, true);
		Body(g, false);
		// Reads blood, so Blood must have run first.
		Add<ZombieBodyPart>(g).BloodEffect = blood;
		return g;
	}

	static GameObject ZombieModel(string name)
	{
		GameObject m = Prefab(name);
		Anim(m, "death", "attack1", "idle1:2*", "walk1*", "walk2*");
		// The placeholder mesh is centred 1 up, so the 2 tall body stands on the root.
		Rend<SkinnedMeshRenderer>(Go("Mesh", m.transform, 0, 1, 0), 0.8f, 2, 0.5f);
		return m;
	}

	static Zombie Zombie()
	{
		Zombie z = Prop<Zombie>("Zombie", 1, 2, 1, true);
		// Like Standing, but only the box moves: its centre goes up 1, half of the height 2, while
		// the renderer bounds stay put.
		z.PlacementOffset = Vector3.zero;
		z.GetComponent<BoxCollider>().center = Vector3.up;
		Body(z.gameObject, true);
		Audio(z.gameObject);
		z.Hit = Clip("ZombieHit");
		z.Cash = wad;
		z.Blood = blood;
		// Each Gib call builds a fresh template, so the five part templates belong to this zombie
		// alone.
		z.MaleZombieHead = Gib("MaleHead");
		z.FemaleZombieHead = Gib("FemaleHead");
		z.MaleZombieTorso = Gib("MaleTorso");
		z.FemaleZombieTorso = Gib("FemaleTorso");
		z.ZombieArm = Gib("ZombieArmGib");
		z.MaleZombieModels = new[] { ZombieModel("MaleZombie") };
		z.FemaleZombieModels = new[] { ZombieModel("FemaleZombie") };
		return z;
	}

	/// <summary>
	/// Called twice, for the zombie line populator and the pile-up, each call making a separate
	/// template over the shared zombie.
	/// </summary>
	static ZombieCardboard Cardboard()
	{
		ZombieCardboard z = Prop<ZombieCardboard>("CardboardZombie", 1, 2, 0.2f, true);
		z.ZombiePrefab = zombie;
		for (int i = 0; i < 2; i++)
		{
			// Two 1 tall pieces centred at 0.5 and 1.5 stack into the 2 tall cardboard.
			GameObject piece = Go("Piece" + (i + 1), z.transform, 0, 0.5f + i, 0);
			Rend(piece, 1, 1, 0.1f);
			Box(piece, 1, 1, 0.1f, true);
			Body(piece, true);
			Add<DestroyableNode>(piece);
		}
		return z;
	}

	static Ghoul Ghoul()
	{
		Ghoul g = Prop<Ghoul>("Ghoul", 1.5f, 2, 1.5f, true);
		Body(g.gameObject, true);
		Anim(g.gameObject, "strafe_right*", "strafe_left*", "attack1");
		g.GroundSlam = slam;
		return g;
	}

	static Gargoyle Gargoyle()
	{
		// Zero size; the visible mesh and the trigger live on children.
		Gargoyle g = Prop<Gargoyle>("Gargoyle", 0, 0, 0);
		Add<PathOrbiter>(g.gameObject);
		GameObject body = Go("GargoyleBody", g.transform);
		Anim(body, "land:0.5", "takeoff:0.5", "run*", "eat*", "flyingfast*", "flyglide*");
		Rend<SkinnedMeshRenderer>(Go("Mesh", body.transform, 0, 1, 0), 2, 2, 2);
		GameObject claws = Go("Claws", body.transform, 0, 1, 0);
		Box(claws, 2, 2, 2, true);
		Body(claws, true);
		Add<JabParentCollisionInform>(claws);
		Add<GargoyleBody>(body);
		return g;
	}

	static Charger Charger()
	{
		GameObject g = Prefab("Charger");
		// The aim point sits 2 up on the 3 tall mesh and carries blood for shotgun hits.
		Add<ParentShotGunHitInform>(Go("AimPoint", g.transform, 0, 2, 0)).BloodEffect = blood;
		Add<PathOrbiter>(g);
		Charger c = Add<Charger>(g);
		GameObject model = Go("ChargerModel", g.transform);
		c.Anim = Anim(model, "run*", "attack1", "idle3*", "hitreaction:0.5");
		Rend<SkinnedMeshRenderer>(model, 1.5f, 3, 1);
		// Head, neck and clavicles hang under UpperBody, which is 1.5 up; the clavicles sit 0.5 to
		// either side.
		c.UpperBody = Go("UpperBody", model.transform, 0, 1.5f, 0).transform;
		c.Head = Go("Head", c.UpperBody, 0, 1, 0).transform;
		c.Kneck = Go("Neck", c.UpperBody, 0, 0.8f, 0).transform;
		c.ClavicalL = Go("ClavicleL", c.UpperBody, 0.5f, 0.7f, 0).transform;
		c.ClavicalR = Go("ClavicleR", c.UpperBody, -0.5f, 0.7f, 0).transform;
		c.LeftLeg = Go("LeftLeg", model.transform, 0.3f, 0.5f, 0).transform;
		c.RightLeft = Go("RightLeg", model.transform, -0.3f, 0.5f, 0).transform;
		// The model faces along the path while it runs back at the player: its fists reach toward -z.
		GameObject hit = Go("Fists", model.transform, 0, 1, -1);
		Box(hit, 3, 3, 3, true);
		Body(hit, true);
		Add<JabParentCollisionInform>(hit);
		c.GroundSlam = slam;
		return c;
	}

	static CarPileUpCharger PileUp(Ghoul ghoul, Charger charger)
	{
		CarPileUpCharger p = Prop<CarPileUpCharger>("CarPileUp", 0, 0, 0);
		// The 6 wide cars block is centred 3 to the root's -x side, spanning x -6 to 0.
		Rend(Go("Cars", p.transform, -3, 1, 0), 6, 2, 4);
		p.FreeSideDistance = 3;
		p.Cash = wad;
		p.ZombieGuy = zombie;
		// A new cardboard template and, below, a new mace crate are made just for the pile-up.
		p.CardboardZombieGuy = Cardboard();
		p.GhoulGuy = ghoul;
		p.MaceGoody = Crate("MaceCrate", ItemCrate.GoodyType.Mace);
		p.ZombieCharger = charger;
		return p;
	}

	static ZombieArm Arm()
	{
		ZombieArm a = Prop<ZombieArm>("ZombieArm", 1, 2, 1, true);
		Body(a.gameObject, true);
		Anim(a.gameObject, "grab1", "grab2pingpong~");
		GameObject grab = Go("Grab", a.transform, 0, 1, 0);
		// The grab box, 3 wide and centred 1 up, reaches wider than the arm's own 1 wide box.
		Box(grab, 3, 2, 2, true);
		a.Colliders = new[] { Add<JabParentCollisionInform>(grab) };
		return a;
	}

	static JabParentCollisionInform Area(string name, Transform p, float x, float y, float z, float sx, float sy, float sz)
	{
		GameObject g = Go(name, p, x, y, z);
		Box(g, sx, sy, sz, true);
		return Add<JabParentCollisionInform>(g);
	}

	// A rider's ragdoll: kinematic bones under BipRoot until a crash frees them.
	static BikerRagdoll Ragdoll(Transform p)
	{
		// The ragdoll is a child of p, 1 up, so it moves with the bike until MakeRagdoll frees it.
		GameObject r = Go("BipRagdoll", p, 0, 1, 0);
		BikerRagdoll rd = Add<BikerRagdoll>(r);
		// This timer sits on the same object as the ragdoll; Bike reads it back as CollideTimer.
		Add<BikerRagdollTempNoCollision>(r);
		GameObject pelvis = Go("Bip01", r.transform);
		Limb(pelvis, 0.4f);
		Limb(Go("Bip01 Head", pelvis.transform, 0, 0.7f, 0), 0.3f);
		Limb(Go("Bip01 L Arm", pelvis.transform, 0.4f, 0.4f, 0), 0.2f);
		Limb(Go("Bip01 R Arm", pelvis.transform, -0.4f, 0.4f, 0), 0.2f);
		// Only the pelvis is BipRoot; head and arms are its children, so a search under it finds
		// all four limbs.
		rd.BipRoot = pelvis.transform;
		return rd;
	}

	static void Limb(GameObject g, float s)
	{
		// All four limbs go on the ragdoll layer with kinematic bodies.
		g.layer = Layer("RagdollLayer");
		Box(g, s, s, s);
		Body(g, true);
		Add<PlayerLimb>(g);
	}

	static PlayerBike Bike(string name, bool sport)
	{
		GameObject b = Prefab(name);
		b.layer = Layer("Player");
		Body(b, true);
		PlayerBike pb = Add<PlayerBike>(b);
		pb.IsSportBike = sport;
		Transform t = b.transform;
		// The bike sits turned 180 degrees under BikeForward: its local -z is the way it rides.
		pb.FrontArea = Area("Front", t, 0, 0.5f, -2.5f, 1.5f, 1.5f, 2);
		// Side areas hug the bike (0.3 to 0.9 out): the rival can come within kick reach (2) and the kick hint's 1.5.
		pb.LeftArea = Area("Left", t, 0.6f, 0.5f, 0, 0.6f, 1.5f, 3);
		pb.RightArea = Area("Right", t, -0.6f, 0.5f, 0, 0.6f, 1.5f, 3);
		// The horn area is centred 3 along -z, the riding direction, reaching out ahead of the
		// front area.
		pb.ChargeHorn = Area("Horn", t, 0, 0.5f, -3, 2.5f, 2, 2);
		// The squisher sits 0.6 below the root, 2 wide and 3 long.
		pb.Squisher = Area("Squisher", t, 0, -0.6f, 0, 2, 1, 3);
		Box(Go("Bike", t), 0.6f, 1, 2, true);
		GameObject model = Go("BikeModel", t);
		pb.BikeAnim = Anim(model, "drive*", "drive-act-2", "wheeliestart:0.6", "wheelieduring*", "wheelieend:0.5",
			"left!", "right!", "swingleft:0.8", "swingright:0.8", "kickleft:0.8", "kickright:0.8");
		pb.BikerBody = Rend<SkinnedMeshRenderer>(Go("Biker", model.transform, 0, 1, 0), 0.6f, 1, 0.4f);
		pb.Motorcycle = Rend<SkinnedMeshRenderer>(Go("Motorcycle", model.transform), 0.6f, 1, 2);
		pb.Ragdoll = Ragdoll(t);
		pb.CollideTimer = pb.Ragdoll.GetComponent<BikerRagdollTempNoCollision>();
		return pb;
	}

	static GameObject Rival()
	{
		GameObject root = Prefab("Rival");
		// The orbiter lives on a sibling of the bike; the bike's PathOrbitController is handed it
		// as Orbiter.
		GameObject orb = Go("RivalOrbit", root.transform);
		PathOrbiter o = Add<PathOrbiter>(orb);
		Add<SetConnecterToPlayer>(orb);
		GameObject rb = Go("RivalBike", root.transform);
		rb.layer = Layer("Rival");
		CharacterController cc = Add<CharacterController>(rb);
		cc.height = 2;
		cc.radius = 0.5f;
		Box(rb, 1, 1.5f, 2.5f, true);
		Audio(rb);
		PathOrbitController pc = Add<PathOrbitController>(rb);
		pc.Orbiter = o;
		Add<GravityControlFaller>(rb);
		RivalBike bike = Add<RivalBike>(rb);
		Transform t = rb.transform;
		// Only the rider's body is on the Rival layer: the player's side areas see it, not these triggers.
		Area("Left", t, 0.6f, 0.5f, 0, 0.6f, 1.5f, 3).gameObject.layer = 0;
		Area("Right", t, -0.6f, 0.5f, 0, 0.6f, 1.5f, 3).gameObject.layer = 0;
		Area("Front", t, 0, 0.5f, -2.5f, 1.5f, 1.5f, 2).gameObject.layer = 0;
		GameObject boot = Go("Boot", t, 0, 1, 0);
		boot.layer = 0;
		Rend(boot, 1, 1, 1);
		// Box's return value is kept as the boot's collider reference: 1.5 per side around a
		// centre 1 up.
		bike.Boot = Box(boot, 1.5f, 1.5f, 1.5f, true);
		Add<RivalBoot>(boot).ObjectCamera = gameCam;
		GameObject model = Go("RivalModel", t);
		bike.Bike = Anim(model, "drive*", "drive-act-1:2", "kickleft", "kickright");
		bike.BikeRender = Rend<SkinnedMeshRenderer>(Go("RivalMotorcycle", model.transform), 0.6f, 1, 2);
		// The head mount is 2 up and 2 toward -z, pitched down 10 degrees.
		GameObject head = Go("HeadCam", model.transform, 0, 2, -2);
		head.transform.localRotation = Quaternion.Euler(10, 0, 0);
		Add<RivalHeadCam>(head);
		bike.RagDoll = Ragdoll(t);
		// The ragdoll gets its own audio source, for the floor hit and ouch clips set on
		// RivalBipDestroy.
		Audio(bike.RagDoll.gameObject);
		RivalBipDestroy bip = Add<RivalBipDestroy>(bike.RagDoll.gameObject);
		bip.FloorHitSFX = Clips("FloorHit", 2);
		bip.HitReactionSFX = Clips("Ouch", 2);
		// The wreck is a separate template, not a child of the rival.
		bike.Exploder = Exploder();
		return root;
	}

	static BikeExploder Exploder()
	{
		GameObject e = Prefab("BikeWreck");
		for (int i = 0; i < 3; i++)
		{
			// Parts lie along z at -1, 0 and 1, each 0.5 up.
			GameObject part = Go("BikePart" + (i + 1), e.transform, 0, 0.5f, i - 1);
			Rend(part, 0.6f, 0.6f, 0.6f);
			Box(part, 0.6f, 0.6f, 0.6f, true);
			Body(part, false);
			Add<BikePart>(part);
		}
		return Add<BikeExploder>(e);
	}

	static Milestone Milestone()
	{
		GameObject g = Prefab("Milestone");
		Rend(g, 2, 3, 0.2f);
		Add<PathOrbiter>(g);
		Milestone m = Add<Milestone>(g);
		// The text mesh starts empty, 3 up.
		m.TextMesh = Text("Sign", g.transform, 0, 3, "", 0);
		return m;
	}
}
