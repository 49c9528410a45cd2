/*
 * Builds the battle scene in code. Build first makes the shared effect prefabs and stores them in
 * static fields. It then makes the camera and its follow target, then the drone wired to that
 * camera for its HUD, and then the arena with spawners, enemy prefabs and markers. The gun, enemy
 * and barrier builders copy those static fields, so Build has to set them before it calls Drone or
 * Arena. Each prefab goes through Engine.Prefab only after its children and script fields are set.
 * Small helpers keep each builder to one placeholder object per part.
 */
using UnityEngine;

/// <summary>
/// Scene "main", the battle: a floor on layer 8 from x -30 to 30 and z -47 to 3 with a solid rim, "bounds"
/// trigger walls along its edges with the six spawners inside them, the drone in the middle and a camera
/// looking down on it. Projectiles fly along their own x axis, so every muzzle is turned to point that axis
/// forward.
/// </summary>
public static class Battle
{
	/// <summary>
	/// These hold null until the first lines of Build set them. Drone, the gun and enemy builders,
	/// FlyingBot and the pillar all read them, so Build must run them first.
	/// </summary>
	static GameObject spark, laserSpark, explosion, wreck;

	/// <summary>
	/// The order matters. Effects come first because later builders store them. Camera runs before
	/// Drone because Drone needs the camera's transform for the HUD and the camera's SetTargetPos,
	/// which it points at a child of the drone.
	/// </summary>
	public static void Build()
	{
		spark = Effect("spark", 0.3f);
		laserSpark = Effect("laserSpark", 0.3f);
		explosion = Explosion("explosion");
		wreck = Wreck("wreck");
		GameObject camera = Camera();
		// The SetTargetPos is reached through the camController that Camera just added; its
		// targetTrans is the TargetPos object made there.
		Drone(camera, camera.GetComponent<camController>().targetTrans.GetComponent<SetTargetPos>());
		Arena();
	}

