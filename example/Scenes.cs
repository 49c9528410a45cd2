/*
 * Registers each scene name with the method that builds it. It also provides the shared builders
 * used here and in Battle and Hangar: placing objects, blank materials, text, clips and textures,
 * the camera with its music, the black fade quad, and buttons. Each scene method fills the public
 * fields of the scripts it attaches, so those scripts start with everything they reference.
 */
using UnityEngine;

/// <summary>
/// The scenes in build order, each built in code as its scene file would be: plain placeholder objects,
/// the project's scripts attached and their public fields set. There is no art: materials, textures and
/// clips are blank.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Battle and Hangar supply their own Build methods; the other scenes are built below.
		Engine.AddScene("splash", Splash);
		Engine.AddScene("main", Battle.Build);
		Engine.AddScene("menuInit", MenuInit);
		Engine.AddScene("intro", Intro);
		Engine.AddScene("hangar", Hangar.Build);
		Engine.AddScene("gManager", Manager);
		Engine.AddScene("end", End);
	}

	public static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject made = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to it. A null parent
		// makes them world coordinates.
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	public static Renderer Paint(GameObject target, string material)
	{
		Renderer painted = target.AddComponent<Renderer>();
		// Every call makes a new Material, so colouring sharedMaterial, as Flash and Battle's
		// Tinted do, affects only this object.
		painted.sharedMaterial = new Material { name = material };
		return painted;
	}

	public static TextMesh Text(string name, Transform parent, float x, float y, string text)
	{
		// The text always sits at local z 0.
		TextMesh mesh = Make(name, parent, x, y, 0).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static AudioClip Clip(string name, float length)
	{
		// The length is set directly in seconds; the clip holds no samples.
		return new AudioClip { name = name, length = length };
	}

	public static Texture Picture(string name)
	{
		return new Texture { name = name };
	}

	/// <summary>A black quad over the view that the scripts fade.</summary>
	public static Renderer Flash(Transform parent)
	{
		Renderer flash = Paint(Make("flash", parent, 0, 0, 1), "flash");
		// Alpha 1 black, so a scene starts fully covered.
		flash.sharedMaterial.color = new Color(0, 0, 0, 1);
		return flash;
	}

	/// <summary>The camera tagged MainCamera, with the music fader.</summary>
	public static GameObject MainCamera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		AudioSource music = camera.AddComponent<AudioSource>();
		music.clip = Clip("music", 60);
		music.volume = 0;
		// The music is already playing at volume 0 when soundController is added.
		music.Play();
		camera.AddComponent<soundController>();
		return camera;
	}

	/// <summary>A button named after its action, which it sends to target.</summary>
	public static botao Button(string action, GameObject target, Transform parent, float x, float y)
	{
		// The object is named after its action, which is how Program's click command finds it by
		// name.
		GameObject button = Make(action, parent, x, y, 0);
		Paint(button, "button");
		button.AddComponent<AudioSource>();
		botao pressed = button.AddComponent<botao>();
		pressed.som = Clip("hover", 0.2f);
		pressed.somClick = Clip("click", 0.2f);
		pressed.str = action;
		pressed.obj = target;
		return pressed;
	}

	static void Manager()
	{
		// Six empty insta slots, the same count as Battle's spawners.
		new GameObject("gameManager").AddComponent<gameManager>().instas = new insta[6];
		new GameObject("KongregateAPI").AddComponent<kongregateAPI>();
	}

	static void Splash()
	{
		GameObject camera = MainCamera();
		splashHandler splash = new GameObject("splash").AddComponent<splashHandler>();
		splash.flashMesh = Flash(camera.transform);
		// The splash's next scene is menuInit.
		splash.cena = "menuInit";
	}

	static menuManager Menu(GameObject camera)
	{
		menuManager menu = new GameObject("menu").AddComponent<menuManager>();
		menu.flashMesh = Flash(camera.transform);
		return menu;
	}

	/// <summary>The panels sit beside each other: options at +15, credits at -15, the clear data question under options.</summary>
	static void MenuInit()
	{
		menuManager menu = Menu(MainCamera());
		Transform root = menu.transform;
		Button("newGame", menu.gameObject, root, 0, 2);
		Button("continueGame", menu.gameObject, root, 0, 1);
		Button("options", menu.gameObject, root, 0, 0);
		Button("creditos", menu.gameObject, root, 0, -1);
		// The options controls sit at x 15: quality on row 2, laser on row 1, and clear data on
		// row 0.
		menu.qGui = Text("quality", root, 15, 2, "Good");
		Button("qualityMinus", menu.gameObject, root, 13, 2);
		Button("qualityPlus", menu.gameObject, root, 17, 2);
		menu.laserGui = Text("laser", root, 15, 1, "Good");
		Button("laserGood", menu.gameObject, root, 13, 1);
		Button("laserFast", menu.gameObject, root, 17, 1);
		Button("confirmClearData", menu.gameObject, root, 15, 0);
		Button("init", menu.gameObject, root, 15, -2);
		// The clear-data question sits at (15, -9.8), under the options panel.
		Text("clear data?", root, 15, -9.8f, "Clear all saved data?");
		Button("eraseData", menu.gameObject, root, 15, -10.8f);
		Text("credits", root, -15, 0, "Credits");
		GameObject sound = Make("audio", root, 5, -3, 0);
		botaoAudio toggle = sound.AddComponent<botaoAudio>();
		sound.AddComponent<GUITexture>();
		// hijo is a GUITexture on a child object; mats holds the sound on and sound off pictures
		// in that order.
		toggle.hijo = Make("icon", sound.transform, 0, 0, 0).AddComponent<GUITexture>();
		toggle.mats = new[] { Picture("sound on"), Picture("sound off") };
		GameObject background = Make("background", null, 0, 0, 5);
		Paint(background, "background");
		// The background sits at z 5 and scrolls at 0.05 along x.
		background.AddComponent<scrollTex>().speedVec = new Vector2(0.05f, 0);
	}

	/// <summary>The two tutorial panels sit at +16 and +32, where the menu's -16 and -32 offsets bring them into view.</summary>
	static void Intro()
	{
		menuManager menu = Menu(MainCamera());
		Transform root = menu.transform;
		// Panels sit at x 0, 16 and 32, each with its button 2 below.
		Text("story", root, 0, 1, "Waves of robots are coming.");
		Button("tutorial1", menu.gameObject, root, 0, -2);
		Text("controls", root, 16, 1, "Move with the keys, aim with the mouse, Fire1 and Fire2 shoot.");
		Button("tutorial2", menu.gameObject, root, 16, -2);
		Text("hangar", root, 32, 1, "Spend xp in the hangar between waves.");
		Button("start", menu.gameObject, root, 32, -2);
	}

	static void End()
	{
		menuManager menu = Menu(MainCamera());
		Transform root = menu.transform;
		Text("the end", root, 0, 1, "All 30 waves cleared. Play again?");
		// The two answers sit 1 to each side of centre.
		Button("yesStart", menu.gameObject, root, -1, 0);
		Button("noStart", menu.gameObject, root, 1, 0);
	}
}
