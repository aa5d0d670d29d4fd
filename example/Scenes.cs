// The host's part: builds each scene from the game's own components, wired as a saved scene would be,
// with blank placeholders for art and sound.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	public static readonly string[] names = { "MainMenu", "level1", "level2", "level3", "EndScreen" };
	/// <summary>The time traveller's futureTime in the levels: 0 starts a level at its beginning.</summary>
	public static float futureTime;

	public static void Register()
	{
		Engine.levels = names;
		// A scene name picks its builder. "MainMenu" builds the menu, "EndScreen" builds the end
		// screen, and any other name has its first five characters cut off and the rest parsed as
		// the level number, so "level3" becomes Level(3). A name whose tail is not an integer
		// makes int.Parse throw.
		Engine.sceneLoader = name => { if (name == names[0]) Menu(); else if (name == "EndScreen") End(); else Level(int.Parse(name.Substring(5))); };
	}

	/// <summary>The one helper: an object at a local position under a parent, with a tag.</summary>
	static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
	{
		// Every object gets a tag at construction. Callers that pass none get "Untagged".
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is assigned before the position, so x and y are set as localPosition relative
		// to that parent. With a null parent they are plain world coordinates.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}
	static Animation Anim(GameObject g, params string[] clips)
	{
		Animation a = g.AddComponent<Animation>();
		// Each clip is registered under its own name with a length of one second.
		// Animation.AddClip also makes the first clip added the default, so the first name given
		// is what a bare Play() runs.
		foreach (string c in clips) a.AddClip(new AnimationClip(c, 1f), c);
		return a;
	}
	/// <summary>
	/// The material goes in as sharedMaterial. A script that later reads Renderer.material gets its
	/// own copy at that first read, while sharedMaterial keeps pointing at this object.
	/// </summary>
	static Renderer Look(GameObject g, string material) { Renderer r = g.AddComponent<Renderer>(); r.sharedMaterial = new Material(material); return r; }
	static GUIText Text(GameObject g, string text) { GUIText t = g.AddComponent<GUIText>(); t.text = text; return t; }
	/// <summary>
	/// The collider is w by h by 1 before the object's scale is applied. A height of 40, used by
	/// most triggers below, makes the box reach 20 above and below the object's y, covering any
	/// height the ball reaches on the run.
	/// </summary>
	static T Box<T>(GameObject g, float w, float h) where T : Component, new() { g.AddComponent<BoxCollider>().size = new Vector3(w, h, 1); return g.AddComponent<T>(); }
	static GUISkin Skin()
	{
		GUISkin skin = new GUISkin();
		// One style per GuiId name, in declaration order, so customStyles[(int)id] lines up with
		// the enum. Each style is named by the text after the six-character "GUIID_" prefix,
		// lower-cased: GUIID_BUTTONORMAL becomes "buttonormal".
		skin.customStyles = Enum.GetNames(typeof(GuiId)).Select(n => new GUIStyle(n.Substring(6).ToLower())).ToArray();
		return skin;
	}

	static void Menu()
	{
		GameObject background = Make("Background", 0, 0);
		Look(background, "background");
		background.AddComponent<BackgroundMoveScript>().speed = new Vector3(-0.1f, 0, 0);
		TextureColorChangeScript colorChange = background.AddComponent<TextureColorChangeScript>();
		colorChange.colors = new[] { Color.white, Color.grey };
		colorChange.transitionTime = 4;
		GameObject title = Make("MainMenu", 0, 0);
		Look(title, "title");
		AlphaLoopScript alphaLoop = title.AddComponent<AlphaLoopScript>();
		alphaLoop.speed = 2;
		alphaLoop.maxAlpha = 0.8f;
		GameObject lightning = Make("SelectedLightning", 0, 1.4f);
		Look(lightning, "lightning");
		lightning.AddComponent<LightningBolt>();
		ScaleLoopScript scaleLoop = lightning.AddComponent<ScaleLoopScript>();
		scaleLoop.speed = 3;
		scaleLoop.minScale = 0.6f;
		// The four columns and four rows give the sixteen frames of the sheet, played at 12 per
		// second.
		lightning.AddComponent<SpriteAnimatorScript>().spriteAnimations = new[] { new SpriteAnimatorScript.SpriteAnimation { columnSize = 4, rowSize = 4, totalFrames = 16, framesPerSecond = 12 } };

		GameObject instructions = Make("Instructions", 0.5f, 0.5f);
		Text(instructions, "Jump to swap colour: take your colour, dodge the other.");
		instructions.AddComponent<GUITextPositioningScript>();
		// Instructions and credits start inactive. The menu script below is handed references to
		// both.
		instructions.SetActive(false);
		GameObject credits = Make("Credits", 0, 0);
		string[] lines = { "CREDITS", "Design and code", "Art and sound" };
		for (int i = 0; i < lines.Length; i++)
		{
			// The credit lines are children of Credits and step down from y 0.7 by 0.1: 0.7, 0.6
			// and 0.5. Their start times step by 0.3 (0, 0.3, 0.6), and only the first line is
			// marked as the title.
			GameObject line = Make("Block" + i, 0.5f, 0.7f - 0.1f * i, credits.transform);
			Text(line, lines[i]);
			CreditsBlock block = line.AddComponent<CreditsBlock>();
			block.startTime = 0.3f * i;
			block.isTitle = i == 0;
			block.staticText = true;
		}
		credits.SetActive(false);

		// The MainCamera tag is what Camera.main searches for, together with an enabled Camera
		// component.
		GameObject cam = Make("Main Camera", 0, 0, null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().clip = new AudioClip("menumusic");
		cam.AddComponent<CameraAspectScript>();
		MainMenuScript menu = cam.AddComponent<MainMenuScript>();
		menu.mainMenuObj = title;
		menu.selectedLightning = lightning;
		// cam.camera is the Camera added just above, so this line has to come after that
		// AddComponent.
		menu.screenCamera = cam.camera;
		menu.defaultGuiSkin = Skin();
		menu.buttonClickSound = new AudioClip("click");
		menu.buttonChangeSound = new AudioClip("change");
		menu.checkFXVolSampleSound = new AudioClip("fxsample");
		menu.buttonClickSoundVolume = 1;
		menu.credits = credits;
		menu.instructions = instructions;

		GameObject splash = Make("LORVIVIOScreen", 0.5f, 0.5f);
		splash.AddComponent<GUITexture>().color = Color.white;
		LORVIVIOScreenScript screen = splash.AddComponent<LORVIVIOScreenScript>();
		// The chained assignment gives the fade-in, the logo time and the fade-out one second
		// each.
		screen.fadeInTime = screen.LORVIVIOTime = screen.fadeOutTime = 1;
		screen.mainMenuScript = menu;
		screen.background = background;

		// GUIText positions are viewport fractions, multiplied by the screen size in
		// GetScreenRect. So x 1 starts this text at the right edge, and a negative speed is set
		// for it.
		GameObject scroll = Make("CreditsScroll", 1, 0.02f);
		Text(scroll, "A 2D runner of two colours");
		scroll.AddComponent<MainMenuCreditsScript>().speed = -0.2f;
	}

	static void End()
	{
		GameObject cam = Make("Main Camera", 0, 0, null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<EndScreenScript>();
		Text(Make("EndText", 0.5f, 0.5f), "THE END");
	}

	/// <summary>A level: the run goes right from x 0 to the goal, with every level script laid along it.</summary>
	static void Level(int n)
	{
		// One skin is shared by the pause menu and the end-of-level menu. Its style order follows
		// GuiId.
		GUISkin skin = Skin();
		GameObject hud = Make("HUD", 0, 0);
		// The HUD's AudioSource with the alert clip is the one handed to the level manager as
		// alertFX.
		hud.AddComponent<AudioSource>().clip = new AudioClip("alert");
		hud.AddComponent<BWEnergyScript>();
		GameObject manager = Make("LevelManager", 0, 0);
		manager.AddComponent<AudioSource>().clip = new AudioClip("music" + n);
		LevelManagerScript levelManager = manager.AddComponent<LevelManagerScript>();
		GameObject pause = Make("PauseMenu", 0, 0);
		pause.AddComponent<PauseMenuScript>().guiSkin = skin;
		// The pause menu starts inactive. The level manager holds the reference to it.
		pause.SetActive(false);
		GameObject cameraRoot = Make("CameraRoot", 0, 0);
		Anim(cameraRoot, "CameraShake");
		// The camera hangs under CameraRoot at local y 2. The root carries the CameraShake clip
		// and is what the player state receives as mainCameraRoot, so moving the root carries the
		// camera with it.
		GameObject cam = Make("Main Camera", 0, 2, cameraRoot.transform, "MainCamera");
		cam.AddComponent<Camera>();
		CameraMoveScript cameraMove = cam.AddComponent<CameraMoveScript>();
		cameraMove.cameraXOffset = 1;
		levelManager.levelStartClip = new AudioClip("levelstart");
		levelManager.alertFX = hud.audio;
		levelManager.menu = pause;
		levelManager.mainCamera = cam;
		GameObject traveller = Make("TimeTraveller", 0, 0);
		TimeTravellerScript timeTraveller = traveller.AddComponent<TimeTravellerScript>();
		// This copies the value Program.Start stored in Scenes.futureTime, read when each level is
		// built.
		timeTraveller.futureTime = futureTime;
		timeTraveller.travellingTime = 2;

		// The ball
		GameObject player = Make("Player", 0, 3, null, "Player");
		// The camera mover follows the ball's transform.
		cameraMove.player = player.transform;
		player.AddComponent<SphereCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		Look(player, "ring");
		Anim(player, "YingYangFading", "PlayerDamagedBlinkEffect");
		ColorStateScript colorState = player.AddComponent<ColorStateScript>();
		PlayerStateScript state = player.AddComponent<PlayerStateScript>();
		PlayerSpriteScript sprite = player.AddComponent<PlayerSpriteScript>();
		PlayerMoveScript move = player.AddComponent<PlayerMoveScript>();
		player.AddComponent<PlayerInteractScript>();
		GameObject lightningEffect = Make("LightningEffect", 0, 0, player.transform);
		Anim(lightningEffect, "LightningEffectBounce", "LightningEffectDead");
		move.playerStateScript = state;
		move.playerSpriteScript = sprite;
		move.colorStateScript = colorState;
		move.lightningEffect = lightningEffect;
		move.deadMoveClip = new AudioClip("deadmove");
		state.mainCameraRoot = cameraRoot.transform;
		state.playerSpriteScript = sprite;
		state.levelManagerScript = levelManager;
		state.colorStateScript = colorState;
		state.HUD = hud;
		// The player starts with 2 health and a one-second recovery time.
		state.health = 2;
		state.recoveryTime = 1;
		// Level 2 is the harder one: its energy lasts 16 seconds, and only a jump takes its ying-yang.
		state.energyLifeTime = n == 2 ? 16 : 40;
		// The alert threshold of 8 is the same in every level, whether the energy lifetime is 16
		// or 40.
		state.energyLifeTimeAlert = 8;
		sprite.playerStateScript = state;
		sprite.core = Make("Core", 0, 0, player.transform);
		Look(sprite.core, "core");
		sprite.coreEnergy = Make("CoreEnergy", 0, 0, player.transform);
		Anim(sprite.coreEnergy, "PlayerDeadEffect", "PlayerDamagedCoreEffect", "PlayerFullEffect", "PlayerDamagedEffect");
		sprite.coreLight = Make("CoreLight", 0, 0, player.transform);
		Look(sprite.coreLight, "corelight");
		sprite.jumpPE = Make("JumpPE", 0, 0, player.transform);
		sprite.yingYangPE = Make("YingYangPE", 0, 0, player.transform);
		sprite.bonusPE = Make("BonusPE", 0, 0, player.transform);
		// Each of the three effect children gets its own ParticleSystem.
		foreach (GameObject pe in new[] { sprite.jumpPE, sprite.yingYangPE, sprite.bonusPE }) pe.AddComponent<ParticleSystem>();
		sprite.trail = Make("Trail", 0, 0, player.transform);
		Look(sprite.trail, "trail");
		foreach (string m in new[] { "bRing", "wRing", "bwRing", "superRing", "yingYang", "bonus", "superCore", "wCoreLight", "bCoreLight" })
			typeof(PlayerSpriteScript).GetField(m + "Mat").SetValue(sprite, new Material(m));
		foreach (string c in new[] { "bounce1", "bounce2", "bounce3", "bounce4", "damaged", "killed", "noEnergy" })
			typeof(PlayerSpriteScript).GetField(c + "Clip").SetValue(sprite, new AudioClip(c));
		GameObject playerText = Make("Text", 0, 1, player.transform);
		playerText.AddComponent<TextMesh>();
		Anim(playerText, "ShowText");
		playerText.AddComponent<PlayerTextMeshScript>();
		LevelBuilderScript levelBuilder = player.AddComponent<LevelBuilderScript>();
		levelBuilder.colorStateScript = colorState;
		levelBuilder.trailFreq = 0.5f;
		// The three path-trail objects, one per colour, are handed to the level builder as
		// transforms.
		levelBuilder.pathTrailWObj = Engine.Prefab(Make("PathTrailW", 0, 0)).transform;
		levelBuilder.pathTrailBObj = Engine.Prefab(Make("PathTrailB", 0, 0)).transform;
		levelBuilder.pathTrailGObj = Engine.Prefab(Make("PathTrailG", 0, 0)).transform;

		// The HUD: score and the two energy bars with their borders
		GameObject score = Make("Score", 0.02f, 0.98f, hud.transform);
		// Text returns the GUIText, so the pixel offset is set on the same line.
		Text(score, "SCORE 0").pixelOffset = new Vector2(0.01f, -0.01f);
		score.AddComponent<ScoreHUDScript>().playerStateScript = state;
		Text(Make("LevelName", 0.9f, 0.98f, hud.transform), "LEVEL " + n).gameObject.AddComponent<GUITextPositioningScript>();
		foreach (ColorState c in new[] { ColorState.White, ColorState.Black })
		{
			// ColorState's ToString gives the names "WhiteBar" and "BlackBar".
			GameObject bar = Make(c + "Bar", 0, 0, hud.transform);
			GUITexture barTexture = bar.AddComponent<GUITexture>();
			// The white bar sits at y 0.95 and the black bar just under it at 0.92. Both are 0.05
			// wide, starting at x 0.3.
			barTexture.pixelInset = new Rect(0.3f, c == ColorState.White ? 0.95f : 0.92f, 0.05f, 0.02f);
			EnergyBarHUDScript energyBar = bar.AddComponent<EnergyBarHUDScript>();
			energyBar.energyBar = barTexture;
			energyBar.playerStateScript = state;
			energyBar.colorState = c;
			energyBar.borders = new GUITexture[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject border = Make("Border" + i, 0, 0, bar.transform);
				energyBar.borders[i] = border.AddComponent<GUITexture>();
				// Each border shares its bar's y and starts at x 0.29, just left of the bar.
				energyBar.borders[i].pixelInset = new Rect(0.29f, barTexture.pixelInset.y, 0.01f, 0.02f);
				HUDPositioningScript positioning = border.AddComponent<HUDPositioningScript>();
				positioning.texture = energyBar.borders[i];
				// i % 3 over the four borders gives positionings 0, 1, 2 and 0, so the first and
				// last border share the same value.
				positioning.positioning = (HUDPositioningScript.Positioning)(i % 3);
			}
		}

		// The ground, and the goal with the end-of-level menu
		const float goalX = 190;
		// The ground is centred at x 95, half the goal's x, and at y -0.5.
		GameObject ground = Make("Ground", goalX / 2, -0.5f, null, "Ground");
		// With the default box size of 1, the scale alone gives the collider 230 by 1. That runs
		// from x -20 to 210 and from y -1 to a top at y 0, where the ball rolls.
		ground.transform.localScale = new Vector3(goalX + 40, 1, 1);
		// This collider is kept so the meteor's impact detector can be given the ground as its
		// target.
		BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
		Look(ground, "ground");
		ground.AddComponent<GroundAnimatorScript>();
		GameObject endMenu = Make("EndLevelMenu", 0, 0);
		endMenu.AddComponent<EndLevelMenuScript>().guiSkin = skin;
		// The end-of-level menu starts inactive. Only the goal script is given a reference to it.
		endMenu.SetActive(false);
		GameObject goal = Make("Goal", goalX, 0);
		// The goal at x 190 is a 1-wide trigger 40 high.
		GoalScript goalScript = Box<GoalScript>(goal, 1, 40);
		goalScript.endLevelMenu = endMenu;
		goalScript.goalReachedClip = new AudioClip("goalreached");
		goalScript.levelCompleteClip = new AudioClip("levelcomplete");
		Anim(Make("GoalEffect", 0, 0, goal.transform), "GoalReached");

		// Energy points, the pick-up effect and the tools that lay them
		GameObject effect = Engine.Prefab(Make("PickUpEffect", 0, 0));
		// The pick-up effect prefab plays on awake. Both point prefabs and the barrier hand this
		// one object on as their pickUpEffect.
		effect.AddComponent<ParticleSystem>().playOnAwake = true;
		effect.AddComponent<Renderer>();
		EnergyPickUpEffectScript effectScript = effect.AddComponent<EnergyPickUpEffectScript>();
		effectScript.whiteMat = new Material("whiteparticle");
		effectScript.blackMat = new Material("blackparticle");
		GameObject pointW = PointPrefab(ColorState.White, effect), pointB = PointPrefab(ColorState.Black, effect);
		foreach (GameObject p in new[] { pointW, pointB })
		{
			// Each point prefab's manager gets both prefabs. This loop can only run once both
			// exist, because each refers to the other.
			p.GetComponent<EnergyPointManagerScript>().prefabW = pointW;
			p.GetComponent<EnergyPointManagerScript>().prefabB = pointB;
		}
		// This local function copies a prefab at the given world position and only then parents
		// it. Callers therefore pass world coordinates, and Group computes its offsets from the
		// root's world position.
		GameObject Point(GameObject prefab, float x, float y, Transform parent = null)
		{
			GameObject p = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
			p.transform.parent = parent;
			return p;
		}
		// The reusable four-point group is built at the origin from white points and then turned
		// into the prefab that the replacer tool receives.
		GameObject groupPrefab = Engine.Prefab(Group(Make("EnergyGroup", 0, 0, null, "4EnergyGroup"), pointW, Point));
		GameObject tools = Make("LevelTools", 0, 0);
		PrefabReplacerScript replacer = tools.AddComponent<PrefabReplacerScript>();
		replacer.prefabW = pointW;
		replacer.prefabB = pointB;
		replacer.groupPrefab = groupPrefab;
		PathPoints path = Make("PathPreview", 0, 0.5f).AddComponent<PathPoints>();
		path.pathLength = 60;
		path.step = 0.5f;
		path.speed = 6;
		path.jumpSpeed = 8;
		// The path preview takes the game's gravity constant from GlobalScript rather than a value
		// of its own.
		path.gravity = GlobalScript.gravity;
		path.inColor = true;
		path.jumps = new float[0];
		// Look returns the Renderer, whose gameObject is used to add the resizer to the same
		// backdrop object.
		SpriteResizerScript resizer = Look(Make("Backdrop", 30, 4), "backdrop").gameObject.AddComponent<SpriteResizerScript>();
		resizer.textureWidth = 1920;
		resizer.textureHeight = 1080;
		resizer.gameObject.AddComponent<BackgroundMoveScript>().speed = new Vector3(1, 0, 0);

		// Along the run. The ball bounces every 9.4 or so from x 4.5, black on the first hop, white on the
		// second, and so on while nobody jumps; points sit at the tops of the hops.
		Point(pointB, 9.3f, 3.3f);
		Point(pointW, 18.7f, 3.3f);
		Point(pointB, 27.5f, 3.3f);
		Point(pointB, 28.7f, 3.3f);
		// The bonus trigger at x 34 is 1 wide and 40 high.
		BonusScript bonus = Box<BonusScript>(Make("Bonus", 34, 0), 1, 40);
		bonus.bonusx2PickUpClip = new AudioClip("bonusx2");
		bonus.bonusx4PickUpClip = new AudioClip("bonusx4");
		GameObject barrier = Make("Barrier", 37.5f, 0);
		// The barrier is white.
		barrier.AddComponent<ColorStateScript>().colorState = ColorState.White;
		Anim(barrier, "Floating");
		// The trigger sits three levels down, under Frame and Body. energyBarrier.parent is
		// therefore set to the barrier root explicitly.
		GameObject barrierTrigger = Make("Trigger", 0, 0, Make("Body", 0, 0, Make("Frame", 0, 0, barrier.transform).transform).transform);
		EnergyBarrierScript energyBarrier = Box<EnergyBarrierScript>(barrierTrigger, 0.5f, 40);
		energyBarrier.parent = barrier;
		energyBarrier.energy = 6;
		energyBarrier.score = 20;
		energyBarrier.collectedClip = new AudioClip("barriercollected");
		energyBarrier.pickUpEffect = effect;
		energyBarrier.playOnHit = Make("BarrierHit", 0, 0, barrier.transform);
		Anim(energyBarrier.playOnHit, "BarrierHit");
		// Instantiating a component copies its whole GameObject, so a second bonus with the same
		// clips and box appears at x 44.
		Object.Instantiate(bonus, new Vector3(44, 0, 0), Quaternion.identity);
		// This group's four points are black. They sit around x 47, y 3, as Group lays them out.
		Group(Make("GreatGroup", 47, 3, null, "4EnergyGroup"), pointB, Point);
		Point(pointB, 56.4f, 3.3f);
		Box<TriggerSoundScript>(Make("TriggerSound", 62, 0), 1, 40).audioClip = new AudioClip("whoosh");
		Point(pointB, 65.9f, 3.3f);
		// The 6-wide volume runs from x 69 to 75, with a time multiplier of 0.
		Box<EnergyDisableVolumeScript>(Make("EnergyDisableVolume", 72, 0), 6, 40).timeMultiplier = 0;
		Point(pointW, 75.3f, 3.3f);

		// Ying-yang, and the obstacles in its eight seconds; in level 2 it floats over the run
		Box<YingYangScript>(Make("YingYang", 82, n == 2 ? 6 : 0), 1, n == 2 ? 1 : 40).yingYangPickUpClip = new AudioClip("yingyang");
		GameObject meteor = Make("Meteor", 95, 1.5f);
		meteor.AddComponent<Rigidbody>().isKinematic = true;
		Look(meteor, "meteor");
		meteor.AddComponent<ImpactDebugScript>();
		AutoMoveScript meteorMove = meteor.AddComponent<AutoMoveScript>();
		meteorMove.translationSpeed = new Vector2(-2, -3);
		meteorMove.rotateSpeed = new Vector3(0, 0, 90);
		// The meteor's mover starts disabled. The activator below is given it as its behaviour.
		meteorMove.enabled = false;
		Box<KillerScript>(Make("DamageArea", 0, 0, meteor.transform), 1.5f, 1.5f);
		// The hit detector hangs 0.5 below the meteor's centre and is 1 wide and 0.5 high. Its
		// target is the ground collider kept earlier.
		GameObject hitDetector = Make("HitDetector", 0, -0.5f, Make("MeteoritoImpact", 0, 0, meteor.transform).transform);
		ImpactScript impact = Box<ImpactScript>(hitDetector, 1, 0.5f);
		impact.target = groundCollider;
		impact.parent = meteor;
		impact.onHitEffect = Make("ImpactParticles", 0, 0, meteor.transform).AddComponent<ParticleSystem>();
		impact.postEffect = Make("Crater", 0, 0, meteor.transform);
		// The crater renderer starts disabled.
		Look(impact.postEffect, "crater").enabled = false;
		impact.onHitAudio = new AudioClip("impact");
		// The activator is centred on the meteor's x of 95 and is 4 wide, spanning x 93 to 97.
		ActivatorScript activator = Box<ActivatorScript>(Make("MeteorActivator", 95, 1.5f), 4, 40);
		activator.playerMoveScript = move;
		activator.behaviour = meteorMove;
		GameObject meteor2 = Make("Meteor2", 110, 6);
		Look(meteor2, "meteor");
		AutoMoveScript meteor2Move = meteor2.AddComponent<AutoMoveScript>();
		meteor2Move.translationSpeed = new Vector2(0, -4);
		meteor2Move.enabled = false;
		Box<KillerScript>(Make("DamageArea", 0, 0, meteor2.transform), 1.5f, 1.5f);
		// This activator at x 105 is given the second meteor's mover, which starts disabled at x
		// 110, y 6 and has a downward speed set. Its destroy time is 4.
		ImpactActivatorScript impactActivator = Box<ImpactActivatorScript>(Make("ImpactActivator", 105, 0), 1, 40);
		impactActivator.behaviour = meteor2Move;
		impactActivator.destroyTime = 4;
		// 8 * 100 is integer arithmetic, giving 800, and dividing by 6f gives a spore x of about
		// 133.33.
		GameObject spore = Make("Spore", 8 * 100 / 6f, 2);
		SporeMoveScript sporeMove = spore.AddComponent<SporeMoveScript>();
		sporeMove.translationSpeed = new Vector2(-2, 0);
		sporeMove.amplitude = 1;
		sporeMove.frequency = 0.5f;
		sporeMove.m_LurkingTime = 1;
		sporeMove.m_PulseDuration = 0.5f;
		sporeMove.m_PulseScale = 0.2f;
		sporeMove.onPulseSound = new AudioClip("sporepulse");
		sporeMove.onAttackSound = new AudioClip("sporeattack");
		Look(Make("Model", 0, 0, spore.transform), "spore");
		Box<KillerScript>(Make("DamageArea", 0, 0, spore.transform), 1, 1);
		ExecuteOnVisible onVisible = spore.AddComponent<ExecuteOnVisible>();
		onVisible.behaviour = sporeMove;
		onVisible.methodName = "execSound";
		Look(spore, "sporeglow");
		// A single prefab is the spore the dropper is given, with a count of 3.
		GameObject sporePrefab = Engine.Prefab(Make("RandomSpore", 0, 0));
		SporeRandMoveScript sporeRandMove = sporePrefab.AddComponent<SporeRandMoveScript>();
		sporeRandMove.m_Amplitude = 0.5f;
		sporeRandMove.translationSpeed = new Vector2(1, 0);
		Look(sporePrefab, "spore");
		SporeDropperScript dropper = Make("SporeDropper", 100, 6).AddComponent<SporeDropperScript>();
		dropper.m_ActivationTime = 1;
		dropper.m_SporeObject = sporePrefab;
		dropper.m_NumberOfSpores = 3;
		dropper.m_GenerationSound = new AudioClip("sporegeneration");
		// 10 * 112 / 6f is 1120 / 6, about 186.67, which places the espora just short of the goal
		// at 190.
		EsporaMoveScript espora = Make("Espora", 10 * 112 / 6f, 7).AddComponent<EsporaMoveScript>();
		espora.translationSpeed = new Vector2(-4, 0);
		espora.amplitude = 0.5f;
		espora.frequency = 1;
		Look(espora.gameObject, "espora");
		// 11 * 108 / 6f is 198, and subtracting 6.8 puts the triangle's parent at x 191.2, just
		// past the goal.
		GameObject triangleParent = Make("TriangleParent", 11 * 108 / 6f - 6.8f, 1.5f);
		GameObject triangle = Make("Triangle", 0, 0, triangleParent.transform);
		// The triangle uses a sphere collider with the killer script on the same object, not a Box
		// child like the meteors' damage areas.
		triangle.AddComponent<SphereCollider>();
		triangle.AddComponent<KillerScript>();
		Look(triangle, "triangle");
		triangle.AddComponent<TriangleMoveScript>().playerMoveScript = move;
		PointSpiralCreatorScript spiral = Make("Spiral", 115, 2).AddComponent<PointSpiralCreatorScript>();
		spiral.frequency = 0.5f;
		spiral.angularSpeed = 90;
		spiral.translationSpeed = 0.5f;
		spiral.point = pointW;
		spiral.point2 = pointB;
		spiral.anim = new AnimationClip("SpiralPointAnim", 1);
		spiral.generationParticles = spiral.gameObject.AddComponent<ParticleSystem>();
		spiral.spiralTrail = Engine.Prefab(Make("SpiralTrail", 0, 0)).transform;
		spiral.effects = Make("SpiralEffects", 0, 0, spiral.transform).transform;
		spiral.effects.gameObject.SetActive(false);
		PointsCircleCreatorScript circle = Make("PointsCircle", 122, 2, null, "RoundEnergyGroup").AddComponent<PointsCircleCreatorScript>();
		circle.energyPointPrefab = pointW;
		circle.numPoints = 8;
		circle.radius = 1.5f;
		circle.oneColorGroupAnim = new AnimationClip("OneColorGroupAnim", 2);
		// CreatePoints is called here at build time, once the prefab, count, radius and animation
		// above are in place.
		circle.CreatePoints();

		// Bouncer (above the ground, so that no landing touches both), propeller, the running clone and the scenery before the goal
		GameObject bouncer = Make("Bouncer", 140, 2);
		// With the scale of 3, the 1 by 1 box becomes 3 by 1. It spans x 138.5 to 141.5 and y 1.5
		// to 2.5, entirely above the ground's top at y 0.
		bouncer.transform.localScale = new Vector3(3, 1, 1);
		BouncerScript bounce = Box<BouncerScript>(bouncer, 1, 1);
		bounce.bounceSpeed = 12;
		GameObject bouncerLightning = Make("Lightning", 0, 0, bouncer.transform);
		Look(bouncerLightning, "bouncerlightning");
		bouncerLightning.AddComponent<BouncerLightningScript>();
		bouncerLightning.AddComponent<LightningBolt>();
		// Anim returns the Animation, so the bouncer script gets the lightning's bounce animation
		// directly.
		bounce.lightningBounce = Anim(bouncerLightning, "LightningBounce");
		BouncerSourceScript source = Make("BouncerSource", 0, 0.5f, bouncer.transform).AddComponent<BouncerSourceScript>();
		source.ray1 = Make("Ray1", 0, 0, source.transform).transform;
		source.ray2 = Make("Ray2", 0, 0, source.transform).transform;
		source.energy = Make("Energy", 0, 0, source.transform).transform;
		source.energyPoints = Make("EnergyPoints", 0, 0, source.transform).transform;
		source.halo = Make("Halo", 0, 0, source.transform).transform;
		GameObject propeller = Make("Propeller", 155, 1);
		// The propeller is turned 30 degrees clockwise about z.
		propeller.transform.rotation = Quaternion.Euler(0, 0, -30);
		Box<PropellerScript>(propeller, 1, 40).speed = 4;
		// The running clone starts at x 200, beyond the goal at 190.
		GameObject clone = Make("PlayerClone", 200, 1);
		clone.AddComponent<SphereCollider>();
		clone.AddComponent<Rigidbody>().isKinematic = true;
		clone.AddComponent<ColorStateScript>();
		clone.AddComponent<PlayerCloneMoveScript>();
		Look(clone, "clone");
		GameObject thunder = Make("Thunder", 170, 6);
		Look(thunder, "thunder");
		thunder.AddComponent<AudioOnVisible>().audioClip = new AudioClip("thunder");
	}

	static GameObject PointPrefab(ColorState color, GameObject effect)
	{
		// Point prefabs are named "EnergyPointWhite" or "EnergyPointBlack" from the enum's
		// ToString, and tagged Collectable.
		GameObject point = Engine.Prefab(Make("EnergyPoint" + color, 0, 0, null, "Collectable"));
		point.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		point.AddComponent<ColorStateScript>().colorState = color;
		EnergyPointManagerScript manager = point.AddComponent<EnergyPointManagerScript>();
		// Every point, white or black, is worth 10 score and 4 energy.
		manager.score = 10;
		manager.energy = 4;
		manager.pickUpEffect = effect;
		manager.collectedClip = new AudioClip("collected");
		manager.destroyerScript = point.AddComponent<DestroyerScript>();
		// The destroyer on each point is given a one-second destroy time.
		manager.destroyerScript.destroyTime = 1;
		GameObject model = Make("Model", 0, 0, point.transform);
		Anim(model, "EnergyPointAnim");
		// The material name is "energypoint" plus the enum name, such as "energypointBlack".
		Look(point, "energypoint" + color);
		return point;
	}

	/// <summary>Four points in a square around the root, with the great-group check on the root and the points.</summary>
	static GameObject Group(GameObject root, GameObject prefab, Func<GameObject, float, float, Transform, GameObject> point)
	{
		EnergyGroupState group = root.AddComponent<EnergyGroupState>();
		// The group's type comes from the prefab's colour. A white prefab gives
		// GroupCombination.White, and anything else gives Black.
		group.type = prefab.GetComponent<ColorStateScript>().colorState == ColorState.White ? GroupCombination.White : GroupCombination.Black;
		group.oneColorGroupAnim = new AnimationClip("OneColorGroupAnim", 2);
		Anim(root, "GroupAnim");
		// The root's 3-wide, 40-high box surrounds the four points, which lie within 0.4 of its x.
		root.AddComponent<BoxCollider>().size = new Vector3(3, 40, 1);
		GreatGroup(root);
		Vector3 at = root.transform.position;
		EnergyPointManagerScript[] points = new EnergyPointManagerScript[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indexes go 0.4 right and odd ones 0.4 left, and the last two go 0.6 up. For a
			// root at (47, 3) the points land at (47.4, 3), (46.6, 3), (47.4, 3.6) and (46.6,
			// 3.6).
			GameObject p = point(prefab, at.x + (i % 2 == 0 ? 0.4f : -0.4f), at.y + (i < 2 ? 0 : 0.6f), root.transform);
			// Each point also gets its own great-group check, as the root does.
			GreatGroup(p);
			points[i] = p.GetComponent<EnergyPointManagerScript>();
		}
		// energyPoint1 to energyPoint4 follow that layout order: the bottom pair, then the top
		// pair.
		group.energyPoint1 = points[0];
		group.energyPoint2 = points[1];
		group.energyPoint3 = points[2];
		group.energyPoint4 = points[3];
		return root;
	}
	static void GreatGroup(GameObject g)
	{
		greatGroupScript great = g.AddComponent<greatGroupScript>();
		// Every great-group check allows 0 resting points and is worth an extra 100 score, with
		// the message "GREAT!".
		great.maxRestingEnergyPoints = 0;
		great.greatFX = new AudioClip("great");
		great.extraScore = 100;
		great.message = "GREAT!";
	}
}
