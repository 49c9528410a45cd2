/*
 * Checks the enemy scripts in a running battle: each kind's movement and attack states, how player
 * bullets and plasma hurt and kill enemies, the pay and countdown for a kill, reinforcements and
 * the end of a wave or of the game, and how enemy hits wear down and kill the player's drone.
 * Tests create projectiles and enemies through Game's helpers instead of waiting for them, then
 * step the engine and read hp, state strings, HUD texts and gameManager. Until polls a condition
 * between frames, and one test rewrites the engine's private scene list by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests : Game
{
	/// <summary>The projectile of the gun with that id, or of the enemy of that kind.</summary>
	static GameObject Shot(int gun) => Projectile(Drone.GetComponent<dronePlayer>().weapons[gun]);

	static GameObject EnemyShot(int kind) => Projectile(Enemy(kind));

	/// <summary>
	/// Counts live objects whose name matches exactly, including the (Clone) suffix.
	/// </summary>
	static int Count(string name) => Engine.Objects.Count(o => o.name == name);

	/// <summary>Steps until the condition holds, for at most that many seconds.</summary>
	static bool Until(System.Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Engine.frameTime; i++)
		{
			if (condition())
				return true;
			Engine.Step();
		}
		return condition();
	}

	[Fact]
	public void DroneWalksInUnhurtThenChasesCirclesAndShootsThePlayer()
	{
		ToBattle(() => { });
		AIDrone1 enemy = Engine.Objects.First(o => o.name == "drone1(Clone)").GetComponent<AIDrone1>();
		float x = enemy.transform.position.x;
		// Damage during init leaves hp at 40, so the drone walks in unhurt.
		enemy.SendMessage("addDano", 1000);
		Assert.Equal(40, enemy.hp);
		Assert.Equal("init", enemy.state);
		Assert.True(Until(() => enemy.state != "init", 1.5f));
		Assert.Equal("perseguir", enemy.state);
		Assert.True(enemy.transform.position.x > x + 1);
		HashSet<string> states = new HashSet<string>();
		// states.Add is true only for a state not seen before, so this holds only on a step that
		// enters a new state after circunavegar has been seen and the player's energy has dropped.
		Assert.True(Until(() => states.Add(enemy.state) && states.Contains("circunavegar") && Text("energy") != "100/100", 15));
		Assert.Contains("balaBasica(Clone)", Engine.Objects.Select(o => o.name));
	}

	[Fact]
	public void SpiderFiresBurstsOfThreeAndDodges()
	{
		ToBattle(() => { });
		Quiet();
		AIDroneSpider spider = Spawn(2, 0, Drone.transform.position.z - 8, "perseguir").GetComponent<AIDroneSpider>();
		Assert.True(Until(() => spider.state == "rajada", 5));
		int shots = 0;
		// Counts shots one frame at a time while the burst lasts; a burst must give exactly three.
		while (spider.state == "rajada")
			shots += Fired("balaBasica(Clone)", Engine.frameTime);
		Assert.Equal(3, shots);
		Assert.True(Until(() => spider.state == "esquivar", 2));
		float x = spider.transform.position.x;
		Assert.True(Until(() => spider.state != "esquivar", 2));
		Assert.True(System.Math.Abs(spider.transform.position.x - x) > 1);
	}

	[Fact]
	public void WalkerStompsOrKicksWithItsColliderLiveInTheSecondHalf()
	{
		ToBattle(() => gameManager.equipedArmor = 2);
		Quiet();
		AIDronePezao walker = Spawn(6, 0, Drone.transform.position.z - 7, "perseguir").GetComponent<AIDronePezao>();
		bool live = false;
		for (int i = 0; i < 600; i++)
		{
			Engine.Step();
			// The head collider ColCab may be active only in the second half of patacar, and the
			// foot collider ColPe only in the second half of patachutar.
			Assert.True(!walker.ColCab.active || walker.patacar.normalizedTime >= 0.5f);
			Assert.True(!walker.ColPe.active || walker.patachutar.normalizedTime >= 0.5f);
			live |= walker.ColCab.active || walker.ColPe.active;
		}
		Assert.True(live);
		Assert.NotEqual("100/100", Text("energy"));
	}

	[Fact]
	public void SawRoamsBetweenItsPoints()
	{
		ToBattle(() => { });
		Quiet();
		// The saw is the single child of the object spawned as kind 4.
		peao saw = Spawn(4, 0, -22, "fight").transform.Cast<Transform>().Single().GetComponent<peao>();
		GameObject[] points = GameObject.FindGameObjectsWithTag("peaoZada");
		HashSet<GameObject> visited = new HashSet<GameObject>();
		for (int i = 0; i < 720; i++)
		{
			Engine.Step();
			visited.UnionWith(points.Where(point => Vector3.Distance(point.transform.position, saw.transform.position) < 1));
		}
		Assert.True(visited.Count >= 2);
	}

	[Fact]
	public void TankPatrolsFiresFromAlternateMuzzlesAndSpinsInABurst()
	{
		ToBattle(() =>
		{
			gameManager.equipedArmor = 2;
			gameManager.propsBonus[1] = 5;
		});
		Quiet();
		roboTanque tank = Spawn(8, 0, -30, "andar").GetComponent<roboTanque>();
		GameObject[] centres = GameObject.FindGameObjectsWithTag("centroStage");
		List<int> muzzles = new List<int>();
		bool arrived = false;
		for (int i = 0; i < 600; i++)
		{
			HashSet<GameObject> before = new HashSet<GameObject>(Engine.Objects);
			Engine.Step();
			foreach (GameObject shot in Engine.Objects.Where(o => o.name == "balaBasica(Clone)" && !before.Contains(o)))
			{
				Assert.InRange(shot.transform.position.y, 0, Drone.transform.position.y * 2);
				// Records which muzzle each new shot came from by which balaPosit point is nearer.
				muzzles.Add(Vector3.Distance(shot.transform.position, tank.balaPosit[0].position) < Vector3.Distance(shot.transform.position, tank.balaPosit[1].position) ? 0 : 1);
			}
			arrived |= centres.Any(centre => Vector3.Distance(centre.transform.position, tank.transform.position) < 3);
		}
		Assert.True(arrived);
		Assert.True(muzzles.Count > 4);
		// Each shot must come from the other muzzle than the one before it.
		Assert.All(Enumerable.Range(1, muzzles.Count - 1), i => Assert.NotEqual(muzzles[i - 1], muzzles[i]));
		Assert.True(Until(() => tank.state == "rajada", 30));
		float turned = 0;
		for (int i = 0; i < 120; i++)
		{
			Quaternion last = tank.torso.rotation;
			Engine.Step();
			// The yaw change per step is folded to the shorter way round: from 350 to 10 degrees
			// gives 340, then min(340, 20) = 20.
			float step = System.Math.Abs(last.eulerAngles.y - tank.torso.rotation.eulerAngles.y) % 360;
			turned += System.Math.Min(step, 360 - step);
		}
		Assert.True(turned > 180);
		Assert.True(Until(() => tank.state == "andar", 5));
	}

	[Fact]
	public void EachPlayerBulletDealsItsGunsDamageWithASparkAndIsDestroyed()
	{
		ToBattle(() => { });
		Quiet();
		roboTanque tank = Spawn(8, 0, -35, "rajada").GetComponent<roboTanque>();
		gameManager.dbasicCannon = 11;
		gameManager.dsmg = 12;
		gameManager.dshotgun = 13;
		gameManager.dsuperCannon = 14;
		gameManager.dlaser = 15;
		gameManager.dtriLaser = 16;
		GameObject[] bullets = new[] { 0, 1, 2, 3, 5, 6 }.Select(gun => At(Shot(gun), tank.transform.position)).ToArray();
		Engine.Step();
		// 11 + 12 + 13 + 14 + 15 + 16 = 81, one bullet of each listed gun.
		Assert.Equal(15000 - 81, tank.hp);
		Assert.All(bullets, bullet => Assert.True(bullet == null));
		// The four solid bullets leave a spark each and the two lasers a laserSpark each.
		Assert.Equal(4, Count("spark(Clone)"));
		Assert.Equal(2, Count("laserSpark(Clone)"));
	}

	[Fact]
	public void AKillPaysOnceCountsDownAndExplodes()
	{
		ToBattle(() => gameManager.equipedGuns[0] = 3);
		Quiet();
		GameObject enemy = Spawn(0, 0, -35, "perseguir");
		GameObject bullet = Shot(3);
		// Two super cannon bullets hit in the same frame, yet the kill pays 100 once, drops
		// leftValue from 20 to 19 and makes one explosion.
		At(bullet, enemy.transform.position);
		At(bullet, enemy.transform.position);
		Engine.Step();
		Assert.True(enemy == null);
		Assert.Equal(100, gameManager.cash);
		Assert.Equal("19", Text("leftValue"));
		Assert.Equal(1, Count("explosion(Clone)"));
	}

	[Fact]
	public void APlasmaKillLeavesAFlyingWreckThatRisesAndExplodes()
	{
		ToBattle(() => { });
		Quiet();
		GameObject enemy = Spawn(2, 0, -35, "perseguir");
		// plasmaHit kills outright and leaves a flyingBot wreck that rises over a unit in 0.5
		// seconds, explodes within 2.1 seconds and pays 150.
		enemy.SendMessage("plasmaHit");
		Engine.Step();
		GameObject wreck = Engine.Objects.Single(o => o.name == "flyingBot(Clone)");
		float y = wreck.transform.position.y;
		Engine.Run(0.5f);
		Assert.True(wreck.transform.position.y > y + 1);
		Engine.Run(1.6f);
		Assert.True(wreck == null);
		Assert.Equal(1, Count("explosion(Clone)"));
		Assert.Equal(150, gameManager.cash);
	}

	[Fact]
	public void HalfTheWaveBringsReinforcementsOnceAndTheLastKillEndsIt()
	{
		ToBattle(() => { });
		HashSet<GameObject> seen = new HashSet<GameObject>();
		int seenAtHalf = 0;
		Assert.True(Until(() =>
		{
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("inimigo"))
			{
				seen.Add(enemy);
				if (enemy.GetComponent<AIDrone1>().state != "init")
					enemy.SendMessage("addDano", 1000);
			}
			if (gameManager.targetQtd > 10)
				seenAtHalf = seen.Count;
			return gameManager.onda == 1;
		}, 30));
		Assert.Equal(10, seenAtHalf);
		Assert.Equal(20, seen.Count);
		Engine.Run(1.1f);
		// 2000 xp for 20 destroyed is 100 each.
		Assert.Equal("2000", Text("total xp"));
		Assert.Equal("20", Text("destroyed"));
		AudioSource music = Camera.main.audio;
		Engine.Run(5);
		Assert.True(music.volume < 0.9f);
		Engine.Run(1);
		Assert.Equal("hangar", Application.loadedLevelName);
	}

	[Fact]
	public void TheLastWaveEndsTheGame()
	{
		ToBattle(() => gameManager.onda = 29);
		Quiet();
		// With two targets left on wave 29, two plasma kills raise the wave to 30 at once, and the
		// end scene loads after about 7 seconds.
		gameManager.targetQtd = 2;
		Spawn(0, 0, -35, "perseguir").SendMessage("plasmaHit");
		Spawn(0, 5, -35, "perseguir").SendMessage("plasmaHit");
		Assert.Equal(30, gameManager.onda);
		Engine.Run(7.1f);
		Assert.Equal("end", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("gc"));
		Assert.Contains("kongregate.stats.submit(\"GameCompleted\", 1)", Page.calls);
		Assert.Contains("kongregate.stats.submit(\"Day\", 30)", Page.calls);
	}

	[Fact]
	public void TheTankWaveFindsItsSpawnerWhereverTheTagSearchPutsIt()
	{
		ToBattle(() =>
		{
			gameManager.onda = 24;
			SwapSpawnerNames();
		});
		Assert.Equal(1, Count("tank2(Clone)"));
	}

	/// <summary>Has the battle scene swap the names of its second and sixth spawners once built, so the tag search hands insta2 back last.</summary>
	static void SwapSpawnerNames()
	{
		// Reads the engine's private static list of scene names and build actions; the tuple entry
		// is replaced, since editing a copy of it would change nothing in the list.
		var scenes = (List<(string name, System.Action build)>)typeof(Engine).GetField("scenes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		int main = scenes.FindIndex(scene => scene.name == "main");
		System.Action build = scenes[main].build;
		scenes[main] = ("main", () =>
		{
			build();
			// The object named insta2 is held before insta6 takes that name, so the second Find
			// cannot return the renamed one.
			GameObject second = GameObject.Find("insta2");
			GameObject.Find("insta6").name = "insta2";
			second.name = "insta6";
		});
	}

	[Fact]
	public void DroneTakesHitsByKindWithPausesAndDiesAtZero()
	{
		ToBattle(() => { });
		Quiet();
		Vector3 at = Drone.transform.position;
		// Enemy 0's shot costs 5 (100 to 95), a second at once costs nothing, enemy 4's body costs
		// 20 (to 75) and pushes the drone away, enemy 8's costs 50 (to 25), and enemy 1's shot
		// kills.
		At(EnemyShot(0), at);
		Engine.Step();
		Assert.Equal("95/100", Text("energy"));
		At(EnemyShot(0), at);
		Engine.Step();
		Assert.Equal("95/100", Text("energy"));
		Engine.Run(0.6f);
		At(Enemy(4), at);
		Engine.Run(0.5f);
		Assert.Equal("75/100", Text("energy"));
		Assert.True(Vector3.Distance(at, Drone.transform.position) > 0.5f);
		At(Enemy(8), Drone.transform.position);
		Engine.Run(0.6f);
		Assert.Equal("25/100", Text("energy"));
		At(EnemyShot(1), Drone.transform.position);
		Engine.Step();
		Assert.Null(Program.Find("drone"));
		Assert.Equal(1, Count("wreck(Clone)"));
		Engine.Run(2);
		// Two seconds after the death the camera's flash is mostly opaque, and menuInit loads
		// after about 3.1 seconds.
		Assert.True(Find("Main Camera/flash").renderer.material.color.a > 0.5f);
		Engine.Run(1.1f);
		Assert.Equal("menuInit", Application.loadedLevelName);
	}

	[Fact]
	public void ALostWaveSpawnsNothingAfterTheGameOver()
	{
		ToBattle(() => gameManager.onda = 5);
		Drone.SendMessage("morrer");
		Engine.Run(3.1f);
		Assert.Equal("menuInit", Application.loadedLevelName);
		// Three more seconds after the menu loads, no enemy tagged inimigo exists.
		Engine.Run(3);
		Assert.Empty(GameObject.FindGameObjectsWithTag("inimigo"));
	}

	[Fact]
	public void PillarStopsPlayerBulletsWithASpark()
	{
		ToBattle(() => { });
		Quiet();
		Vector3 pillar = Find("pillar").transform.position;
		// Player bullets that hit the pillar are destroyed, leaving one spark and one laserSpark.
		GameObject cannon = At(Shot(0), pillar);
		GameObject laser = At(Shot(5), pillar);
		Engine.Step();
		Assert.True(cannon == null && laser == null);
		Assert.Equal(1, Count("spark(Clone)"));
		Assert.Equal(1, Count("laserSpark(Clone)"));
	}
}