	/// <summary>
	/// This forwards to Scenes.Make. Coordinates are local to parent, or world coordinates when
	/// parent is null.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		return Scenes.Make(name, parent, x, y, z);
	}

	/// <summary>
	/// A trigger collider only reports overlaps, while a non-trigger one blocks. Bullets, walls,
	/// enemies and the pillar pass true; the floor and rim pass false.
	/// </summary>
	static Collider Box(GameObject target, float x, float y, float z, bool trigger)
	{
		Collider box = target.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Paint gives each object its own new Material, so setting _TintColor to half-grey at half
	/// alpha changes only this object.
	/// </summary>
	static Renderer Tinted(GameObject target, string material)
	{
		Renderer tinted = Scenes.Paint(target, material);
		tinted.sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
		return tinted;
	}

	/// <summary>A point on the parent whose x axis looks along the parent's forward.</summary>
	static Transform Muzzle(Transform parent, float x, float y, float z)
	{
		Transform muzzle = Make("muzzle", parent, x, y, z).transform;
		// A -90 turn about y swings the local x axis (1,0,0) onto (0,0,1), the parent's forward.
		// Anything that flies along its own x from here therefore leaves straight ahead.
		muzzle.localRotation = Quaternion.Euler(0, -90, 0);
		return muzzle;
	}

	static AudioClip[] Sounds(string first, string second)
	{
		// This always returns two clips of 0.3 seconds each, in the order passed.
		return new[] { Scenes.Clip(first, 0.3f), Scenes.Clip(second, 0.3f) };
	}

	static Animation Clips(GameObject target, params string[] names)
	{
		// Each named clip is added with length 1; Spider passes three names and Walker four.
		Animation clips = target.AddComponent<Animation>();
		foreach (string name in names)
			clips.AddClip(name, 1);
		return clips;
	}

	/// <summary>
	/// Used for the two spark prefabs with seconds 0.3. The object keeps the tinted material under
	/// its own name, and destroyDel's del takes the seconds.
	/// </summary>
	static GameObject Effect(string name, float seconds)
	{
		GameObject effect = new GameObject(name);
		Tinted(effect, name);
		effect.AddComponent<destroyDel>().del = seconds;
		return Engine.Prefab(effect);
	}

	/// <summary>A blast with its sound at a random pitch and pieces thrown apart.</summary>
	static GameObject Explosion(string name)
	{
		GameObject blast = new GameObject(name);
		// The boom clip lasts 1 second; randomPitchAwake gets a pitch range from 0.8 to 1.2.
		blast.AddComponent<AudioSource>().clip = Scenes.Clip("boom", 1);
		blast.AddComponent<randomPitchAwake>().randomRange = new Vector2(0.8f, 1.2f);
		// The timer gets del 2, af on and f of (0, 200, 0), straight up.
		destroyDel timer = blast.AddComponent<destroyDel>();
		timer.del = 2;
		timer.af = true;
		timer.f = new Vector3(0, 200, 0);
		// Three pieces all start at the blast's origin. Each has a Rigidbody and constantVelocity,
		// so each moves on its own.
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = Make("piece", blast.transform, 0, 0, 0);
			Scenes.Paint(piece, "piece");
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<constantVelocity>();
		}
		return Engine.Prefab(blast);
	}

	/// <summary>Debris pushed and spun, left lying for a while.</summary>
	static GameObject Wreck(string name)
	{
		GameObject debris = new GameObject(name);
		// forceTorqueChildren sits on the root with del 3, f (100, 200, 100) and t 50 on each
		// axis. The four pieces made below are its children, and each has a Rigidbody.
		forceTorqueChildren push = debris.AddComponent<forceTorqueChildren>();
		push.del = 3;
		push.f = new Vector3(100, 200, 100);
		push.t = new Vector3(50, 50, 50);
		for (int i = 0; i < 4; i++)
		{
			GameObject piece = Make("piece", debris.transform, 0, 0, 0);
			Scenes.Paint(piece, "piece");
			piece.AddComponent<Rigidbody>();
		}
		return Engine.Prefab(debris);
	}

	/// <summary>
	/// Turns a tagged, painted 0.3 cube trigger into a balaBasica prefab with timeDestroy 2. Speeds
	/// passed in are 30 for cannons, 25 for the shotgun, 40 for lasers and 12 for enemy bullets.
	/// </summary>
	static GameObject Bullet(string name, string tag, float speed)
	{
		GameObject bullet = new GameObject(name);
		// The tag is what sets the bullet kinds apart. Drone guns pass their gun name, and enemies
		// pass "danoBasico" or "danoMedio".
		bullet.tag = tag;
		Scenes.Paint(bullet, name);
		Box(bullet, 0.3f, 0.3f, 0.3f, true);
		balaBasica flight = bullet.AddComponent<balaBasica>();
		flight.speedMove = speed;
		flight.timeDestroy = 2;
		return Engine.Prefab(bullet);
	}

	static GameObject Camera()
	{
		GameObject camera = Scenes.MainCamera();
		// The camera sits 20 up and turns 90 about x, so it looks straight down on the floor.
		camera.transform.position = new Vector3(0, 20, -14);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camController follow = camera.AddComponent<camController>();
		follow.flashMesh = Scenes.Flash(camera.transform);
		// The view target starts over the drone's spawn at (0, 2, -22). Drone later gives its
		// SetTargetPos a child 18 above the drone body.
		GameObject view = Make("TargetPos", null, 0, 20, -22);
		view.AddComponent<SetTargetPos>();
		follow.targetTrans = view.transform;
		GameObject dust = Make("dust", null, 0, 1, -22);
		// Stage sits at the origin with no rotation, so dust ends at (0, 1, -22) whether parenting
		// keeps its world or its local position.
		dust.transform.parent = Make("stage", null, 0, 0, 0).transform;
		dust.AddComponent<ParticleEmitter>();
		// The layerhieght field is set to 15.
		dust.AddComponent<ParticleLayer>().layerhieght = 15;
		return camera;
	}

	/// <summary>The drone, its six slots, the guns by id, and the HUD it drives on the camera.</summary>
	static void Drone(GameObject camera, SetTargetPos view)
	{
		// The drone starts in the middle of the floor, 2 above its top face at y 0.
		GameObject body = Make("drone", null, 0, 2, -22);
		body.tag = "Player";
		dronePlayer drone = body.AddComponent<dronePlayer>();
		// The CharacterController is added before it is sized, and dronePlayer keeps it in cont.
		drone.cont = body.AddComponent<CharacterController>();
		drone.cont.size = new Vector3(1.5f, 1.5f, 1.5f);
		drone.droneRenderer = Scenes.Paint(body, "drone");
		drone.speedRot = 10;
		view.targetTrans = Make("view point", body.transform, 0, 18, 0).transform;
		// moveTransform is a root object, not a child of the drone. Its -90 yaw points its x axis
		// along world +z, the same way Muzzle does.
		drone.moveTransform = Make("move", null, 0, 0, 0).transform;
		drone.moveTransform.rotation = Quaternion.Euler(0, -90, 0);
		drone.escudoTransform = Make("shield", body.transform, 0, 0, 0).transform;
		// The shield starts inactive.
		drone.escudoTransform.gameObject.active = false;
		drone.slots = new Transform[6];
		// These are the x offsets of the six slots, all at height 0.5. Slots 0 and 1 are centred,
		// and slot 1 sits 0.4 back at z -0.4. The rest pair off, so slot 4 is at (-0.8, 0.5, 0)
		// and slot 5 at (0.8, 0.5, 0).
		float[] across = { 0, 0, -0.4f, 0.4f, -0.8f, 0.8f };
		for (int i = 0; i < 6; i++)
			drone.slots[i] = Make("slot" + i, body.transform, across[i], 0.5f, i == 1 ? -0.4f : 0).transform;
		// The weapons array is indexed by gun id, in the same order as Hangar.guns.
		drone.weapons = Guns();
		// Two music loops of 120 seconds each.
		drone.coletaneaLoops = new[] { Scenes.Clip("loop 1", 120), Scenes.Clip("loop 2", 120) };
		drone.armorMaterial = new[] { new Material { name = "armor 1" }, new Material { name = "armor 2" } };
		drone.iconMaterials = new[] { new Material { name = "armor icon 1" }, new Material { name = "armor icon 2" } };
		// The wreck and the spark must already be built, because their values are copied here.
		drone.exploPrefab = wreck;
		drone.danoPrefab = spark;
		Hud(drone, camera.transform);
	}

	static void Hud(dronePlayer drone, Transform camera)
	{
		// The damage flash is a quad 1 unit in front of the camera. Its alpha is 0, so it starts
		// invisible.
		drone.flashMesh = Scenes.Paint(Make("damage flash", camera, 0, 0, 1), "damage flash");
		drone.flashMesh.sharedMaterial.color = new Color(1, 1, 1, 0);
		// Every HUD piece is a child of the camera. The bars sit at x -6, each with its text half
		// a unit below.
		drone.pivotEner = Make("energy bar", camera, -6, 4, 2).transform;
		drone.enerText = Scenes.Text("energy", camera, -6, 3.5f, "");
		drone.pivotShield = Make("shield bar", camera, -6, 3, 2).transform;
		drone.shieldText = Scenes.Text("shield time", camera, -6, 2.5f, "");
		drone.iconRenderer = Scenes.Paint(Make("armor icon", camera, -7, 3, 2), "armor icon");
		drone.iconStateWeapon = new Renderer[6];
		drone.iconSlots = new Renderer[6];
		for (int i = 0; i < 6; i++)
		{
			// Six slot icons run from x -3 to 2, each with its readiness icon 0.5 below.
			drone.iconSlots[i] = Scenes.Paint(Make("slot icon", camera, i - 3, -4, 2), "slot icon");
			drone.iconStateWeapon[i] = Scenes.Paint(Make("ready", camera, i - 3, -4.5f, 2), "ready");
		}
		drone.textureIcons = new Texture[8];
		// One blank texture per gun id, named from Hangar.guns, so index i here matches
		// weapons[i].
		for (int i = 0; i < 8; i++)
			drone.textureIcons[i] = Scenes.Picture(Hangar.guns[i]);
		GameObject wave = Make("wave", camera, 0, 0, 4);
		drone.waveClear1 = Scenes.Text("wave", wave.transform, 0, 0.5f, "");
		// The shadow text is offset 0.05 right and 0.05 down from the wave text.
		drone.waveClear2 = Scenes.Text("wave shadow", wave.transform, 0.05f, 0.45f, "");
		drone.objPause = Make("pause", camera, 0, 0, 3);
		Scenes.Text("paused", drone.objPause.transform, 0, 0, "PAUSED");
		// This deactivates the pause object together with its PAUSED text, so both start hidden.
		drone.objPause.SetActiveRecursively(false);
		// endObj sits 20 units below the view centre on the camera's local y.
		drone.endObj = Make("wave end", camera, 0, -20, 8);
		drone.totalXp = Scenes.Text("total xp", drone.endObj.transform, 0, 0.5f, "");
		drone.dronesDestroyed = Scenes.Text("destroyed", drone.endObj.transform, 0, -0.5f, "");
	}

	/// <summary>A gun's copy, its sounds, its flash and its readiness icon come from the drone at Start.</summary>
	static GameObject Gun(string name, GameObject flash)
	{
		// This is not made into a prefab here. Callers add their weapon script to the returned
		// object and call Engine.Prefab themselves. The flash is parented first so it is part of
		// that prefab.
		GameObject gun = new GameObject(name);
		Scenes.Paint(gun, name);
		gun.AddComponent<AudioSource>();
		if (flash != null)
			flash.transform.parent = gun.transform;
		return gun;
	}

	static GameObject Flash()
	{
		GameObject flash = new GameObject("flash");
		Tinted(flash, "muzzle flash");
		flash.AddComponent<Light>();
		// flash.light returns the Light added just above, so the flash must be made before luz is
		// read. The light fades with veloxFadeLuz 8, and the flash with veloxFade 4.
		flashGun light = flash.AddComponent<flashGun>();
		light.luz = flash.light;
		light.luzIntensity = 2;
		light.veloxFade = 4;
		light.veloxFadeLuz = 8;
		return flash;
	}

	static GameObject Cannon(string name, string animate)
	{
		GameObject flash = Flash();
		GameObject gun = Gun(name, flash);
		basicCannon cannon = gun.AddComponent<basicCannon>();
		cannon.flashObj = flash;
		// The bullet's tag is the gun name, so a hit carries which gun fired it.
		cannon.bala = Bullet("bala " + name, name, 30);
		cannon.soms = Sounds("shot", "reload");
		cannon.positBala = Muzzle(gun.transform, 0, 0, 1);
		cannon.animate = animate;
		// An empty animate string means no Animation component. basicCannon and superCannon get
		// "recoil", and smg gets none.
		if (animate != "")
			Clips(gun, animate);
		return Engine.Prefab(gun);
	}

	static GameObject Shotgun()
	{
		GameObject flash = Flash();
		GameObject gun = Gun("shotgun", flash);
		shotgun shells = gun.AddComponent<shotgun>();
		shells.flashObj = flash;
		shells.bala = Bullet("bala shotgun", "shotgun", 25);
		shells.soms = Sounds("blast", "reload");
		shells.positBala = Muzzle(gun.transform, 0, 0, 1);
		// The rndRotBullet field is set to 10.
		shells.rndRotBullet = 10;
		shells.animate = "";
		return Engine.Prefab(gun);
	}

	static GameObject Rockets()
	{
		GameObject gun = Gun("rocketLauncher", null);
		rocketLauncher launcher = gun.AddComponent<rocketLauncher>();
		launcher.soms = Sounds("launch", "reload");
		// Two muzzles 0.3 to each side of centre, 1 ahead.
		launcher.positBala = new[] { Muzzle(gun.transform, -0.3f, 0, 1), Muzzle(gun.transform, 0.3f, 0, 1) };
		// Rockets use forcaRecuo -2; rbemp uses -4.
		launcher.forcaRecuo = -2;
		GameObject rocket = new GameObject("rocket");
		Scenes.Paint(rocket, "rocket");
		Box(rocket, 0.4f, 0.4f, 0.4f, true);
		balaFoguete flight = rocket.AddComponent<balaFoguete>();
		flight.speedMove = 20;
		flight.timeDestroy = 3;
		// explosion is set by Build before Drone calls Guns.
		flight.explo = explosion;
		// The trail sits 0.5 behind the rocket on its own x axis, since rockets fly along x.
		flight.particlesObjs = new[] { Make("trail", rocket.transform, -0.5f, 0, 0).AddComponent<ParticleEmitter>() };
		launcher.bala = Engine.Prefab(rocket);
		return Engine.Prefab(gun);
	}

	static GameObject Laser(string name, int barrels)
	{
		GameObject flash = Flash();
		GameObject gun = Gun(name, flash);
		triLaser laser = gun.AddComponent<triLaser>();
		laser.flashObj = flash;
		laser.bala = Bullet("bala " + name, name, 40);
		// The cheap bullet has the same tag and speed as the full one.
		laser.balaCheap = Bullet("cheap " + name, name, 40);
		laser.soms = Sounds("beam", "reload");
		laser.positBala = new Transform[barrels];
		for (int i = 0; i < barrels; i++)
			laser.positBala[i] = Muzzle(gun.transform, (i - (barrels - 1) / 2f) * 0.3f, 0, 1);
		laser.animate = "";
		return Engine.Prefab(gun);
	}

	/// <summary>rbemp charges a ball that spins two levels above it, then fires the plasma ball.</summary>
	static GameObject Plasma()
	{
		GameObject gun = Gun("rbemp", null);
		rbemp charge = gun.AddComponent<rbemp>();
		charge.soms = Sounds("charge", "release");
		charge.positBala = Muzzle(gun.transform, 0, 0, 1);
		charge.veloxFade = 1;
		charge.forcaRecuo = -4;
		GameObject spinner = Make("spinner", gun.transform, 0, 0, 0.5f);
		GameObject holder = Make("holder", spinner.transform, 0, 0, 0);
		// The chain is spinner, holder, then fake ball. The ball's renderer is disabled, so it
		// starts hidden.
		charge.fakeBall = Make("fake ball", holder.transform, 0, 0, 0);
		Tinted(charge.fakeBall, "plasma").enabled = false;
		GameObject fire = new GameObject("plasma fire");
		Tinted(fire, "plasma fire");
		// The muzzle fire gets del 0.5 and the field del 1.
		fire.AddComponent<destroyDel>().del = 0.5f;
		charge.fogoTiro = Engine.Prefab(fire);
		GameObject field = new GameObject("plasma field");
		Tinted(field, "plasma field");
		plasmaField wave = field.AddComponent<plasmaField>();
		wave.luz = field.AddComponent<Light>();
		wave.veloxFade = 0.5f;
		wave.veloxFadeLuz = 1;
		// veloxScale is 10 on every axis.
		wave.veloxScale = new Vector3(10, 10, 10);
		field.AddComponent<destroyDel>().del = 1;
		GameObject ball = new GameObject("plasmaBall");
		Tinted(ball, "plasma ball");
		Box(ball, 1, 1, 1, true);
		Clips(ball, "raios");
		plasmaBall flight = ball.AddComponent<plasmaBall>();
		flight.speedMove = 15;
		flight.timeDestroy = 4;
		flight.speedAnim = 1;
		// The field prefab is made before the ball because the ball stores it as its explo.
		flight.explo = Engine.Prefab(field);
		charge.bala = Engine.Prefab(ball);
		return Engine.Prefab(gun);
	}

	/// <summary>By id: 0 basicCannon, 1 smg, 2 shotgun, 3 superCannon, 4 rocketLauncher, 5 laser, 6 triLaser, 7 rbemp.</summary>
	static GameObject[] Guns()
	{
		// Array position is the gun id. The two laser entries differ only by barrel count, 1 or 3.
		return new[] { Cannon("basicCannon", "recoil"), Cannon("smg", ""), Shotgun(), Cannon("superCannon", "recoil"), Rockets(), Laser("laser", 1), Laser("triLaser", 3), Plasma() };
	}

	/// <summary>
	/// A trigger 4 tall centred at y 1, so it spans y -1 to 3, and it is tagged "bounds".
	/// </summary>
	static GameObject Wall(float x, float z, float width, float depth)
	{
		GameObject wall = Make("bounds", null, x, 1, z);
		wall.tag = "bounds";
		Box(wall, width, 4, depth, true);
		return wall;
	}

	/// <summary>A solid edge of the floor that holds the drone in.</summary>
	static void Rim(float x, float z, float width, float depth)
	{
		// The same height as the walls, but solid and untagged.
		Box(Make("rim", null, x, 1, z), width, 4, depth, false);
	}

	static void Point(string tag, float x, float z)
	{
		// A marker 0.75 up, named after its tag.
		Make(tag, null, x, 0.75f, z).tag = tag;
	}

	static void Arena()
	{
		GameObject floor = Make("Grass", null, 0, -0.5f, -22);
		floor.layer = 8;
		// The box is 1 thick and centred at y -0.5, so the floor's top face is at y 0.
		Box(floor, 60, 1, 50, false);
		// Each wall is 6 deep. The north wall covers z -4 to 2, the south z -46 to -40, the west x
		// -29 to -23 and the east x 21 to 27.
		Wall(0, -1, 60, 6);
		Wall(0, -43, 60, 6);
		Wall(-26, -22, 6, 38);
		Wall(24, -22, 6, 38);
		// Rims are 1 thick and sit just outside the floor edges. For example, z 3.5 covers 3 to 4
		// and x 30.5 covers 30 to 31. They are 62 long, so they close the corners.
		Rim(0, 3.5f, 62, 1);
		Rim(0, -47.5f, 62, 1);
		Rim(-30.5f, -22, 1, 50);
		Rim(30.5f, -22, 1, 50);
		Scenes.Text("leftValue", null, -8, 5, "0");
		GameObject[] enemies = Enemies();
		// Each row holds x, z and yaw. A yaw of 90 turns forward (0,0,1) to +x, so spawner 1 at x
		// -26 faces the centre. Likewise 180 at z -1 faces -z, and 0 at z -43 faces +z.
		float[,] spawns = { { -26, -15, 90 }, { 24, -15, -90 }, { 0, -1, 180 }, { 0, -43, 0 }, { -26, -30, 90 }, { 24, -30, -90 } };
		for (int i = 0; i < 6; i++)
		{
			// Named insta1 to insta6 and tagged "Finish". All six share the one enemies array.
			GameObject spawner = Make("insta" + (i + 1), null, spawns[i, 0], 0, spawns[i, 1]);
			spawner.tag = "Finish";
			spawner.transform.rotation = Quaternion.Euler(0, spawns[i, 2], 0);
			spawner.AddComponent<insta>().enemies = enemies;
		}
		// The five centroStage points are the corners of a 20 by 20 square and its centre at (0,
		// -22).
		float[,] centres = { { -10, -12 }, { 10, -12 }, { -10, -32 }, { 10, -32 }, { 0, -22 } };
		for (int i = 0; i < centres.GetLength(0); i++)
			Point("centroStage", centres[i, 0], centres[i, 1]);
		Point("peaoZada", -15, -10);
		Point("peaoZada", 15, -10);
		Point("peaoZada", -15, -35);
		Point("peaoZada", 15, -35);
		// A 2×4×2 trigger pillar east of centre. Its barreiraBalas gets both spark prefabs.
		GameObject pillar = Make("pillar", null, 12, 1, -22);
		Box(pillar, 2, 4, 2, true);
		barreiraBalas barrier = pillar.AddComponent<barreiraBalas>();
		barrier.sp1 = spark;
		barrier.sp2 = laserSpark;
	}

	/// <summary>In the spawners' order: 0 drone1, 1 drone2, 2 spider, 3 spider2, 4 esp, 5 esp2, 6 pernas, 7 pernas2, 8 tank, 9 tank2.</summary>
	static GameObject[] Enemies()
	{
		// The two enemy bullet prefabs, both speed 12, and the flying bot prefab are each made
		// once and shared by every enemy that takes them.
		GameObject basic = Bullet("balaBasica", "danoBasico", 12);
		GameObject medium = Bullet("balaMedia", "danoMedio", 12);
		GameObject flying = FlyingBot();
		// Each kind is followed by its stronger version. drone1 has hp 40 and cash 100 with the
		// basic bullet, and drone2 has hp 80 and cash 150 with the medium one.
		return new[] { Drone1("drone1", basic, 40, 100, flying), Drone1("drone2", medium, 80, 150, flying),
			Spider("spider", basic, 40, 150, flying), Spider("spider2", medium, 120, 300, flying),
			Saw("esp", 1500, 250, 6), Saw("esp2", 2500, 400, 3),
			Walker("pernas", 600, 500), Walker("pernas2", 1500, 1000),
			Tank("tank", basic, 15000, 4000), Tank("tank2", medium, 30000, 8000) };
	}

	static GameObject FlyingBot()
	{
		GameObject bot = new GameObject("flyingBot");
		Scenes.Paint(bot, "wreck");
		bot.AddComponent<Rigidbody>();
		// The flying bot explodes with the same explosion prefab as the guns' rockets.
		bot.AddComponent<flyingBot>().explo = explosion;
		return Engine.Prefab(bot);
	}

	/// <summary>
	/// Makes a scene root at y 0.75 with a square trigger 4 tall. Callers add the AI and then make
	/// the prefab.
	/// </summary>
	static GameObject Enemy(string name, string tag, float size)
	{
		GameObject enemy = Make(name, null, 0, 0.75f, 0);
		enemy.tag = tag;
		Scenes.Paint(enemy, name);
		Box(enemy, size, 4, size, true);
		return enemy;
	}

	static GameObject Drone1(string name, GameObject bullet, int hp, int cash, GameObject flying)
	{
		GameObject enemy = Enemy(name, "inimigo", 1.2f);
		AIDrone1 ai = enemy.AddComponent<AIDrone1>();
		// Every AI here starts in state "init" with its hp and cash.
		ai.state = "init";
		ai.hp = hp;
		ai.cash = cash;
		ai.bala = bullet;
		ai.balaPosit = Muzzle(enemy.transform, 0, 0, 1);
		ai.sparkBasico = spark;
		ai.sparkLaser = laserSpark;
		ai.explo = explosion;
		ai.flyingBot = flying;
		return Engine.Prefab(enemy);
	}

	static GameObject Spider(string name, GameObject bullet, int hp, int cash, GameObject flying)
	{
		GameObject enemy = Enemy(name, "inimigo", 1.5f);
		Clips(enemy, "aranhandar", "aranhatirar", "aranhapular");
		AIDroneSpider ai = enemy.AddComponent<AIDroneSpider>();
		ai.state = "init";
		ai.hp = hp;
		ai.cash = cash;
		ai.bala = bullet;
		ai.balaPosit = Muzzle(enemy.transform, 0, 0, 1);
		ai.sparkBasico = spark;
		ai.sparkLaser = laserSpark;
		ai.explo = explosion;
		ai.flyingBot = flying;
		return Engine.Prefab(enemy);
	}

	/// <summary>A root that walks in, with the saw under it.</summary>
	static GameObject Saw(string name, int hp, int cash, float speed)
	{
		GameObject root = Make(name, null, 0, 0.75f, 0);
		// The saw carries the "peao" tag and the trigger and is moved under the root. The root has
		// neither, and the root is what becomes the prefab.
		GameObject saw = Enemy("saw", "peao", 1.5f);
		saw.transform.parent = root.transform;
		peao ai = saw.AddComponent<peao>();
		ai.state = "init";
		ai.hp = hp;
		ai.cash = cash;
		ai.speedMove = speed;
		ai.vertRot = Make("axle", saw.transform, 0, 0, 0).transform;
		// The blade hangs under the axle, which hangs under the saw.
		ai.serra = Make("blade", ai.vertRot, 0, 0, 0).transform;
		ai.sparkBasico = spark;
		ai.sparkLaser = laserSpark;
		ai.explo = explosion;
		return Engine.Prefab(root);
	}

	static GameObject Walker(string name, int hp, int cash)
	{
		GameObject enemy = Enemy(name, "inimigo", 2);
		Clips(enemy, "patandar", "patacar", "patachutar", "pataparar");
		enemy.AddComponent<AudioSource>();
		AIDronePezao ai = enemy.AddComponent<AIDronePezao>();
		ai.state = "init";
		ai.hp = hp;
		ai.cash = cash;
		ai.soms = Sounds("step", "stomp");
		ai.ColCab = Make("ColCab", enemy.transform, 0, 0, 2.5f);
		ai.ColPe = Make("ColPe", enemy.transform, 0, 0, 3);
		// Both attack boxes sit ahead of the walker, at 2.5 and 3. They are 3×2×3 triggers tagged
		// "danoMedio", like the medium bullet.
		foreach (GameObject attack in new[] { ai.ColCab, ai.ColPe })
		{
			attack.tag = "danoMedio";
			Box(attack, 3, 2, 3, true);
		}
		ai.sparkBasico = spark;
		ai.sparkLaser = laserSpark;
		// Walkers and tanks leave the wreck; drones, spiders and saws use the explosion.
		ai.explo = wreck;
		return Engine.Prefab(enemy);
	}

	static GameObject Tank(string name, GameObject bullet, int hp, int cash)
	{
		GameObject enemy = Enemy(name, "tanque", 3);
		enemy.AddComponent<AudioSource>().clip = Scenes.Clip("engine", 0.3f);
		roboTanque ai = enemy.AddComponent<roboTanque>();
		ai.state = "init";
		ai.hp = hp;
		ai.cash = cash;
		ai.bala = bullet;
		ai.torso = Make("torso", enemy.transform, 0, 0, 0).transform;
		// The muzzles are on the torso, 0.5 to each side and 1.5 ahead, so they turn with it.
		// Their flashes are the muzzles' own tinted renderers.
		ai.balaPosit = new[] { Muzzle(ai.torso, -0.5f, 0, 1.5f), Muzzle(ai.torso, 0.5f, 0, 1.5f) };
		ai.balaFlash = new[] { Tinted(ai.balaPosit[0].gameObject, "tank flash"), Tinted(ai.balaPosit[1].gameObject, "tank flash") };
		ai.esteira = Scenes.Paint(Make("tracks", enemy.transform, 0, -0.5f, 0), "tracks");
		ai.speedEsteira = new Vector2(0, 1);
		// The wheels sit 1 ahead and 1 behind, 0.5 below the centre.
		ai.rodaF = Make("front wheel", enemy.transform, 0, -0.5f, 1).transform;
		ai.rodaT = Make("back wheel", enemy.transform, 0, -0.5f, -1).transform;
		ai.sparkBasico = spark;
		ai.sparkLaser = laserSpark;
		ai.explo = wreck;
		return Engine.Prefab(enemy);
	}
}
