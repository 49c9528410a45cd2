/*
 * Builds the hangar scene around one hangarManager and fills its public fields. Every button and
 * radio choice sends its message to the manager's object. Item ids 0 to 13 cover the eight guns,
 * three armors and three bonuses, and Item gives the name for each id. The info pages and the
 * upgrade groups are made and then hidden with SetActiveRecursively(false).
 */
using UnityEngine;

/// <summary>
/// Scene "hangar": the shop, where items 0 to 13 are chosen from a radio group and bought or upgraded, and
/// the equipment screen at +8, where a slot and a gun are chosen and fitted to the drone. Help pages sit
/// under them at +8.
/// </summary>
public static class Hangar
{
	/// <summary>
	/// Index is the gun id. Battle's HUD and the equipment icons read names from here, so the order
	/// must match Battle's Guns.
	/// </summary>
	public static readonly string[] guns = { "basicCannon", "smg", "shotgun", "superCannon", "rocketLauncher", "laser", "triLaser", "rbemp" };

	public static void Build()
	{
		GameObject camera = Scenes.MainCamera();
		hangarManager hangar = new GameObject("hangar").AddComponent<hangarManager>();
		Transform root = hangar.transform;
		hangar.flashMesh = Scenes.Flash(camera.transform);
		hangar.xpValue = Scenes.Text("xp", root, 3, 3, "0");
		// weapons holds the 8 gun models; weaponsShop holds 11, guns and armors (ids 0 to 10),
		// with a "shop " prefix.
		hangar.weapons = Models("", 8);
		hangar.weaponsShop = Models("shop ", 11);
		hangar.displayWeaponPivot = Scenes.Make("display", root, -2, 1, 0).transform;
		// One shop icon per item id, 14 in all, each sending setWeaponInfo.
		hangar.iconShopEquips = Group("shopItems", "setWeaponInfo", hangar, root, 0, 14);
		hangar.infoGroups = new GameObject[14];
		for (int i = 0; i < 14; i++)
		{
			// Each item gets an info page showing its name, with a "buy" button that sends to the
			// manager. Each page starts hidden.
			hangar.infoGroups[i] = Scenes.Text("info" + i, root, 0, 2, Item(i)).gameObject;
			Scenes.Button("buy", hangar.gameObject, hangar.infoGroups[i].transform, 2, 0);
			Hidden(hangar.infoGroups[i]);
		}
		Upgrades(hangar, root);
		Equipment(hangar, Scenes.Make("equipment screen", root, 8, 0, 0).transform);
		string[] actions = { "save", "exit", "init", "shop", "equipment", "helpShop", "helpShop2", "helpShop3", "helpEquipment", "helpEquipment2", "helpEquipment3" };
		for (int i = 0; i < actions.Length; i++)
			Scenes.Button(actions[i], hangar.gameObject, root, 4, 2 - i * 0.5f);
	}

	static string Item(int id)
	{
		// Worked examples: 3 gives superCannon, 9 gives "armor 1" and 12 gives "hp". An id above
		// 13 throws an index error.
		if (id < 8)
			return guns[id];
		return id < 11 ? "armor " + (id - 8) : new[] { "speed", "hp", "shield" }[id - 11];
	}

	static void Hidden(GameObject group)
	{
		group.SetActiveRecursively(false);
	}

