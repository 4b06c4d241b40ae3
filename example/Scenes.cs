// The scenes, built from the game's scripts and wired as their fields and lookups expect. Art is
// blank placeholders; there is no physics, so Hit stands in for a collision.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Where newRelease downloads the release list: the release-notice server stand-in on loopback.</summary>
	public static string releaseUrl = "http://127.0.0.1:8765/releases.json";

	/// <summary>
	/// Each name is bound to a builder that runs when a load of that name comes due. The six
	/// interludes share one generic builder, differing only in their script type.
	/// </summary>
	public static void Register()
	{
		Engine.Register("tutorial", BuildTutorial);
		Engine.Register("main", BuildMain);
		Engine.Register("chaban1", Interlude<Chaban1>);
		Engine.Register("chaban2", Interlude<Chaban2>);
		Engine.Register("chaban3", Interlude<Chaban3>);
		Engine.Register("chaban4", Interlude<Chaban4>);
		Engine.Register("chaban5", Interlude<Chaban5>);
		Engine.Register("chaban6", Interlude<Chaban6>);
	}

	/// <summary>Every summoned character that still has its collider touches the enemy, once the frame that starts the newest has passed.</summary>
	public static void Hit()
	{
		Engine.Step();
		// Takes the object of the first live component tagged "Enemy"; in the main scene that tag
		// is set only on EnemyCollider. If nothing has the tag, each collision carries null.
		var enemy = Engine.Live().Select(c => c.gameObject).FirstOrDefault(g => g.tag == "Enemy");
		// ToList takes a snapshot, so handlers that destroy objects or remove colliders do not
		// disturb the loop. A Pyonpyon without a BoxCollider2D is skipped.
		foreach (var p in Engine.Live().OfType<Pyonpyon>().Where(p => p.GetComponent<BoxCollider2D>() != null).ToList())
			Engine.Send(p, "OnCollisionEnter2D", new Collision2D(enemy));
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var made = new GameObject(name);
		// The parent is set without keeping world position, and the position is then set locally,
		// so x and y are offsets from the parent, or world coordinates when the parent is null.
		made.transform.SetParent(parent, false);
		made.transform.localPosition = new Vector3(x, y);
		return made;
	}

	static T Add<T>(GameObject target) where T : Component, new() { return target.AddComponent<T>(); }

	static Text Label(string name, Transform parent) { return Add<Text>(Make(name, parent)); }

	/// <summary>A script on an object of its own, with a label for each of its Text fields.</summary>
	static T Panel<T>(string name, Transform parent) where T : MonoBehaviour, new()
	{
		var panel = Add<T>(Make(name, parent));
		// GetFields sees only public fields. Each Text field gets a child labelled with the
		// field's name; for example, a public Text field named score becomes a child "score" under
		// the panel.
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Text)))
			field.SetValue(panel, Label(field.Name, panel.transform));
		return panel;
	}

	/// <summary>
	/// Names are numbered from 1, so Blank("player", 3) gives player1, player2 and player3.
	/// </summary>
	static Sprite[] Blank(string name, int count) { return Enumerable.Range(1, count).Select(i => new Sprite { name = name + i }).ToArray(); }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void Set(object target, string field, object value)
	{
		// Reaches only non-public instance fields. A name that matches none makes GetField return
		// null, so SetValue throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void AddSe()
	{
		var se = Make("Se");
		// With playOnAwake off, this source plays nothing when it is enabled; Se's clips sound
		// only when asked for.
		Add<AudioSource>(se).playOnAwake = false;
		var script = Add<Se>(se);
		script.enemyBossDestroySe = Clip("enemyBossDestroySe");
		// Eight clips, syoutotuSe1 to syoutotuSe8.
		script.syoutotuSe = Enumerable.Range(1, 8).Select(i => Clip("syoutotuSe" + i)).ToArray();
		script.buttonClickSe = Clip("buttonClickSe");
	}

	static void BuildTutorial()
	{
		AddSe();
		var bgm = Make("TutorialBGM");
		var music = Add<TutorialBGM>(bgm);
		music.tutorialBgm1 = Clip("tutorialBgm1");
		music.tutorialBgm2 = Clip("tutorialBgm2");
		var source = Add<AudioSource>(bgm);
		source.clip = music.tutorialBgm1;
		// An AudioSource plays its clip on enable when playOnAwake is set, so keeping it disabled
		// keeps tutorialBgm1 silent until something enables it.
		source.enabled = false;

		var tutorial = Add<Tutorial>(Make("Tutorial"));
		// The two on the left stand at x -8 and -9, the other and the enemy at 8 and 10, all on y
		// 0.
		tutorial.reimu = Make("霊夢", null, -8);
		tutorial.marisa = Make("魔理沙", null, -9);
		tutorial.chiruno = Make("チルノ", null, 8);
		tutorial.enemy = Make("Enemy", null, 10);
		tutorial.fukidasi = Make("Fukidasi");
		tutorial.fukidasiText = Label("FukidasiText", tutorial.fukidasi.transform);
		var copy = Make("TutorialReimu");
		Add<TutorialReimu>(copy);
		tutorial.reimuPrefab = Engine.Prefab(copy);

		// Its children sit at local 0, so they all share the canvas's y of -2.5.
		var canvas = Make("CanvasObjects", null, 0, -2.5f);
		Add<SpriteRenderer>(Make("カード個数", canvas.transform));
		foreach (var name in new[] { "パワーアップ", "キャラ開放", "オプション" }) Add<Image>(Make(name, canvas.transform));
	}

	static void BuildMain()
	{
		Add<Database>(Make("Database"));
		AddSe();
		var bgm = Add<AudioSource>(Make("BGM"));
		bgm.clip = Clip("mainBgm");
		// A saved BGM of 0, or none, starts the main music on load; any other value keeps it
		// silent.
		bgm.playOnAwake = PlayerPrefs.GetInt("BGM", 0) == 0;
		Add<Houti>(Make("Houti"));
		Add<Review>(Make("Review"));
		Add<Ranking>(Make("Ranking"));
		// newRelease's private downloadUrl is pointed at releaseUrl.
		Set(Add<newRelease>(Make("newRelease")), "downloadUrl", releaseUrl);
		Add<UnityAdsInitializer>(Make("UnityAdsInitializer"));
		Add<Util>(Make("Util"));
		Add<AdfurikunUtility>(Make("AdfurikunUtility"));

		var player = Make("Player");
		var script = Add<Player>(player);
		script.PlayerObject = player;
		script.playerSpriteRenderer = Add<SpriteRenderer>(player);
		// 115 sprites, one for each entry of Database.characterNames.
		script.playerSprites = Blank("player", 115);
		var ball = Make("Pyonpyon", player.transform);
		// Hit looks for Pyonpyon components that still have a BoxCollider2D, so the collider goes
		// on this same child.
		Add<Pyonpyon>(ball);
		Add<BoxCollider2D>(ball);
		Add<_2dxFX_Ice>(ball).enabled = false;
		Engine.Prefab(player);
		Add<TapEngun>(Make("TapEngun")).playerObject = player;
		// The pool is handed the Player object itself as its prefab.
		Add<ObjectPool>(Make("ObjectPool")).playerPrefab = player;

		var view = Make("ScrollView");
		var scrollRect = Add<ScrollRect>(view);
		Add<Test>(view)._scrollRect = scrollRect;
		var tower = Add<ScrollNew>(Make("Floors", view.transform));
		tower._scrollRect = scrollRect;
		tower._zakoEnemyCell = Cell("ZakoCell", true);
		tower._bossEnemyCell = Cell("BossCell", true);
		// Unlike the two enemy cells, the empty cell gets no BackgroundCellView.
		tower._noneCell = Cell("NoneCell", false);
		tower._backGrounds = Blank("background", 6);

		var enemy = Make("Enemy", null, 0, 3);
		Add<Enemy>(enemy).bar = Add<EnergyBar>(Make("EnemyBar", enemy.transform));
		// Hit searches by this tag, not by name.
		Make("EnemyCollider", enemy.transform).tag = "Enemy";

		Panel<SumCanvas>("SumCanvas", null);
		var canvas = Make("Canvas").transform;
		Panel<PowerUp>("PowerUp", canvas);
		var characterUp = Panel<CharacterUp>("CharacterUp", canvas);
		// The label exists only because Panel made one for each public Text field, so CharacterUp
		// must be built by Panel before this line runs.
		characterUp.nextCharacterSpriteRenderer = Add<SpriteRenderer>(characterUp.nextCharacterText.gameObject);
		characterUp.playerObject = player;
		Panel<Zouen>("Zouen", canvas);
		var koukan = Panel<DaiyaKoukan>("DaiyaKoukan", canvas);
		koukan._baisokuBuyObject = Make("BaisokuBuy", koukan.transform);
		koukan._baisokuButtonObject = Make("BaisokuButton", canvas);
		// The speed-up button shows only when baisokuFlg is saved as 1.
		koukan._baisokuButtonObject.SetActive(PlayerPrefs.GetInt("baisokuFlg", 0) == 1);
		Panel<Tensei>("Tensei", canvas);
		Panel<Option>("Option", canvas);
		var present = Make("Present", canvas);
		Add<Image>(present);
		Add<Button>(present);
		Add<Present>(present);
		Add<Share>(Make("Share", canvas));
		Add<Yajirusi>(Make("Yajirusi", canvas)).canvasTransform = canvas;
		// Built with its labels and then hidden until opened.
		Panel<Data>("Data", null).gameObject.SetActive(false);

		var zukan = Make("ZukanCanvas");
		var entry = Make("ZukanEntry");
		Add<Image>(Make("EnemyImage", entry.transform));
		var detail = Panel<ZukanDetail>("ZukanDetail", null);
		detail.rect = (RectTransform)detail.transform;
		// Like the list entry, the detail has an EnemyImage, but nested one level deeper under
		// Frame.
		Add<Image>(Make("EnemyImage", Make("Frame", detail.transform).transform));
		Add<Zukan>(entry).EnemyDetailCanvas = Engine.Prefab(detail.gameObject);
		// ScrollController's private prefab field gets the entry template's transform.
		Set(Add<ScrollController>(Make("ZukanList", zukan.transform)), "prefab", Engine.Prefab(entry).transform);
		// The whole encyclopedia stays hidden until something shows it, for example "open
		// ZukanCanvas".
		zukan.SetActive(false);
	}

	static RectTransform Cell(string name, bool enemy)
	{
		var cell = Make(name);
		Add<Image>(cell);
		Label("Text", cell.transform);
		if (enemy) Add<BackgroundCellView>(cell);
		return (RectTransform)Engine.Prefab(cell).transform;
	}

	/// <summary>An interlude: its script with a label for each Text field and a character for each GameObject.</summary>
	static void Interlude<T>() where T : MonoBehaviour, new()
	{
		var script = Panel<T>(typeof(T).Name, null);
		// The first character stands at x -14.5 and each later one 1.5 to its right: -13, -11.5
		// and so on, all on y 0.
		float x = -16;
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			field.SetValue(script, Make(field.Name == "enemy" ? "Enemy" : field.Name, null, x += 1.5f));
		var enemy = GameObject.Find("Enemy");
		// Only when an object named Enemy exists does it get the hologram effect.
		if (enemy != null) Add<_2dxFX_Hologram>(enemy);
	}
}
