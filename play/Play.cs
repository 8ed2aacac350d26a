// The start: builds the Menu and Game scenes from src/'s scripts and plays them from typed commands.
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Play {
	public static void Main () {
		Run (System.Console.In, System.Console.Out);
	}

	/// <summary>
	/// Resets the world, then answers each input line with the report that Do returns. It stops at
	/// end of input or as soon as a Quit sets Engine.quit, so any lines after that are never read.
	/// </summary>
	public static void Run (TextReader input, TextWriter output) {
		Start ();
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null)
			output.WriteLine (Do (line));
	}

	public static void Start () {
		// Destroys every object, even those marked by DontDestroyOnLoad, so each run starts from
		// the same Menu scene. The ToArray copy is needed because Destroy removes entries from
		// Engine.objects while the loop walks them.
		foreach (GameObject g in Engine.objects.ToArray ()) Object.Destroy (g);
		Input.axes.Clear ();
		Time.time = 0;
		Engine.quit = false;
		// The scene builders must be registered before Load looks them up by name.
		Engine.levels["Menu"] = MenuScene;
		Engine.levels["Game"] = GameScene;
		Engine.Load ("Menu");
	}

	public static string Do (string line) {
		string[] word = line.Split (' ');
		int frames = 1;
		float value;
		// The click command sends the second word as a message to the first active Menu. Hold sets
		// an axis from a float read in invariant culture. Press marks a button down only until the
		// end of the next frame. Wait N runs N frames. Any other shape is answered with "can't
		// read" and runs no frame, while each other command runs one frame.
		if (word.Length == 2 && word[0] == "click")
			(Object.FindObjectOfType (typeof (Menu)) as Menu).SendMessage (word[1]);
		else if (word.Length == 3 && word[0] == "hold" && float.TryParse (word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			Input.axes[word[1]] = value;
		else if (word.Length == 2 && word[0] == "press")
			Input.pressed.Add (word[1]);
		else if (!(word.Length == 2 && word[0] == "wait" && int.TryParse (word[1], out frames)))
			return "can't read: " + line;
		// A frame count of zero or less runs nothing and only reports the screen. The loop also
		// stops early once a Quit sets Engine.quit.
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame ();
		return Screen ();
	}

	/// <summary>
	/// Sounds are taken and then cleared, so each sound shows in one report only. With no active
	/// ManageLevel the report lists the open menu pages and the held choices. Otherwise it lists
	/// the room, the counter, the players, pause, fade alpha, wasted marks and live shots.
	/// </summary>
	static string Screen () {
		string sounds = string.Join (" ", AudioSource.played.ConvertAll (clip => clip.name));
		AudioSource.played.Clear ();
		ManageLevel level = Object.FindObjectOfType (typeof (ManageLevel)) as ManageLevel;
		if (level == null) {
			ManageGameScript choice = (Object.FindObjectOfType (typeof (Menu)) as Menu).ManageGame.GetComponent (typeof (ManageGameScript)) as ManageGameScript;
			string pages = "";
			// Only active canvases are found, so hidden pages drop out, giving for example "menu:
			// ChoosePlayerPage".
			foreach (Canvas page in Object.FindObjectsOfType (typeof (Canvas))) pages += page.gameObject.name + " ";
			return "menu: " + pages + "| players " + choice.SelectedPlayer + " | levels " + choice.SelectedLevels;
		}
		// Both players share one marks parent in GameScene, so the wasted count read through
		// Player1 covers kills of either player.
		return level.currentLvl.name + " | " + level.TotalLevel.text + Show (level.Player1) + Show (level.Player2)
			+ " | pause " + (level.PauseUI.active ? "on" : "off") + " | fade " + Number (level.FadeBackground.renderer.material.color.a)
			+ " | wasted " + (level.Player1.GetComponent (typeof (Controller2D)) as Controller2D).tagParent.childCount
			+ " | shots " + Object.FindObjectsOfType (typeof (Projectile)).Length + " | sounds " + sounds;
	}

	/// <summary>
	/// Facing comes from the sign of the x scale, where negative means left, giving for example
	/// "Player1 0.00,0.90 right 0".
	/// </summary>
	static string Show (GameObject player) {
		if (!player.active) return " | " + player.name + " out";
		Transform t = player.transform;
		return " | " + player.name + " " + Number (t.position.x) + "," + Number (t.position.y) + (t.localScale.x < 0 ? " left " : " right ")
			+ (player.GetComponent (typeof (Controller2D)) as Controller2D).ScoreText.text;
	}

	/// <summary>
	/// Invariant culture keeps a dot as the decimal point under any locale, so reports compare as
	/// fixed strings.
	/// </summary>
	static string Number (float value) {
		return value.ToString ("0.00", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only MainPage starts shown; the other pages are built hidden under the Menu object. The tag
	/// on ManageGame lets FindGameObjectWithTag reach it.
	/// </summary>
	static void MenuScene () {
		MainCamera ();
		GameObject manageGame = Make ("ManageGame");
		manageGame.tag = "ManageGame";
		manageGame.AddComponent<ManageGameScript> ();
		Menu menu = Make ("Menu").AddComponent<Menu> ();
		menu.ManageGame = manageGame;
		menu.MainPage = Make ("MainPage", menu.transform).AddComponent<Canvas> ();
		menu.ChoosePlayerPage = Page ("ChoosePlayerPage", menu);
		menu.ReadyToPlayPage = Page ("ReadyToPlayPage", menu);
		menu.HowToPlayPage = Page ("HowToPlayPage", menu);
		menu.HowToPlayPage2 = Page ("HowToPlayPage2", menu);
		menu.CreditsPage = Page ("CreditsPage", menu);
	}

	static Canvas Page (string name, Menu menu) {
		return Hidden (Make (name, menu.transform)).AddComponent<Canvas> ();
	}

	/// <summary>
	/// Do's click reaches the Menu on the camera, which is how buttons such as GameToMenu work
	/// during a match. The one hidden Projectile is the template given to each room's gun.
	/// </summary>
	static void GameScene () {
		GameObject camera = MainCamera ();
		camera.AddComponent<Menu> ();
		ManageLevel level = camera.AddComponent<ManageLevel> ();
		level.FadeBackground = Make ("FadeBackground");
		level.FadeBackground.AddComponent<Renderer> ();
		level.UI = Make ("UI").AddComponent<Canvas> ();
		level.TotalLevel = Make ("TotalLevel", level.UI.transform).AddComponent<Text> ();
		level.PauseUI = Make ("PauseUI").AddComponent<Canvas> ();
		Transform marks = Make ("Wasted").transform;
		level.Player1 = Player (1, level.UI, marks);
		level.Player2 = Player (2, level.UI, marks);
		GameObject shot = Hidden (Make ("Projectile"));
		shot.AddComponent<Projectile> ();
		Box (shot, 0, 0.5f, 0.3f, true);
		level.LVL = new GameObject[] { Room ("Room1", shot), Room ("Room2", shot) };
	}

	/// <summary>
	/// The solid 0.8 by 1.8 box is centred on the player. Standing on ground whose top is 0
	/// therefore puts the player at y 0.9.
	/// </summary>
	static GameObject Player (int playerNum, Canvas ui, Transform marks) {
		GameObject player = Make ("Player" + playerNum);
		player.tag = "Player";
		player.AddComponent<Rigidbody2D> ();
		Box (player, 0, 0.8f, 1.8f, false);
		player.AddComponent<AudioSource> ();
		Controller2D controller = player.AddComponent<Controller2D> ();
		controller.playerNum = playerNum;
		controller.jumpHeight = 300;
		controller.dist = 1;
		controller.animator = player.AddComponent<Animator> ();
		controller.ScoreText = Make ("ScoreP" + playerNum, ui.transform).AddComponent<Text> ();
		controller.tagParent = marks;
		controller.WastedP1 = Hidden (Make ("WastedP1"));
		controller.WastedP2 = Hidden (Make ("WastedP2"));
		controller.KillSound = Clips ("Kill1", "Kill2");
		return player;
	}

	// The README's "A room" tells where each thing stands.
	static GameObject Room (string name, GameObject shot) {
		GameObject room = Hidden (Make (name));
		// The ground's top edge is at -5 + 10/2 = 0.
		Box (Make ("Ground", room.transform, 0, -5), 0, 40, 10, false);
		Spawn spawn = Make ("Spawn", room.transform, 0, 1).AddComponent<Spawn> ();
		spawn.j = spawn.transform;
		Trigger ("Door", room, -7, 3).AddComponent<Door> ().DoorSound = Clips ("Door");
		Trigger ("Spike", room, 4, 0.5f).AddComponent<Pointe> ();
		Bumper bumper = Trigger ("Bumper", room, -3, 1).AddComponent<Bumper> ();
		bumper.bumperForce = new Vector2 (200, 0);
		bumper.bumpSound = Clips ("Bump1", "Bump2");
		GameObject gun = Make ("Gun", room.transform, 12, 3);
		gun.AddComponent<AudioSource> ();
		ManageGun shooter = gun.AddComponent<ManageGun> ();
		shooter.projectileDelay = 3;
		shooter.ProjectileNormal = shot;
		// Make sets absolute positions, so the muzzle stands 0.5 left of the gun at 12, 3.
		shooter.SpawnProjectile = Make ("Muzzle", gun.transform, 11.5f, 3).transform;
		shooter.projectileParent = Make ("Shots", room.transform).transform;
		shooter.GunShotSound = Clips ("GunShot")[0];
		return room;
	}

	/// <summary>
	/// The box centre is raised by half the height, so the box spans from the object's y up to y
	/// plus height. For example, the door at x -7 covers y 0 to 3.
	/// </summary>
	static GameObject Trigger (string name, GameObject room, float x, float height) {
		GameObject g = Make (name, room.transform, x);
		Box (g, height / 2, 1, height, true);
		g.AddComponent<AudioSource> ();
		return g;
	}

	static GameObject MainCamera () {
		GameObject camera = Make ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		return camera;
	}

	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.position = new Vector3 (x, y);
		return g;
	}

	/// <summary>
	/// Hiding a root also hides its children, since activeInHierarchy looks up the parent chain.
	/// </summary>
	static GameObject Hidden (GameObject g) {
		g.active = false;
		return g;
	}

	static void Box (GameObject g, float centerY, float width, float height, bool trigger) {
		Collider2D box = g.AddComponent<Collider2D> ();
		box.center = new Vector2 (0, centerY);
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Each clip carries only a name, which is what the sounds part of the report prints.
	/// </summary>
	static AudioClip[] Clips (params string[] names) {
		return System.Array.ConvertAll (names, name => new AudioClip { name = name });
	}
}
