/*
 * Drives the whole game through a Host by text commands (click, wait, hit, battery, state) and
 * checks the parsed state line, live scene objects, saved progress and notification listeners.
 * Each test calls Start first, which resets the engine, notification listeners, saved-progress
 * file, ad flags and random seed and then builds a new Host. A test can pass the previous prefs
 * file back in to see what a finished run saved. Do runs commands and turns the state line into a
 * dictionary, and Active finds live components. WaitForLaunchedMissile polls game time in steps of
 * 0.1 seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// The Host built by the latest Start; tests send it commands and read its buttons and sound
	/// controller.
	/// </summary>
	Host host;

	// The host's scene on fresh saved progress (or the given file), listeners and ad service.
	void Start (int bodies = 0, string prefsFile = null)
	{
		// Resets run before the Host is built, so listeners added by an earlier test's Host or
		// lambdas don't hear this test's notifications.
		Engine.Reset ();
		NotificationCenter.Reset ();
		// Without a file, every Start gets a fresh empty temp file, so all progress starts at
		// zero; passing the previous PlayerPrefs.FilePath reloads what an earlier run saved.
		PlayerPrefs.FilePath = prefsFile ?? Path.GetTempFileName ();
		// The body count is written before the Host exists; e.g. 10 bodies makes Blob (unlocked at
		// 10) open and Kraken (at 30) locked.
		if (bodies > 0)
			PlayerPrefs.SetInt (GameSettings.BODY_COUNT_KEY, bodies);
		// Ad flags are static, so they are cleared here; the ads test counts shows from zero.
		Advertisement.isInitialized = false;
		Advertisement.shown = 0;
		// A fixed seed makes random choices repeat from run to run, so timed waits meet the same
		// spawns each time.
		UnityEngine.Random.InitState (7);
		host = new Host ();
	}

	// Runs the commands, then reads the state line.
	Dictionary<string, string> Do (params string[] commands)
	{
		// A failing command returns a message instead of null, such as "not on screen: retry", and
		// fails the test here.
		foreach (string command in commands)
			Assert.Null (host.Execute (command));
		// Pairs are key=value, with the value either quoted (it may hold spaces) or running to the
		// next space, and quotes trimmed: menu="Blob|0|0|Unlocked at 10" panel=MainMenuScreen
		// gives menu → Blob|0|0|Unlocked at 10 and panel → MainMenuScreen.
		return Regex.Matches (host.Execute ("state"), "(\\w+)=(\"[^\"]*\"|\\S+)").ToDictionary (m => m.Groups [1].Value, m => m.Groups [2].Value.Trim ('"'));
	}

	/// <summary>
	/// Components of type T as FindObjectsOfType reports them; despawned pool members are not among
	/// them, as the pool test checks.
	/// </summary>
	static T[] Active<T> ()
	{
		return UnityEngine.Object.FindObjectsOfType<T> ();
	}

	Missile WaitForLaunchedMissile ()
	{
		// At most 300 steps of 0.1 s, 30 seconds of game time; a missile counts as launched once
		// its collider is enabled.
		for (int i = 0; i < 300; i++) {
			Do ("wait 0.1");
			Missile missile = Active<Missile> ().FirstOrDefault (m => m.mCollider.enabled);
			if (missile != null)
				return missile;
		}
		throw new Exception ("no missile launched");
	}

	[Fact]
	public void MainMenuAtStartShowsSavedProgress ()
	{
		Start ();
		Dictionary<string, string> state = Do ();
		Assert.Equal ("MainMenuScreen", state ["panel"]);
		Assert.Equal ("mainmenu", state ["music"]);
		Assert.Equal ("Rex|0|0|-", state ["menu"]);

		// The menu reads monster|best streak|bodies|lock text; saving 5 and 12 and restarting on
		// the same file gives Rex|5|12|-, with - for an unlocked monster.
		PlayerPrefs.SetInt (GameSettings.BEST_STREAK_KEY, 5);
		PlayerPrefs.SetInt (GameSettings.BODY_COUNT_KEY, 12);
		PlayerPrefs.Save ();
		Start (prefsFile: PlayerPrefs.FilePath);
		Assert.Equal ("Rex|5|12|-", Do () ["menu"]);
	}

	[Fact]
	public void NextCyclesAllMonstersWithWrap ()
	{
		Start ();
		GameController game = GameController.Instance;
		// Each click gets one second of game time before positions and the menu are checked.
		Dictionary<string, string> state = Do ("click next", "wait 1");
		Assert.Equal ("Blob", state ["monster"]);
		Assert.Equal ("Blob|0|0|Unlocked at 10", state ["menu"]);
		Assert.False (game.monsters [0].gameObject.activeSelf);
		Assert.Equal (game.monsterHidPosition.position, game.monsters [0].transform.position);
		Assert.Equal (game.monsterShownPosition.position, game.monsters [1].transform.position);
		Assert.Equal ("Kraken|0|0|Unlocked at 30", Do ("click next", "wait 1") ["menu"]);
		// Three clicks over three monsters wrap back to Rex.
		Assert.Equal ("Rex|0|0|-", Do ("click next", "wait 1") ["menu"]);
	}

	[Fact]
	public void LockedMonstersAreBlackWithLockAndTurningRays ()
	{
		Start (bodies: 10);
		// With 10 bodies Blob is open, then Kraken (needing 30) is locked.
		Assert.Equal ("false", Do ("click next", "wait 1") ["locked"]);
		Assert.Equal ("true", Do ("click next", "wait 1") ["locked"]);
		MonsterController kraken = GameController.Instance.currentMonster;
		Assert.Same (GameController.Instance.alphaBlackShader, kraken.bodyTransform.renderer.material.shader);
		Assert.Equal (Color.black, kraken.GetComponentInChildren<SpriteRenderer> ().color);
		Assert.True (kraken.lockSprite.renderer.enabled);
		Quaternion rays = kraken.rays.rotation;
		Do ("wait 1");
		// One second of waiting turns the rays by 9 to 11 degrees.
		Assert.InRange (Quaternion.Angle (rays, kraken.rays.rotation), 9f, 11f);

		PlayerPrefs.SetInt (GameSettings.BODY_COUNT_KEY, 30);
		// With 30 bodies, cycling all the way round back to Kraken refreshes its lock state:
		// normal shader, no lock sprite, rays hidden.
		Assert.Equal ("false", Do ("click next", "wait 1", "click next", "wait 1", "click next", "wait 1") ["locked"]);
		Assert.Equal ("Unlit/Transparent", kraken.bodyTransform.renderer.material.shader.name);
		Assert.False (kraken.lockSprite.renderer.enabled);
		Assert.False (kraken.rays.gameObject.activeSelf);
	}

	[Fact]
	public void PlayFallsBackToTheHighestUnlockedMonster ()
	{
		Start (bodies: 10);
		int starts = 0;
		NotificationCenter.AddListener (note => starts++, NotificationType.GameStart);
		// Play is clicked while locked Kraken is shown; the game starts with Blob, plays success
		// and posts GameStart exactly once.
		Dictionary<string, string> state = Do ("click next", "wait 1", "click next", "wait 1", "click play", "wait 1");
		Assert.Equal ("Blob", state ["monster"]);
		Assert.Equal ("success", state ["sound"]);
		Assert.Equal ("GamePlayScreen", state ["panel"]);
		Assert.Equal (1, starts);
	}

	[Fact]
	public void NoMonsterUnlockedKeepsTheChoice ()
	{
		Start ();
		GameController game = GameController.Instance;
		// With threshold 5 and no bodies, Rex (5), Blob (10) and Kraken (30) are all locked, so
		// Rex stays chosen and no UpdateMonsterUI is posted.
		game.monsters [0].unlockThreshold = 5;
		game.monsters [0].UpdateLockStatus ();
		int updates = 0;
		NotificationCenter.AddListener (note => updates++, NotificationType.UpdateMonsterUI);
		game.SetNextAvailableMonster ();
		Assert.Same (game.monsters [0], game.currentMonster);
		Assert.Equal (0, updates);
	}

	[Fact]
	public void GameplayMusicAfterFourSecondsAndGameOverOnGameEnded ()
	{
		Start ();
		// Gameplay music starts between 3.5 and 4.5 seconds after play.
		Assert.Equal ("mainmenu", Do ("click play", "wait 3.5") ["music"]);
		Assert.Equal ("gameplay", Do ("wait 1") ["music"]);
		NotificationCenter.Post (NotificationType.GameEnded);
		Dictionary<string, string> state = Do ("wait 1");
		Assert.Equal ("GameOverScreen", state ["panel"]);
		Assert.Equal ("fail", state ["sound"]);
	}

	[Fact]
	public void JetsFlyTheirPathsAndGameEndedClearsThem ()
	{
		Start ();
		// No jets appear on the menu, even after five seconds.
		Assert.Equal ("0", Do ("wait 5") ["jets"]);
		Do ("click play", "wait 4.5");
		Jet jet = Active<Jet> ().First ();
		Vector3 position = jet.transform.position;
		Do ("wait 0.5");
		// Half a second moves a jet 120 to 180 units.
		Assert.InRange (Vector3.Distance (position, jet.transform.position), 120f, 180f);
		// A huge speed carries the jet past the end of its path in one 0.1 s step, after which it
		// is deactivated.
		jet.m_speed = 1e6f;
		Do ("wait 0.1");
		Assert.False (jet.gameObject.activeSelf);

		Do ("wait 4");
		NotificationCenter.Post (NotificationType.GameEnded);
		// After GameEnded no jets or missiles remain, and one more second leaves the foreground
		// where it was.
		Dictionary<string, string> state = Do ("wait 5");
		Assert.Equal ("0", state ["jets"]);
		Assert.Equal ("0", state ["missiles"]);
		Transform foreground = Active<ForegroundClip> ().Single ().transform;
		Vector3 stopped = foreground.position;
		Do ("wait 1");
		Assert.Equal (stopped, foreground.position);
	}

	[Fact]
	public void JetsKeepComingWhenThePoolsRunOut ()
	{
		Start ();
		Do ("click play");
		// No missile is left for the jets, and jets that stop on their paths use up their pool.
		while (PoolManager.Instance.Spawn<Missile> ("Missile", Vector3.zero, Quaternion.identity) != null)
			;
		// Jets are frozen every half second until four are up at once; 60 rounds bound the loop.
		for (int i = 0; i < 60 && Active<Jet> ().Length < 4; i++) {
			Do ("wait 0.5");
			foreach (Jet jet in Active<Jet> ())
				jet.m_speed = 0;
		}
		// Four jets stand after 4.5 s, and despawning one still leaves four 4.5 s later.
		Assert.Equal ("4", Do ("wait 4.5") ["jets"]);
		PoolManager.Instance.Despawn (Active<Jet> ().First ());
		Assert.Equal ("4", Do ("wait 4.5") ["jets"]);
	}

	[Fact]
	public void MissileHomesOnAHitPointAndEndsTheGameWithin50 ()
	{
		Start ();
		// Listening before any missile does, so the one that hits is still active.
		float distance = -1;
		// At GameEnded, stores the smallest distance from any active missile to any hit point of
		// the current monster; it stays -1 if the game never ends.
		NotificationCenter.AddListener (note => distance = Active<Missile> ().Min (m => GameController.Instance.currentMonster.hitPoints.Min (p => Vector3.Distance (p.position, m.transform.position))), NotificationType.GameEnded);
		Do ("click play");
		WaitForLaunchedMissile ();
		Dictionary<string, string> state = Do ("wait 30");
		Assert.InRange (distance, 40f, 50f);
		Assert.Equal ("GameOverScreen", state ["panel"]);
		Assert.Equal ("0", state ["missiles"]);
	}

	[Fact]
	public void ShootingDownJetsAndMissiles ()
	{
		Start ();
		// A jet takes 70 damage: 69 scores nothing, and the extra 1 destroys it for 2 points, as
		// "hit jet 70" also does in the streak test.
		Assert.Equal ("0", Do ("click play", "wait 4.5", "hit jet 69") ["score"]);
		Assert.Equal ("2", Do ("hit jet 1") ["score"]);
		Missile missile = WaitForLaunchedMissile ();
		// Hitting the launched missile with 20 removes it but adds no score.
		Assert.Equal ("2", Do ("hit missile 20") ["score"]);
		Assert.False (missile.gameObject.activeSelf);
	}

	[Fact]
	public void HumansScoreOnceAndTntKillsThoseWithin200 ()
	{
		Start ();
		HumanGenerator generator = HumanGenerator.Instance;
		Func<float, Human> place = x => {
			Human human = PoolManager.Instance.Spawn<Human> ("Human", generator.transform.position, Quaternion.identity);
			human.transform.parent = generator.foregroundTransform;
			human.transform.position = generator.transform.position + new Vector3 (x, 0, 0);
			generator.humanList.Add (human);
			return human;
		};
		Human first = place (0);
		// Two hits of 30 leave the score at 1.
		first.ApplyDamage (30);
		first.ApplyDamage (30);
		Assert.Equal ("1", Do () ["score"]);

		// A recycled human starts with full health.
		PoolManager.Instance.Despawn (first);
		Human again = PoolManager.Instance.Spawn<Human> ("Human", Vector3.zero, Quaternion.identity);
		Assert.Same (first, again);
		// The pool hands back the same human, and a zero-damage hit leaves its collider on.
		again.ApplyDamage (0);
		Assert.True (again.collider2D.enabled);
		PoolManager.Instance.DespawnAll ();
		generator.humanList.Clear ();

		Human near = place (150), far = place (250);
		Tnt tnt = PoolManager.Instance.Spawn<Tnt> ("Tnt", generator.transform.position, Quaternion.identity);
		tnt.transform.parent = generator.foregroundTransform;
		// TNT at the generator's x takes out the human 150 away but not the one 250 away, raising
		// the earlier score of 1 to 2.
		Assert.Equal ("2", Do ("hit tnt 1") ["score"]);
		Assert.False (near.collider2D.enabled);
		Assert.True (far.collider2D.enabled);
		// The exploded TNT is gone, so a second hit finds none.
		Assert.Equal ("none: tnt", host.Execute ("hit tnt 1"));
	}

	[Fact]
	public void HumansWalkAndLeavePastTheLeftEdge ()
	{
		Start ();
		Assert.Equal ("0", Do ("wait 5") ["humans"]);
		Assert.NotEqual ("0", Do ("click play", "wait 8") ["humans"]);
		Human human = HumanGenerator.Instance.humanList [0];
		Assert.Same (HumanGenerator.Instance.foregroundTransform, human.transform.parent);
		float x = human.transform.localPosition.x;
		Do ("wait 0.5");
		// A walking human's local x under the foreground rises over half a second.
		Assert.True (human.transform.localPosition.x > x);
		// At x -1400 the human, and the TNT at -1600, are deactivated within 0.1 s and the human
		// leaves the list.
		human.transform.position = new Vector3 (-1400, -300, 0);
		Tnt tnt = PoolManager.Instance.Spawn<Tnt> ("Tnt", new Vector3 (-1600, -300, 0), Quaternion.identity);
		Do ("wait 0.1");
		Assert.DoesNotContain (human, HumanGenerator.Instance.humanList);
		Assert.False (human.gameObject.activeSelf);
		Assert.False (tnt.gameObject.activeSelf);
	}

	[Fact]
	public void TanksArriveAndFireAtTheMonsterWhenInView ()
	{
		Start ();
		// Two tanks stand on the menu without firing.
		Assert.Equal ("2", Do ("wait 5") ["tanks"]);
		Assert.DoesNotContain (Active<Tank> (), tank => tank.fire_PS.isPlaying);
		Do ("click play", "wait 5");
		Tank first = Active<Tank> ().First ();
		Assert.Same (Active<ForegroundClip> ().Single ().transform, first.transform.parent);
		Assert.True (first.fire_PS.isPlaying);
		Vector3 target = first.target.position - first.cannonPivot.position;
		// A near-zero cross product means the cannon's forward axis lies along the direction to
		// the target, flattened to z = 0.
		Assert.True (Vector3.Cross (first.cannonPivot.forward, new Vector3 (target.x, target.y, 0).normalized).magnitude < 0.01f);
		first.transform.position = new Vector3 (-1400, -300, 0);
		Do ("wait 0.1");
		// Unity's overloaded == reports a destroyed object as null, so a tank past the left edge
		// is destroyed rather than kept.
		Assert.True (first == null);
	}

	[Fact]
	public void ScoreAddsToBodiesAndTheBestStreakIsKeptAcrossRuns ()
	{
		Start ();
		Do ("click play", "wait 4.5", "hit jet 70");
		NotificationCenter.Post (NotificationType.GameEnded);
		// One destroyed jet scores 2, which becomes both the body count and the best streak; a
		// second run scoring 0 changes neither, and a restart on the same file reads them back.
		Assert.Equal ("Rex|2|2|-", Do ("wait 1", "click close", "wait 1") ["menu"]);
		Assert.Equal ("0", Do ("click play", "wait 1") ["score"]);
		NotificationCenter.Post (NotificationType.GameEnded);
		Do ("wait 1");

		Start (prefsFile: PlayerPrefs.FilePath);
		Assert.Equal ("Rex|2|2|-", Do () ["menu"]);
	}

	[Fact]
	public void PauseFreezesTimeResumeAndQuit ()
	{
		Start ();
		Do ("click play", "wait 4.5");
		Jet jet = Active<Jet> ().First ();
		Vector3 position = jet.transform.position;
		Dictionary<string, string> state = Do ("click pause", "wait 1");
		Assert.Equal ("PauseScreen", state ["panel"]);
		// Pause sets timeScale to 0, so the jet stays put.
		Assert.Equal ("0", state ["timeScale"]);
		Assert.Equal (position, jet.transform.position);
		Assert.Equal (new Vector3 (-100, -250, 0), host.buttons ["resume"].transform.localPosition);

		state = Do ("click resume", "wait 0.5");
		Assert.Equal ("GamePlayScreen", state ["panel"]);
		Assert.Equal ("1", state ["timeScale"]);
		// Quitting from pause restores timeScale 1 and removes the jets.
		state = Do ("click pause", "click quit", "wait 1");
		Assert.Equal ("MainMenuScreen", state ["panel"]);
		Assert.Equal ("1", state ["timeScale"]);
		Assert.Equal ("0", state ["jets"]);
	}

	[Fact]
	public void GameOverRetryAndClose ()
	{
		Start ();
		int starts = 0;
		NotificationCenter.AddListener (note => starts++, NotificationType.GameStart);
		Do ("click play", "wait 1");
		// During play the retry button is not on screen, so Execute returns a message instead of
		// null.
		Assert.Equal ("not on screen: retry", host.Execute ("click retry"));
		NotificationCenter.Post (NotificationType.GameEnded);
		Assert.Equal ("GamePlayScreen", Do ("wait 1", "click retry", "wait 1") ["panel"]);
		Assert.Equal (2, starts);
		NotificationCenter.Post (NotificationType.GameEnded);
		Dictionary<string, string> state = Do ("wait 1", "click close", "wait 1");
		Assert.Equal ("MainMenuScreen", state ["panel"]);
		Assert.Equal ("mainmenu", state ["music"]);
	}

	[Fact]
	public void PanelsSlideFadeAndScaleInAndOut ()
	{
		Start ();
		UIController ui = UIController.Instance;
		// The pause panel's resume button goes from y -850 when closed to -250 when opened.
		UIPanel pause = ui.panels [2];
		Transform resume = host.buttons ["resume"].transform;
		List<string> played = new List<string> ();
		// Records each finished sequence as opened or closed by its reverse flag.
		HTSequence.Instance.OnSequenceComplete += (sender, e) => played.Add (e.animationName + (e.isReverse ? " closed" : " opened"));
		object data = new object ();
		bool opened = false;

		ui.ChangePanel (HTSequenceId.PauseScreen, data, () => opened = true);
		tk2dTextMesh title = pause.GetComponentInChildren<tk2dTextMesh> ();
		Transform background = pause.GetComponentInChildren<HTScaleAnimation> ().transform;
		// The callback waits for the opening to finish, not for the ChangePanel call.
		Assert.False (opened);
		Do ("wait 1");
		Assert.True (opened);
		Assert.Same (data, pause.data);
		Assert.Equal (new Vector3 (-100, -250, 0), resume.localPosition);
		Assert.Equal (1, title.color.a);
		Assert.Equal (Vector3.one, background.localScale);

		ui.ClosePanel (HTSequenceId.PauseScreen);
		Do ("wait 1");
		Assert.False (pause.gameObject.activeSelf);
		Assert.Equal (new Vector3 (-100, -850, 0), resume.localPosition);
		Assert.Equal (0, title.color.a);
		Assert.Equal (new Vector3 (0.5f, 0.5f, 1), background.localScale);

		ui.ChangePanel (HTSequenceId.PauseScreen);
		Do ("wait 1");
		Assert.Equal (new Vector3 (-100, -250, 0), resume.localPosition);
		// Dim sets alpha 0.25 on both text meshes and sprites under the panel.
		pause.Dim (pause.gameObject, 0.25f);
		Assert.Equal (new Color (1, 1, 1, 0.25f), title.color);
		Assert.Equal (0.25f, resume.GetComponent<tk2dSprite> ().color.a);
		ui.CloseCurrentPanel ();
		Do ("wait 1");
		Assert.False (pause.gameObject.activeSelf);
		// MainMenuScreen closed comes first because opening the pause panel closes the starting
		// panel.
		Assert.Equal (new[] { "MainMenuScreen closed", "PauseScreen opened", "PauseScreen closed", "PauseScreen opened", "PauseScreen closed" }, played);

		bool atOnce = false;
		// On an object with no animations, Play calls back at once.
		new GameObject ("Empty").AddComponent<HTSequence> ().Play (HTSequenceId.PauseScreen, false, 1, () => atOnce = true);
		Assert.True (atOnce);
	}

	[Fact]
	public void AdsFromTheFourthStartWhenReadyThenCountAgain ()
	{
		Start ();
		Assert.True (Advertisement.isReady ());
		// Eight starts with ads ready give two shows, on the fourth and the eighth.
		for (int i = 0; i < 8; i++)
			NotificationCenter.Post (NotificationType.GameStart);
		Assert.Equal ("2", Do () ["ads"]);

		// While uninitialised, four more starts show nothing; after the connectivity notice one
		// further start makes it three.
		Advertisement.isInitialized = false;
		for (int i = 0; i < 4; i++)
			NotificationCenter.Post (NotificationType.GameStart);
		NotificationCenter.Post (NotificationType.InternetConnectivityChange);
		NotificationCenter.Post (NotificationType.GameStart);
		Assert.Equal ("3", Do () ["ads"]);
	}

	[Fact]
	public void LoopingClipReplacesTheMusicOthersPlayOver ()
	{
		Start ();
		// A non-looping clip plays as the sound and leaves the music alone; a looping one replaces
		// the music.
		SoundController.Instance.Play ("success", false, 1);
		Dictionary<string, string> state = Do ();
		Assert.Equal ("mainmenu", state ["music"]);
		Assert.Equal ("success", state ["sound"]);
		SoundController.Instance.Play ("gameplay", true, 1);
		state = Do ();
		Assert.Equal ("gameplay", state ["music"]);
		Assert.Equal ("success", state ["sound"]);
		Assert.True (host.sound.musicSource.loop);
	}

	[Fact]
	public void BatteryIsClampedAndShowsTheHighestThresholdNotAbove ()
	{
		Start ();
		// The value is level|colour: 0.3 and 0.2 are yellow, -1 clamps to 0 and shows red, 7
		// clamps to 1 and shows green.
		Assert.Equal ("0.3|RGBA(1.000, 1.000, 0.000, 1.000)", Do ("battery 0.3") ["battery"]);
		Assert.Equal ("0.2|RGBA(1.000, 1.000, 0.000, 1.000)", Do ("battery 0.2") ["battery"]);
		Assert.Equal ("0|RGBA(1.000, 0.000, 0.000, 1.000)", Do ("battery -1") ["battery"]);
		Assert.Equal ("1|RGBA(0.000, 1.000, 0.000, 1.000)", Do ("battery 7") ["battery"]);
	}

	[Fact]
	public void PlayButtonThrobsAndPausesWhileDisabled ()
	{
		Start ();
		Transform play = host.buttons ["play"].transform;
		float largest = 0;
		for (int i = 0; i < 30; i++)
			largest = Math.Max (largest, Do ("wait 0.0333") != null ? play.localScale.x : 0);
		Assert.InRange (largest, 1.09f, 1.1f);
		Do ("wait 0.15");
		// 0.15 s after that, the scale is back near 1.
		Assert.InRange (play.localScale.x, 0.99f, 1.01f);
		Do ("wait 0.3");
		// Once the button is deactivated, 0.3 s passes without its scale changing.
		play.gameObject.SetActive (false);
		Vector3 scale = play.localScale;
		Do ("wait 0.3");
		Assert.Equal (scale, play.localScale);
	}

	[Fact]
	public void NotificationsAddRemovePostAndReset ()
	{
		NotificationCenter.Reset ();
		object received = null;
		OnNotificationDelegate listener = note => received = note.data;
		NotificationCenter.AddListener (listener, NotificationType.GameStart);
		// The same listener added twice is counted twice, and RemoveListener drops only one.
		NotificationCenter.AddListener (listener, NotificationType.GameStart);
		Assert.Equal (2, NotificationCenter.GetListenerCount (NotificationType.GameStart));
		NotificationCenter.Post (NotificationType.GameStart, 5);
		Assert.Equal (5, received);
		NotificationCenter.RemoveListener (listener, NotificationType.GameStart);
		Assert.Equal (1, NotificationCenter.GetListenerCount (NotificationType.GameStart));
		NotificationCenter.Post (NotificationType.GameEnded);
		// Reset drops all listeners, so the post of 6 goes unheard and received stays 5.
		NotificationCenter.Reset ();
		NotificationCenter.Post (NotificationType.GameStart, 6);
		Assert.Equal (5, received);
		Assert.Equal (0, NotificationCenter.GetListenerCount (NotificationType.GameStart));
	}

	[Fact]
	public void PoolsAppendSpawnTheFirstFreeAndDespawnOnce ()
	{
		Start ();
		PoolManager pools = PoolManager.Instance;
		// A second CreatePool of 2 for the missile prefab still gives exactly ten distinct
		// missiles, and the eleventh spawn is null.
		pools.CreatePool (Active<JetController> ().Single ().jetPrefab.missilePrefab, 2);
		int listeners = NotificationCenter.GetListenerCount (NotificationType.GameEnded);
		List<Missile> spawned = Enumerable.Range (0, 10).Select (i => pools.Spawn<Missile> ("Missile", Vector3.zero, Quaternion.identity)).ToList ();
		Assert.Equal (10, spawned.Where (m => m != null).Distinct ().Count ());
		Assert.Null (pools.Spawn<Missile> ("Missile", Vector3.zero, Quaternion.identity));
		// Each spawned missile adds a GameEnded listener and despawning removes it; despawning the
		// same missile twice removes only one.
		Assert.Equal (listeners + 10, NotificationCenter.GetListenerCount (NotificationType.GameEnded));
		spawned [3].maxSpeed = 150;
		pools.Despawn (spawned [3]);
		pools.Despawn (spawned [3]);
		Assert.Equal (listeners + 9, NotificationCenter.GetListenerCount (NotificationType.GameEnded));
		// The freed missile is the one reused, with maxSpeed back at 100.
		Assert.Same (spawned [3], pools.Spawn<Missile> ("Missile", Vector3.zero, Quaternion.identity));
		Assert.Equal (100, spawned [3].maxSpeed);
		pools.DespawnAll ();
		Assert.Empty (Active<Missile> ());
		Assert.Equal (listeners, NotificationCenter.GetListenerCount (NotificationType.GameEnded));
	}
}