	/// <summary>Display models by id, plain objects named after the items.</summary>
	static GameObject[] Models(string prefix, int count)
	{
		GameObject[] models = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			models[i] = new GameObject(prefix + Item(i));
			Scenes.Paint(models[i], Item(i));
			Engine.Prefab(models[i]);
		}
		return models;
	}

	/// <summary>A radio group whose children, named by their index, send message to the hangar.</summary>
	static GameObject[] Group(string name, string message, hangarManager hangar, Transform parent, float x, int count)
	{
		// The group sits at the given x and y -1. Its choices run 0.6 apart, each with an
		// AudioSource and a botaoRadio.
		botaoRadioMor group = Scenes.Make(name, parent, x, -1, 0).AddComponent<botaoRadioMor>();
		group.obj = hangar.gameObject;
		group.messageToObj = message;
		group.filhos = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject choice = Scenes.Make(i.ToString(), group.transform, i * 0.6f, 0, 0);
			Scenes.Paint(choice, "icon");
			choice.AddComponent<AudioSource>();
			choice.AddComponent<botaoRadio>();
			group.filhos[i] = choice;
		}
		// This returns the group's own filhos array, so the caller and the group share it.
		return group.filhos;
	}

	static GameObject[] Meters(string name, Transform parent, float y)
	{
		GameObject[] meters = new GameObject[5];
		// Five meters from x 1 in steps of 0.3 (1, 1.3, … 2.2), all starting "off".
		for (int i = 0; i < 5; i++)
		{
			meters[i] = Scenes.Make(name + i, parent, 1 + i * 0.3f, y, 0);
			Scenes.Paint(meters[i], "off");
		}
		return meters;
	}

	/// <summary>Rows of value, cost, meter and upgrade button: four in the stats group, one in the special group, one in the bonus group.</summary>
	static void Upgrades(hangarManager hangar, Transform root)
	{
		hangar.matOn = new Material { name = "on" };
		hangar.matOff = new Material { name = "off" };
		hangar.values = new TextMesh[5];
		hangar.costs = new TextMesh[5];
		string[] rows = { "damage", "clipSize", "fireRate", "reload", "special" };
		hangar.statsGroup = Scenes.Make("stats", root, 0, 0, 0);
		hangar.specialGroup = Scenes.Make("special", root, 0, 0, 0);
		GameObject[][] meters = new GameObject[5][];
		for (int i = 0; i < 5; i++)
		{
			// Rows 0 to 3 go in the stats group and row 4 in the special group. Each row is 0.5
			// lower: damage at 0, reload at -1.5, special at -2. Buttons are named like
			// "damagePlus".
			Transform group = (i < 4 ? hangar.statsGroup : hangar.specialGroup).transform;
			hangar.values[i] = Scenes.Text(rows[i] + " value", group, -1, -i * 0.5f, "");
			hangar.costs[i] = Scenes.Text(rows[i] + " cost", group, 0, -i * 0.5f, "");
			meters[i] = Meters(rows[i] + " meter", group, -i * 0.5f);
			Scenes.Button(rows[i] + "Plus", hangar.gameObject, group, 3, -i * 0.5f);
		}
		hangar.metersDamage = meters[0];
		hangar.metersClipSize = meters[1];
		hangar.metersFireRate = meters[2];
		hangar.metersReload = meters[3];
		hangar.metersSpecial = meters[4];
		hangar.stringSpecial = Scenes.Text("special name", hangar.specialGroup.transform, -2, -2, "");
		hangar.bonusGroup = Scenes.Make("bonus", root, 0, 0, 0);
		Transform bonus = hangar.bonusGroup.transform;
		hangar.valueBonus = Scenes.Text("bonus value", bonus, -1, 0, "");
		hangar.costBonus = Scenes.Text("bonus cost", bonus, 0, 0, "");
		hangar.metersBonus = Meters("bonus meter", bonus, 0);
		Scenes.Button("bonusPlus", hangar.gameObject, bonus, 3, 0);
		Hidden(hangar.statsGroup);
		Hidden(hangar.specialGroup);
		Hidden(hangar.bonusGroup);
	}

	/// <summary>The drone with its six mounts, the slot and gun groups, and the counters of the guns owned more than once.</summary>
	static void Equipment(hangarManager hangar, Transform screen)
	{
		GameObject drone = Scenes.Make("drone", screen, 0, 1, 0);
		hangar.droneRenderer = Scenes.Paint(drone, "drone");
		// Three named armor materials, indexes 0 to 2.
		hangar.materialsArmor = new[] { new Material { name = "armor 0" }, new Material { name = "armor 1" }, new Material { name = "armor 2" } };
		hangar.positWeapons = new Transform[6];
		hangar.iconsWeaponsInDrone = new GameObject[6];
		GameObject[] slots = Group("slots", "setSlot", hangar, screen, -2, 6);
		for (int i = 0; i < 6; i++)
		{
			// Mounts sit 1 apart from x -2.5 to 2.5, centred on the drone. Each slot choice gets
			// an icon 0.3 above it.
			hangar.positWeapons[i] = Scenes.Make("mount" + i, drone.transform, i - 2.5f, 0, 0).transform;
			hangar.iconsWeaponsInDrone[i] = Scenes.Make("slot icon", slots[i].transform, 0, 0.3f, 0);
			Scenes.Paint(hangar.iconsWeaponsInDrone[i], "slot icon");
		}
		hangar.iconsTexts = new Texture[8];
		for (int i = 0; i < 8; i++)
			hangar.iconsTexts[i] = Scenes.Picture(guns[i]);
		hangar.iconsAcquiredGuns = Group("guns", "setArma", hangar, screen, -2, 11);
		// The 11 gun choices start on the same row as the slots. Moving the group's root, reached
		// as the first choice's parent, puts them 1 lower.
		hangar.iconsAcquiredGuns[0].transform.parent.Translate(0, -1, 0);
		hangar.qtdWeaponsIcon = new TextMesh[6];
		int[] counted = { 1, 2, 5 };
		for (int i = 0; i < 6; i++)
			hangar.qtdWeaponsIcon[i] = Scenes.Text("count", (i < 3 ? hangar.iconShopEquips : hangar.iconsAcquiredGuns)[counted[i % 3]].transform, 0, -0.3f, "0");
		Scenes.Button("equip", hangar.gameObject, screen, 2, -3);
	}
}
