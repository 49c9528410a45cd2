/*
 * Runs whole scenes through the engine stub with scripted input and checks what the game scripts
 * do: the menu path through the tutorial into battle, restarting from the end scene, leaving the
 * hangar, the battle's opening state, drone movement, pause and shield, each weapon, the camera
 * and the effects. Each test reaches its scene through helpers inherited from Game, sets axes with
 * Input.SetAxis, advances time with Engine.Run or Engine.Step, and then reads scene objects,
 * gameManager fields and HUD texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Game
{
	/// <summary>
	/// Copies the ids in order over the first slots of equipedGuns and marks each id of 0 or more
	/// as acquired; -1 marks an empty slot and is never used as an index.
	/// </summary>
	static void Fit(params int[] guns)
	{
		guns.CopyTo(gameManager.equipedGuns, 0);
		foreach (int gun in guns)
			if (gun >= 0)
				gameManager.acquiredGuns[gun] = 1;
	}

	static Renderer Ready(int slot) => Find("drone").GetComponent<dronePlayer>().iconStateWeapon[slot];

	/// <summary>
	/// A blue channel of exactly 1 on the slot icon's own material is what these tests read as
	/// reloading.
	/// </summary>
	static bool Reloading(int slot) => Ready(slot).material.color.b == 1;

	[Fact]
	public void NewGameRunsTheTutorialThenStartsAFreshBattle()
	{
		ToMenu();
		// Non-zero cash, wave and prop count, so the sum checked at the end shows that New Game
		// cleared them.
		gameManager.cash = 999;
		gameManager.onda = 5;
		gameManager.propsBC[0] = 3;
		Press("newGame");
		Engine.Run(1.5f);
		Assert.Equal("intro", Application.loadedLevelName);
		Press("tutorial1");
		Engine.Run(1);
		// xUnit's precision argument rounds both values to one decimal place before comparing.
		Assert.Equal(-16, Find("menu").transform.position.x, 1);
		Press("tutorial2");
		Click("start");
		Engine.Run(1.1f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal(0, gameManager.cash + gameManager.onda + gameManager.propsBC[0]);
		Assert.Equal(new[] { 0, -1, -1, -1, -1, -1 }, gameManager.equipedGuns);
	}

	[Fact]
	public void PlayingAgainFromTheEndStartsAtWaveZero()
	{
		ToMenu();
		// Wave 30 before the end scene; after yesStart the wave is 0 again and leftValue reads 20.
		gameManager.onda = 30;
		Application.LoadLevel("end");
		Engine.Run(1.2f);
		Click("yesStart");
		Engine.Run(1.1f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal(0, gameManager.onda);
		Assert.Equal("20", Text("leftValue"));
	}

	[Fact]
	public void LeavingTheHangarFadesTheMusicAndStartsTheBattle()
	{
		ToHangar();
		AudioSource music = Find("Main Camera").audio;
		Engine.Run(3);
		// Full volume after three seconds in the hangar; one second after exit it has dropped to
		// between 0.5 and 0.7, and main loads about 2.1 seconds after the click.
		Assert.Equal(1, music.volume);
		Click("exit");
		Engine.Run(1);
		Assert.InRange(music.volume, 0.5f, 0.7f);
		Engine.Run(1.1f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void BattleStartsWithTheWaveTheLoadoutAndTheHud()
	{
		ToBattle(() =>
		{
			gameManager.onda = 3;
			Fit(3, 4, 1, -1, -1, -1);
			gameManager.equipedArmor = 2;
			gameManager.propsBonus[1] = 3;
			gameManager.propsBonus[2] = 2;
		});
		Assert.Equal("60", Text("leftValue"));
		// Spawners are the objects tagged Finish; each of the ten enemies must stand within 3
		// units of one of them.
		Vector3[] spawners = Engine.Objects.Where(o => o.tag == "Finish").Select(o => o.transform.position).ToArray();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("inimigo");
		Assert.Equal(10, enemies.Length);
		Assert.All(enemies, enemy => Assert.Contains(spawners, spawner => Vector3.Distance(spawner, enemy.transform.position) < 3));
		dronePlayer drone = Drone.GetComponent<dronePlayer>();
		// Single throws unless a slot holds exactly one child, so this also checks that only the
		// fitted gun was placed, in Fit's order 3, 4, 1.
		Assert.Equal(new[] { "superCannon(Clone)", "rocketLauncher(Clone)", "smg(Clone)" }, drone.slots.Take(3).Select(slot => slot.Cast<Transform>().Single().name));
		Assert.Equal("superCannon", drone.iconSlots[0].material.mainTexture.name);
		Assert.False(drone.iconSlots[3].enabled);
		// With armor 2, propsBonus[1] at 3 gives 630 here and at 5 gives 650 in the shield test,
		// 10 per point.
		Assert.Equal("630/630", Text("energy"));
		// Shield time 5 comes from propsBonus[2] = 2; with none it reads 0/3 in the shield test.
		Assert.Equal("0/5", Text("shield time"));
		Assert.Equal(drone.armorMaterial[1], drone.droneRenderer.sharedMaterial);
	}

	[Fact]
	public void DroneMovesAimsPausesAndRaisesItsShield()
	{
		ToBattle(() =>
		{
			gameManager.equipedArmor = 2;
			gameManager.propsBonus[1] = 5;
		});
		Quiet();
		Vector3 start = Drone.transform.position;
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Input.SetAxis("Vertical", 0);
		// One second of full forward input moves the drone about 4 units in z.
		Assert.Equal(start.z + 4, Drone.transform.position.z, 0);
		Input.SetAxis("Horizontal", 1);
		Engine.Run(12);
		Input.SetAxis("Horizontal", 0);
		Assert.InRange(Drone.transform.position.x, -30, -29);
		Assert.Equal(start.y, Drone.transform.position.y, 2);
		Camera camera = Camera.main;
		// Aims the mouse at the screen point 5 units to the drone's +x side, so after a second the
		// drone faces +x.
		Vector3 right = camera.WorldToScreenPoint(Drone.transform.position + new Vector3(5, 0, 0));
		Input.SetMousePosition(right.x, right.y);
		Engine.Run(1);
		Assert.Equal(1, Drone.transform.forward.x, 1);
		Engine.Run(1);
		// The first Pause slows time and shows the pause object; the second restores timeScale 1
		// and removes the object, which is why Program.Find is expected to give null.
		Input.SetAxis("Pause", 1);
		Engine.Run(0.5f);
		Assert.True(Time.timeScale < 1);
		Assert.True(Find("pause").active);
		Input.SetAxis("Pause", 1);
		Engine.Run(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Program.Find("pause"));
		Engine.Run(17);
		Input.SetAxis("Shield", 1);
		Engine.Step();
		Assert.True(Find("drone/shield").active);
		Assert.Equal("3/3", Text("shield time"));
		// An enemy projectile on the drone while the shield is up leaves energy at the full 650.
		At(Projectile(Enemy(1)), Drone.transform.position);
		Engine.Step();
		Assert.Equal("650/650", Text("energy"));
		Engine.Run(3.1f);
		Assert.Null(Program.Find("drone/shield"));
		Assert.Equal("0/3", Text("shield time"));
	}

	[Fact]
	public void CannonEmptiesItsClipReloadsByItselfAndEarlyOnReload()
	{
		ToBattle(() => { });
		Quiet();
		Input.SetAxis("Fire1", 1);
		GameObject first = null;
		// Steps until the first cannon bullet appears; SingleOrDefault would throw if two existed
		// at once.
		for (int i = 0; i < 60 && first == null; i++)
		{
			Engine.Step();
			first = Engine.Objects.SingleOrDefault(o => o.name == "bala basicCannon(Clone)");
		}
		Assert.Equal(Drone.transform.position.x, first.transform.position.x, 1);
		Assert.True(first.transform.position.z > Drone.transform.position.z);
		// Holding fire for 5 seconds yields nine cannon shots, and by then the first bullet is
		// gone.
		Assert.Equal(9, Fired("bala basicCannon(Clone)", 5));
		Assert.True(first == null);
		Input.SetAxis("Fire1", 0);
		// The emptied clip starts a reload by itself that ends within 3 seconds; Reload with a
		// full clip does not start one, but after 1.1 seconds of firing it does.
		Assert.True(Reloading(0));
		Engine.Run(3);
		Assert.False(Reloading(0));
		Input.SetAxis("Reload", 1);
		Engine.Step();
		Assert.False(Reloading(0));
		Input.SetAxis("Fire1", 1);
		Input.SetAxis("Reload", 0);
		Engine.Run(1.1f);
		Input.SetAxis("Fire1", 0);
		Input.SetAxis("Reload", 1);
		Engine.Step();
		Assert.True(Reloading(0));
		Input.SetAxis("Reload", 0);
		Engine.Run(3.1f);
		Input.SetAxis("Fire1", 1);
		// After that reload, 5.5 seconds of fire yields ten shots.
		Assert.Equal(10, Fired("bala basicCannon(Clone)", 5.5f));
	}

	[Fact]
	public void ShotgunFiresFourPlusSpecialPelletsAndPushesTheDroneBack()
	{
		ToBattle(() =>
		{
			Fit(-1, -1, 2, -1, -1, -1);
			gameManager.propsShotgun[4] = 2;
		});
		Quiet();
		float z = Drone.transform.position.z;
		Input.SetAxis("Fire1", 1);
		// Four base pellets plus two from propsShotgun[4] give six pellet clones in 1.05 seconds.
		Assert.Equal(6, Fired("bala shotgun(Clone)", 1.05f));
		Input.SetAxis("Fire1", 0);
		Engine.Run(1);
		Assert.True(Drone.transform.position.z < z - 0.5f);
	}

	[Fact]
	public void LaserFiresItsSegmentsCheapOnesWhenLaserGoodIsOff()
	{
		ToBattle(() =>
		{
			Fit(-1, -1, 5, -1, -1, -1);
			gameManager.propsLaser[4] = 2;
		});
		Quiet();
		Input.SetAxis("Fire1", 1);
		Assert.Equal(3, Fired("bala laser(Clone)", 0.55f));
		gameManager.laserGood = false;
		Assert.Equal(3, Fired("cheap laser(Clone)", 0.5f));
	}

	[Fact]
	public void RocketHitsWithFullDamageAndSplashesLessOnOthersNear()
	{
		// The rocket launcher, gun 4, sits in the second slot, which this test fires with Fire2.
		ToBattle(() => Fit(0, 4, -1, -1, -1, -1));
		Quiet();
		float z = Drone.transform.position.z;
		roboTanque hit = Spawn(8, 0, z + 8, "rajada").GetComponent<roboTanque>();
		roboTanque near = Spawn(8, 2, z + 8.5f, "rajada").GetComponent<roboTanque>();
		Input.SetAxis("Fire2", 1);
		Engine.Run(0.2f);
		Input.SetAxis("Fire2", 0);
		Engine.Run(1);
		// The direct hit loses exactly 600 hp; the tank 2 units aside and 0.5 further takes
		// splash, between 300 and 599.
		Assert.Equal(15000 - 600, hit.hp);
		Assert.InRange(near.hp, 15000 - 599, 15000 - 300);
	}

	[Fact]
	public void PlasmaChargesThenKillsDronesInItsRadiusAndHurtsTanksLessWithDistance()
	{
		ToBattle(() => Fit(0, 7, -1, -1, -1, -1));
		Quiet();
		// The mouse aims 10 units behind the drone, where the targets are spawned.
		Vector3 behind = Camera.main.WorldToScreenPoint(Drone.transform.position - new Vector3(0, 0, 10));
		Input.SetMousePosition(behind.x, behind.y);
		Engine.Run(1);
		float z = Drone.transform.position.z;
		GameObject target = Spawn(0, 0, z - 16, "perseguir");
		GameObject beside = Spawn(0, 4, z - 17, "perseguir");
		roboTanque tank = Spawn(8, -5, z - 12, "rajada").GetComponent<roboTanque>();
		Renderer ball = Engine.Objects.Single(o => o.name == "fake ball").renderer;
		Input.SetAxis("Fire2", 1);
		// While Fire2 is held the charge shows as fake ball with no plasmaBall yet; after about
		// 1.1 seconds the ball is hidden.
		Engine.Run(0.5f);
		Assert.True(ball.enabled);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "plasmaBall(Clone)");
		Engine.Run(0.6f);
		Input.SetAxis("Fire2", 0);
		Assert.False(ball.enabled);
		Engine.Run(1);
		Assert.True(target == null && beside == null);
		Assert.InRange(tank.hp, 15000 - 9000, 15000 - 5000);
		Assert.True(Find("TargetPos").GetComponent<SetTargetPos>().tremer);
	}

	[Fact]
	public void CameraFollowsZoomsWithinItsRangeAndPlaysALoop()
	{
		ToBattle(() => { });
		Quiet();
		Transform camera = Camera.main.transform;
		Assert.Contains(camera.GetComponent<AudioSource>().clip, Drone.GetComponent<dronePlayer>().coletaneaLoops);
		Input.SetAxis("Vertical", -1);
		Engine.Run(2);
		Input.SetAxis("Vertical", 0);
		Engine.Run(3);
		// Once settled, the camera sits 8 units beyond the drone in z.
		Assert.Equal(Drone.transform.position.z + 8, camera.position.z, 0);
		Input.SetAxis("Mouse ScrollWheel", 100);
		Engine.Run(0.5f);
		// Scrolling far either way clamps maxDistToTarget to 8 or 0; at 0 the camera's z matches
		// the drone's.
		Assert.Equal(8, camera.GetComponent<camController>().maxDistToTarget);
		Input.SetAxis("Mouse ScrollWheel", -100);
		Engine.Run(3);
		Assert.Equal(0, camera.GetComponent<camController>().maxDistToTarget);
		Assert.Equal(Drone.transform.position.z, camera.position.z, 0);
	}

	[Fact]
	public void EffectsFlashFadeGrowAndExpire()
	{
		ToBattle(() => Assert.True(Find("background").GetComponent<scrollTex>().materialObj.mainTextureOffset.x > 0.05f));
		Quiet();
		// The flash light is the child named flash of the gun clone in slot 0.
		Light flash = Drone.GetComponent<dronePlayer>().slots[0].Cast<Transform>().Single().Cast<Transform>().Single(part => part.name == "flash").light;
		Input.SetAxis("Fire1", 1);
		for (int i = 0; i < 60 && !flash.enabled; i++)
			Engine.Step();
		Input.SetAxis("Fire1", 0);
		Assert.InRange(flash.intensity, 1.8f, 2);
		Engine.Run(0.3f);
		Assert.False(flash.enabled);
		// Explosions of a plasma ball, of enemy 0 and of enemy 6, placed at the origin to check
		// that they grow, fade, scatter and expire.
		GameObject field = At(Drone.GetComponent<dronePlayer>().weapons[7].GetComponent<rbemp>().bala.GetComponent<plasmaBall>().explo, Vector3.zero);
		GameObject blast = At(Enemy(0).GetComponent<AIDrone1>().explo, Vector3.zero);
		GameObject debris = At(Enemy(6).GetComponent<AIDronePezao>().explo, Vector3.zero);
		Engine.Run(0.5f);
		Assert.True(field.transform.localScale.x > 5 && field.light.intensity < 0.6f && field.light.range > 10);
		Assert.True(blast.audio.isPlaying && blast.audio.pitch >= 0.8f && blast.audio.pitch <= 1.2f);
		Assert.All(blast.transform.Cast<Transform>().Concat(debris.transform.Cast<Transform>()), piece => Assert.NotEqual(Vector3.zero, piece.position));
		Engine.Run(2.6f);
		Assert.True(field == null && blast == null && debris == null);
		Assert.Equal(15, Vector3.Distance(Find("dust").transform.position, new Vector3(0, 1, -22)), 1);
	}
}
