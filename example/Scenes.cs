/*
 * Fills the freshly cleared scene when Application.Load calls Build. Each new GameObject joins the
 * scene's list as it is constructed, so creation order is the order in which scripts get Start and
 * Update. Scripts find each other only through the fields set here. Prefabs are taken back out of
 * the list so they stay out of the frames.
 */
using System.Linq;
using UnityEngine;

// What Unity's scenes would hold, built in code: scene 0 the menu, scenes 1 to 20 the levels, with
// the public fields wired as the scenes would and blank placeholder art.
public static class Scenes {
	public static void Build(int index)
	{
		// Every index other than 0 builds the same level, whatever its value.
		if (index == 0)
			Menu();
		else
			Level();
	}

	static void Menu()
	{
		var music = new GameObject("Music");
		Sound(music, "menu_music");
		var admob = new GameObject("Admob");
		admob.AddComponent<AdmobBanner>();
		admob.AddComponent<AdmobInterstitial>();
		new GameObject("ChartBoost").AddComponent<ChartBoost>();
		new GameObject("HeyZap").AddComponent<HeyZap>();
		new GameObject("EscapeKey").AddComponent<EscapeKey>();
		var o = new GameObject("MainUI");
		// Placeholders runs before the fields below are assigned. Each GUI draw then prints the
		// field's name, such as "button level_btn".
		var ui = Placeholders(o.AddComponent<MainUI>());
		ui.sound_clip = Sound(o, "click");
		ui.objsound_ = music;
		ui.admob = admob;
	}

	static void Level()
	{
		var rat = new GameObject("Rat");
		var player = rat.AddComponent<Rat_Player>();
		player.anim = Controller(rat, "Dead", "dead");
		// Only the run clip gets an AudioSource on the rat. The dead clip is a bare clip.
		player.sound_ = new[] { Sound(rat, "run"), Clip("dead") };
		// Inactive, the enemy gets no Start or Update until something turns it on.
		player.enemy = new GameObject("Enemy") { active = false };
		var enemy = player.enemy.AddComponent<EnemyAI>();
		enemy.anim = player.enemy.AddComponent<Animator>();
		enemy.t_dis = 5;

		// The tag makes the camera what FindGameObjectWithTag("MainCamera") returns.
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		// A 30° pitch gives forward (0, -0.5, 0.866). With the default distance of 2, CameraFollow
		// puts the camera at the rat plus (0, 1, -1.73).
		cam.transform.eulerAngles = new Vector3(30, 0, 0);
		cam.AddComponent<CameraFollow>().target = rat;
		// The enemy aims at the camera, not the rat.
		enemy.target = cam;

		var points = new GameObject("Points");
		points.transform.position = new Vector3(0, 0.5f, 2);
		// Alpha 0 keeps the popup invisible until a drop shows it.
		points.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		Sound(points, "points");
		points.AddComponent<PointsAnimation>();
		points.AddComponent<LookAt>();

		// Only these three go into control.items. Bone is in the scene but unlisted, which is what
		// the tests drop as a wrong item.
		var items = new[] { Item("Cheese"), Item("Bread"), Item("Apple") };
		Item("Bone");
		new GameObject("Cocoon").AddComponent<Collider>();
		var music = new GameObject("Music");
		Sound(music, "level_music");

		var o = new GameObject("GameControl");
		var control = Placeholders(o.AddComponent<GameControl>());
		o.AddComponent<AudioSource>();
		control.items = items;
		// One zeroed slot for each listed item, in the same order.
		control.item_drop_chk = new int[items.Length];
		control.time_ = 60;
		control.Chance_ = 2;
		// The order matters: the tests hear click, win and lose played from these slots.
		control.sound_ = new[] { Clip("click"), Clip("win"), Clip("lose") };
		control.Player_ = rat;
		control.gamesound_ = music;
		control.cam = cam;
		// One object serves as both the spawn point and the points display.
		control.spawnPoint = control.show_pts = points;
		control.controls_ = new GameObject("Controls");

		var box = new GameObject("Box");
		box.AddComponent<Collider>();
		Sound(box, "drop");
		box.AddComponent<ColliderCheck>().controller_ = control;

		var mainRat = new GameObject("MainRat");
		mainRat.transform.position = new Vector3(-4, 0, 6);
		var carrier = mainRat.AddComponent<MainRat>();
		carrier.anim = Controller(mainRat, "begin", "idle02");
		// The position is set before the parent. The parent setter keeps the world pose, so
		// localPosition becomes (0, 0.3, 0.3) under MainRat at (-4, 0, 6).
		carrier.s_point = new GameObject("SpawnPoint").transform;
		carrier.s_point.position = new Vector3(-4, 0.3f, 6.3f);
		carrier.s_point.parent = mainRat.transform;
		// The carrier instantiates clones of these, named e.g. "Cheese(Clone)".
		carrier.items = new[] { "Cheese", "Bread", "Apple", "Bone", "Fish", "Egg", "Corn" }.Select(Prefab).ToArray();
		new GameObject("wallPick").AddComponent<Collider>();
		new GameObject("walldrop").AddComponent<Collider>();
	}

	// An item the player drags: it can fall into the box and spin against the others.
	static GameObject Item(string name)
	{
		var item = new GameObject(name);
		item.AddComponent<Collider>();
		item.AddComponent<Rigidbody>();
		item.AddComponent<DragSound>();
		return item;
	}

	// A prefab lies outside the scene until it is instantiated.
	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		// The constructor has just added it to the scene's list. Removing it hides it from
		// Host.Find and from every frame.
		Application.objects.Remove(prefab);
		return prefab;
	}

	// The animator controller's one transition: setting the bool true enters the state.
	static Animator Controller(GameObject o, string boolName, string state)
	{
		var animator = o.AddComponent<Animator>();
		// The starting state is "Base Layer.idle". Setting boolName true moves it to "Base Layer."
		// + state.
		animator.Play("idle");
		animator.enters[boolName] = "Base Layer." + state;
		return animator;
	}

	static AudioClip Clip(string name)
	{
		// A length of 1 makes isPlaying true for one second after Play.
		return new AudioClip { name = name, length = 1 };
	}

	static AudioClip Sound(GameObject o, string clip)
	{
		// The source and the caller hold the same clip.
		return (o.AddComponent<AudioSource>().clip = Clip(clip));
	}

	// Blank placeholder art: each style and texture left unset is named after its field.
	static T Placeholders<T>(T script)
	{
		// GetFields sees public instance fields only. Fields of other types are left alone.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(script, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(Texture))
				f.SetValue(script, new Texture { name = f.Name, width = 400, height = 300 });
		return script;
	}
}
