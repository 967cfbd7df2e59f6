// The start: builds what the game's scene would hold, with blank placeholder art and sound, and does
// the engine's and the player's part: frames, touches and the platform's connectivity report.
// Commands, one a line on standard input: click BUTTON, wait SECONDS, hit KIND DAMAGE,
// battery LEVEL, state (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Holoville.HOTween;

/// <summary>
/// Builds the whole scene in code and then answers one text command at a time. The fields keep the
/// pieces that Execute and State read after construction.
/// </summary>
public class Host
{
	/// <summary>
	/// Seconds per simulated frame. Every Engine.Run call in this class steps this much, so wait 2
	/// runs Round(2 / FRAME) = 60 frames.
	/// </summary>
	public const float FRAME = 1f / 30;
	/// <summary>
	/// The kinds that hit accepts. Each is compared with a live PoolObject's class name in lower
	/// case, so tnt finds Tnt.
	/// </summary>
	static readonly string[] KINDS = { "jet", "missile", "human", "tnt" };
	public UIController ui;
	public MenuScreen menu;
	public SoundController sound;
	public BatteryController battery;
	/// <summary>
	/// Filled by Panel under the names it is given. A later panel that reused a name would replace
	/// the earlier entry, and click looks names up here.
	/// </summary>
	public Dictionary<string, tk2dUIItem> buttons = new Dictionary<string, tk2dUIItem> ();

	/// <summary>
	/// Reads commands until the end of input. Only answers that are not null are printed, so click,
	/// wait, hit and battery print nothing when they succeed.
	/// </summary>
	public static void Main ()
	{
		Host host = new Host ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string answer = host.Execute (line);
			if (answer != null)
				Console.WriteLine (answer);
		}
	}

	// Everything is built under one inactive root, so each Awake sees its fields once it is activated.
	public Host ()
	{
		GameObject root = new GameObject ("Scene");
		root.SetActive (false);
		Transform scene = root.transform;

		// The camera sits at the origin. With orthographic size 384 and aspect 4/3 its view spans
		// 1024 by 768 units: x runs from -512 to 512 and y from -384 to 384.
		Camera camera = Add<Camera> ("Main Camera", scene, 0, 0);
		camera.orthographicSize = 384;
		camera.aspect = 4f / 3;

		sound = Add<SoundController> ("Sound", scene, 0, 0);
		sound.musicSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.effectSource = sound.gameObject.AddComponent<AudioSource> ();
		// SoundController.Play finds clips by name, so the game's calls must use these names. Any
		// other name leaves the source with a null clip.
		sound.clips = new[] { "mainmenu", "gameplay", "success", "fail" }.Select (n => new AudioClip { name = n }).ToArray ();
		Add<ScoreController> ("Score", scene, 0, 0);

		GameController game = Add<GameController> ("Game", scene, 0, 0);
		game.alphaBlackShader = new Shader { name = "AlphaBlack" };
		// The four monster positions are local to the Game object at the origin. They share y
		// -150, except Fade, which is 550 lower.
		game.monsterPrepPosition = Add<Transform> ("Prep", game.transform, -900, -150);
		game.monsterShownPosition = Add<Transform> ("Shown", game.transform, -350, -150);
		game.monsterFadePosition = Add<Transform> ("Fade", game.transform, -350, -700);
		game.monsterHidPosition = Add<Transform> ("Hid", game.transform, -2000, -150);
		// The monsters get unlockThreshold 0, 10 and 30 in that order, and the menu's name label
		// starts on the first of them.
		game.monsters = new[] { Monster (game, "Rex", 0), Monster (game, "Blob", 10), Monster (game, "Kraken", 30) };

		// UIController sits beside HTSequence, and every panel is created under this object, so
		// all panel controls are children of the object whose HTSequence gathers them.
		GameObject uiObject = Add<HTSequence> ("UI", scene, 0, 0).gameObject;
		ui = uiObject.AddComponent<UIController> ();
		// Panel parents each panel to ui.transform, so ui must already be set here.
		menu = Panel<MenuScreen> (HTSequenceId.MainMenuScreen, "play", "next");
		menu.btnPlay = buttons ["play"];
		menu.btnPlay.gameObject.AddComponent<ScaleThrobbingAnimation> ();
		menu.btnRightArrow = buttons ["next"];
		menu.txtMonsterName = Add<tk2dTextMesh> ("MonsterName", menu.transform, 0, 200);
		menu.txtMonsterName.text = game.monsters [0].monsterName;
		menu.counterStreak = Add<tk2dTextMesh> ("Streak", menu.transform, -300, 300);
		menu.counterBodyCount = Add<tk2dTextMesh> ("BodyCount", menu.transform, 300, 300);
		// The threshold text lives under a label that starts inactive. State reports the text only
		// while this label is active and prints - otherwise.
		Transform label = Add<Transform> ("UnlockLabel", menu.transform, 0, 150);
		label.gameObject.SetActive (false);
		menu.unlockThreshold = Add<tk2dTextMesh> ("UnlockThreshold", label, 0, 0);
		GameScreen gameScreen = Panel<GameScreen> (HTSequenceId.GamePlayScreen, "pause");
		gameScreen.btnPause = buttons ["pause"];
		PauseScreen pause = Panel<PauseScreen> (HTSequenceId.PauseScreen, "resume", "quit");
		pause.btnResume = buttons ["resume"];
		pause.btnQuit = buttons ["quit"];
		GameOverScreen gameOver = Panel<GameOverScreen> (HTSequenceId.GameOverScreen, "retry", "close");
		gameOver.btnRetry = buttons ["retry"];
		gameOver.btnClose = buttons ["close"];
		// The panels are listed in the order main menu, game, pause, game over.
		ui.panels = new UIPanel[] { menu, gameScreen, pause, gameOver };

		Add<PoolManager> ("Pools", scene, 0, 0);
		Transform prefabs = Add<Transform> ("Prefabs", scene, 0, 0);
		// Every prefab sits under this inactive object, so none of their scripts wake.
		// FindObjectsOfType skips them too, and with it State's counts and hit's search, so only
		// pooled copies are counted.
		prefabs.gameObject.SetActive (false);
		ParticleSystem boom = Add<ParticleSystem> ("Boom", prefabs, 0, 0);
		Missile missile = Add<Missile> ("Missile", prefabs, 0, 0);
		missile.fumesPS = Add<ParticleSystem> ("Fumes", missile.transform, 0, 0);
		// One Boom particle system serves as the missile's explosion, the missile's player-hit
		// effect and the jet's explosion.
		missile.boom_PS = missile.PlayerHit_PS = boom;
		missile.mCollider = missile.gameObject.AddComponent<BoxCollider2D> ();
		Jet jet = Add<Jet> ("Jet", prefabs, 0, 0);
		jet.gameObject.AddComponent<BoxCollider2D> ();
		jet.boom_PS = boom;
		jet.missilePrefab = missile;
		jet.missileAttachment = Add<Transform> ("MissileAttachment", jet.transform, 0, -20);
		jet.m_speed = 250;
		Human human = Add<Human> ("Human", prefabs, 0, 0);
		human.gameObject.AddComponent<BoxCollider2D> ();
		human.spriteRenderer = Sprite ("Sprite", human.transform, 0, 0);
		human.animator = human.spriteRenderer.gameObject.AddComponent<tk2dSpriteAnimator> ();
		human.destructionPS = Add<ParticleSystem> ("Blood", human.transform, 0, 0);
		Tnt tnt = Add<Tnt> ("Tnt", prefabs, 0, 0);
		tnt.gameObject.AddComponent<BoxCollider2D> ();
		tnt.barrelSprite = Sprite ("Barrel", tnt.transform, 0, 0);
		tnt.explosionPS = Add<ParticleSystem> ("Explosion", tnt.transform, 0, 0);
		tnt.explosionAS = tnt.gameObject.AddComponent<AudioSource> ();
		Tank tank = Add<Tank> ("Tank", prefabs, 0, 0);
		tank.cannonPivot = Add<Transform> ("Cannon", tank.transform, 0, 20);
		// LookRotation points the cannon's z axis along (-1, 0.2, 0), that is, to the left and
		// slightly up.
		tank.cannonPivot.rotation = Quaternion.LookRotation (new Vector3 (-1, 0.2f, 0));
		tank.fire_PS = Add<ParticleSystem> ("Fire", tank.cannonPivot, 0, 0);
		// The pool sizes cap how many of each can be out at once: 4 jets, 8 missiles, 12 humans
		// and 4 barrels.
		Add<Pool> ("Pool", scene, 0, 0).objectPools = new[] { Pool (jet, 4), Pool (missile, 8), Pool (human, 12), Pool (tnt, 4) };

		Animation clip = Add<Animation> ("Foreground", scene, 0, 0);
		// The Animation never moves its own time; ForegroundClip does that. JetController uses
		// this same Animation, and HumanGenerator and TankGenerator use its transform.
		clip.gameObject.AddComponent<ForegroundClip> ().anim = clip;
		JetController jets = Add<JetController> ("Jets", scene, 700, 200);
		jets.jetPrefab = jet;
		jets.anim = clip;
		jets.minWaitTime = 2;
		jets.waitTime = 4;
		// Each path is one cubic segment of four points (start, two controls, end) in the Jets
		// object's local space. The first path therefore starts at world (700, 300).
		Add<BezierSplineComponent> ("Path1", jets.transform, 0, 0).points = Points (0, 100, -400, 150, -900, -50, -1500, 200);
		Add<BezierSplineComponent> ("Path2", jets.transform, 0, 0).points = Points (0, -50, -500, -250, -1000, 250, -1500, 100);
		HumanGenerator humans = Add<HumanGenerator> ("Humans", scene, 560, -300);
		humans.humanPrefab = human;
		humans.tntPrefab = tnt;
		humans.foregroundTransform = clip.transform;
		humans.minWaitTime = 1;
		humans.waitTime = 3;
		TankGenerator tanks = Add<TankGenerator> ("Tanks", scene, 600, -330);
		tanks.tankPrefab = tank;
		tanks.foregroundTransform = clip.transform;

		Add<UnityAdsController> ("Ads", scene, 0, 0);
		battery = Add<BatteryController> ("Battery", scene, 450, 350);
		battery.batteryFill = Sprite ("Fill", battery.transform, 0, 0);
		battery.batteryOutline = Sprite ("Outline", battery.transform, 0, 0);
		// Thresholds paired with colours, passed unsorted in the order 0.5, 0, 0.2.
		battery.batteryColors = new[] { Level (0.5f, new Color (0, 1, 0)), Level (0, Color.red), Level (0.2f, new Color (1, 1, 0)) };

		// Activating the root wakes the whole tree: each script's Awake and then its OnEnable run
		// with every field above already set.
		root.SetActive (true);
		// Runs one frame, so every script's Start and one Update have run before the first command
		// is read.
		Engine.Run (1, FRAME);
		// Posted once at start as the platform's connectivity report.
		NotificationCenter.Post (NotificationType.InternetConnectivityChange);
	}

	/// <summary>
	/// Returns a component already on the object if there is one. Every new GameObject has a
	/// Transform, so Add&lt;Transform&gt; gives that one back instead of adding a second.
	/// </summary>
	static T Add<T> (string name, Transform parent, float x, float y) where T : Component
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}

	/// <summary>
	/// Gives the sprite's object a Renderer beside the sprite.
	/// </summary>
	static tk2dSprite Sprite (string name, Transform parent, float x, float y)
	{
		tk2dSprite sprite = Add<tk2dSprite> (name, parent, x, y);
		sprite.gameObject.AddComponent<Renderer> ();
		return sprite;
	}

	/// <summary>
	/// Each monster starts at (-2000, -150), the same place as the Hid position. It gets a Body
	/// renderer whose material carries an Unlit/Transparent shader, eyes, two hit points, a lock
	/// sprite and rays.
	/// </summary>
	static MonsterController Monster (GameController game, string name, int threshold)
	{
		MonsterController monster = Add<MonsterController> (name, game.transform, -2000, -150);
		monster.monsterName = name;
		monster.unlockThreshold = threshold;
		monster.bodyTransform = Add<SkinnedMeshRenderer> ("Body", monster.transform, 0, 0).transform;
		monster.bodyTransform.renderer.material = new Material { shader = new Shader { name = "Unlit/Transparent" } };
		Add<SpriteRenderer> ("Eyes", monster.bodyTransform, 0, 60);
		monster.hitPoints = new[] { Add<Transform> ("Head", monster.transform, 0, 100), Add<Transform> ("Chest", monster.transform, 20, 0) };
		monster.lockSprite = Sprite ("Lock", monster.transform, 0, 0);
		monster.rays = Add<Transform> ("Rays", monster.transform, 0, 0);
		return monster;
	}

	// A panel with a background that scales in, a title that fades in and buttons that slide in.
	T Panel<T> (HTSequenceId id, params string[] buttonNames) where T : UIPanel
	{
		// The panel's object is named after its id, and so is its title text below.
		T panel = Add<T> (id.ToString (), ui.transform, 0, 0);
		panel.panelId = id;
		HTScaleAnimation scale = Add<HTScaleAnimation> ("Background", panel.transform, 0, 0);
		scale.gameObject.AddComponent<tk2dSlicedSprite> ();
		scale.scale = new Vector3 (0.5f, 0.5f, 1);
		scale.easeType = EaseType.EaseOutElastic;
		HTFadeAnimation fade = Add<HTFadeAnimation> ("Title", panel.transform, 0, 320);
		fade.gameObject.AddComponent<tk2dTextMesh> ().text = id.ToString ();
		fade.targetColor = new Color (1, 1, 1, 0);
		fade.easeType = EaseType.AnimationCurve;
		fade.curve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));
		HTControl[] controls = { scale, fade };
		foreach (string name in buttonNames) {
			// controls grows by one per button, so buttons are placed 200 apart from x -100. With
			// two names, the first sits at -100 and the second at 100, both at y -250.
			tk2dUIItem button = Sprite (name, panel.transform, 200 * controls.Length - 500, -250).gameObject.AddComponent<tk2dUIItem> ();
			HTMoveAnimation move = button.gameObject.AddComponent<HTMoveAnimation> ();
			move.positionOffset = new Vector3 (0, -600, 0);
			move.space = AnimationSpace.Local;
			move.easeType = EaseType.EaseOutQuad;
			move.delay = 0.1f;
			// Kept by name for click and for the screen fields that are set after Panel returns.
			buttons [name] = button;
			controls = controls.Concat (new HTControl[] { move }).ToArray ();
		}
		// Every control gets the panel's id, so HTSequence puts the background, title and buttons
		// into the same sequence.
		foreach (HTControl control in controls)
			control.animationName = id;
		return panel;
	}

	static ObjectPool Pool (PoolObject prefab, int count)
	{
		return new ObjectPool { prefab = prefab, count = count };
	}

	static BatteryColor Level (float percentage, Color color)
	{
		return new BatteryColor { percentage = percentage, color = color };
	}

	static Vector3[] Points (params float[] xy)
	{
		// Each pair of numbers becomes a point with z 0. xy.Length / 2 rounds down, so an odd last
		// value is dropped.
		return Enumerable.Range (0, xy.Length / 2).Select (i => new Vector3 (xy [2 * i], xy [2 * i + 1], 0)).ToArray ();
	}

	// Returns what the command prints, or null.
	public string Execute (string line)
	{
		// Repeated spaces are ignored. An empty line leaves no words and ends at unknown command.
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try {
			// A missing argument throws IndexOutOfRangeException and a number that does not parse
			// throws FormatException. Both end at unknown command, as an unknown button name or
			// kind does.
			switch (words.Length == 0 ? "" : words [0]) {
			case "click":
				if (!buttons.ContainsKey (words [1]))
					break;
				// A known button whose object is not active in the hierarchy is reported by name
				// rather than clicked.
				if (!buttons [words [1]].gameObject.activeInHierarchy)
					return "not on screen: " + words [1];
				buttons [words [1]].SimulateClick ();
				return null;
			case "wait":
				// Seconds become whole frames: wait 0.5 runs Round(0.5 × 30) = 15 frames, and zero
				// or a negative time runs none.
				Engine.Run ((int)Math.Round (Number (words [1]) / FRAME), FRAME);
				return null;
			case "hit":
				if (!KINDS.Contains (words [1]))
					break;
				float damage = Number (words [2]);
				// Takes the first live object, in creation order, whose lower-case class name is
				// the kind and whose collider is enabled. Prefabs are never found because they are
				// inactive.
				PoolObject target = UnityEngine.Object.FindObjectsOfType<PoolObject> ().FirstOrDefault (p => p.GetType ().Name.ToLower () == words [1] && p.collider2D.enabled);
				if (target == null)
					return "none: " + words [1];
				((dynamic)target).ApplyDamage (damage);
				return null;
			case "battery":
				battery.Percentage = Number (words [1]);
				return null;
			case "state":
				return State ();
			}
		} catch (FormatException) {
		} catch (IndexOutOfRangeException) {
		}
		return "unknown command";
	}

	/// <summary>
	/// Always parsed with the invariant culture, so the decimal separator is a dot whatever the
	/// machine's locale.
	/// </summary>
	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One line of key=value pairs. menu and battery each hold several values joined by | inside
	/// quotes.
	/// </summary>
	public string State ()
	{
		MonsterController monster = GameController.Instance.currentMonster;
		Transform label = menu.unlockThreshold.transform.parent;
		// locked prints the opposite of IsUnlocked. best and bodies read the saved prefs, or 0
		// when absent. humans is the length of HumanGenerator's list, while the other counts are
		// live objects.
		return string.Format (CultureInfo.InvariantCulture, "panel={0} music={1} sound={2} monster={3} locked={4} menu=\"{5}|{6}|{7}|{8}\" score={9} best={10} bodies={11} " +
			"jets={12} missiles={13} humans={14} tnt={15} tanks={16} timeScale={17} ads={18} battery=\"{19}|{20}\"",
			ui.currentPanelId, Clip (sound.musicSource), Clip (sound.effectSource), monster.monsterName, monster.IsUnlocked ? "false" : "true",
			menu.txtMonsterName.text, menu.counterStreak.text, menu.counterBodyCount.text, label.gameObject.activeSelf ? menu.unlockThreshold.text : "-",
			ScoreController.Instance.Score, PlayerPrefs.GetInt (GameSettings.BEST_STREAK_KEY, 0), PlayerPrefs.GetInt (GameSettings.BODY_COUNT_KEY, 0),
			Count<Jet> (), Count<Missile> (), HumanGenerator.Instance.humanList.Count, Count<Tnt> (), Count<Tank> (),
			Time.timeScale, Advertisement.shown, battery.batteryFill.transform.localScale.x, battery.batteryFill.color);
	}

	/// <summary>
	/// - stands for no clip.
	/// </summary>
	static string Clip (AudioSource source)
	{
		return source.clip == null ? "-" : source.clip.name;
	}

	/// <summary>
	/// Counts only objects active in the hierarchy, so inactive pool copies and prefabs are left
	/// out.
	/// </summary>
	static int Count<T> ()
	{
		return UnityEngine.Object.FindObjectsOfType<T> ().Length;
	}
}

/// <summary>
/// The placeholder clip of JetController's Animation: while it plays, the foreground slides left.
/// </summary>
public class ForegroundClip : MonoBehaviour
{
	public Animation anim;
	public float speed = 80;

	/// <summary>
	/// Advances the Animation's time by game time while it plays. The position always follows that
	/// time, so after Rewind the foreground returns to x 0, and after 2 s of play at speed 80 it
	/// sits at x -160.
	/// </summary>
	void Update ()
	{
		if (anim.isPlaying)
			anim.time += Time.deltaTime;
		transform.localPosition = new Vector3 (-speed * anim.time, 0, 0);
	}
}
