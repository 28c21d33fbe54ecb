// The story's scenes: the comic scenes (ComicPanel_01_01 opens the episode, ComicPanel_01_05 closes it) and
// the stages Stage_01 … Stage_04: the hero "Krish" (controller, clips with the animation events PlayerSP
// relies on, hitboxes), the touch HUD "3DHUD" with its pause menu, the camera, the input generator and the
// story's listener, the stage's chapter script with its trigger volumes, and the thugs. The chase level's
// scripts (CutSceneManager …) are in no scene: nothing the code loads reaches them.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class StoryScenes
	{
		// The HUD and its camera sit far above the stage, so the HUD's rays meet only its own buttons.
		static readonly Vector3 HudOrigin = new Vector3(0, 500, 0);

		public static void Register()
		{
			Engine.RegisterScene("ComicPanel_01_01", () => Comic(true));
			Engine.RegisterScene("ComicPanel_01_05", () => Comic(false));
			for (int i = 1; i <= 4; i++)
			{
				int chapter = i;
				Engine.RegisterScene("Stage_0" + i, () => Stage(chapter));
			}
			// The boss that chapter 4 spawns.
			Engine.RegisterResource("Story/Boss", () => Thug(new GameObject("Boss"), 60).gameObject);
		}

		/// <summary>A comic scene: the panel wall, Next / Prev / Skip, and the script that pages the panels.</summary>
		static void Comic(bool start)
		{
			Kit.Begin();
			GameObject cameraObj = Kit.Obj("Main Camera");
			cameraObj.tag = "MainCamera";
			cameraObj.transform.position = new Vector3(0, 0, -10);
			Camera camera = cameraObj.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 10;
			GameObject levelManager = Kit.Obj("LevelManager");
			GameObject ui = Kit.Obj("ComicUI");
			ComicUIMgr comic = Kit.Add<ComicUIMgr>(ui);
			comic._uiCam = camera;
			comic._lvlMgr = levelManager.transform;
			// The panel behind the buttons; it has no collider, so it never takes a touch.
			Kit.Quad("BGWall", ui.transform).transform.localPosition = new Vector3(0, 0, 5);
			ComicButton(ui.transform, "PrevButton", new Vector3(-14, -8, 0));
			ComicButton(ui.transform, "NextButton", new Vector3(14, -8, 0));
			ComicButton(ui.transform, "SkipButton", new Vector3(14, 8, 0));
			Texture[] panels = new Texture[start ? 8 : 5];
			for (int i = 0; i < panels.Length; i++)
			{
				panels[i] = new Texture2D(4, 4) { name = "ComicPanel_" + (i + 1) };
			}
			if (start)
			{
				LvlMgr_01_ComicStart script = Kit.Add<LvlMgr_01_ComicStart>(levelManager);
				script._3dHUD = ui.transform;
				script._ComicPanelTextures = panels;
			}
			else
			{
				LvlMgr_01_ComicEnd script = Kit.Add<LvlMgr_01_ComicEnd>(levelManager);
				script._3dHUD = ui.transform;
				script._ComicPanelTextures = panels;
			}
			Kit.End();
		}

		static void ComicButton(Transform ui, string name, Vector3 position)
		{
			GameObject button = Kit.Quad(name, ui);
			button.transform.localPosition = position;
			button.AddComponent<BoxCollider>().size = new Vector3(3, 2, 0.2f);
		}

		/// <summary>A stage along +Z: the ground, the HUD, the hero, his camera and input, and the chapter's part.</summary>
		static void Stage(int chapter)
		{
			Kit.Begin();
			// Ground and walls are on the layer the hero's ground and wall rays test.
			Block("Ground", new Vector3(0, -0.5f, 70), new Vector3(12, 1, 180));
			HUD3D hud = Hud();
			PlayerSP hero = Hero();

			GameObject cameraObj = Kit.Obj("PlayerCamera");
			cameraObj.tag = "MainCamera";
			cameraObj.AddComponent<Camera>().cullingMask = ~(1 << Kit.UILayer);
			Kit.Add<PlayerCamera>(cameraObj).m_playerTransform = hero.transform;

			// The HUD's buttons send to the generator (found by its tag); it passes the hero's commands
			// to the story's listener, which buffers them in the hero's BufferedInput.
			GameObject listenerObj = Kit.Obj("GameInputMessageListenerSP");
			GameInputMessageListenerSP listener = Kit.Add<GameInputMessageListenerSP>(listenerObj);
			listener.m_TargetBufferedInput = hero.GetComponent<BufferedInput>();
			GameObject inputObj = Kit.Obj("InputGenerator");
			inputObj.tag = "InputGenerator";
			GameInputMessageGeneratorSP generator = Kit.Add<GameInputMessageGeneratorSP>(inputObj);
			generator.m_TargetCharacter = hero;
			generator.m_Listeners = new List<MessageListener> { listener };

			GameObject levelManager = Kit.Obj("LevelManager");
			switch (chapter)
			{
			case 1:
				LvlMgr_01_01 chapter1 = Kit.Add<LvlMgr_01_01>(levelManager);
				chapter1._3dHUD = hud.transform;
				// The chapter ends when its one thug is beaten.
				chapter1._levelEndEnemySpawner = Thug("Thug", 20).transform;
				break;
			case 2:
				LvlMgr_01_02 chapter2 = Kit.Add<LvlMgr_01_02>(levelManager);
				chapter2._3dHUD = hud.transform;
				Trigger(levelManager, 4, 3);
				Thug("Thug", 14);
				Trigger(levelManager, 8, 20);
				Trigger(levelManager, 12, 26);
				// The chapter ends when this object is gone: here the last thug, who is destroyed when beaten.
				chapter2._levelEndEnemySpawner = Thug("LevelEndThug", 36).transform;
				break;
			case 3:
				LvlMgr_01_03 chapter3 = Kit.Add<LvlMgr_01_03>(levelManager);
				chapter3._3dHUD = hud.transform;
				Trigger(levelManager, 4, 3);
				Block("Wall", new Vector3(1.8f, 2.5f, 22), new Vector3(1, 5, 16));
				Trigger(levelManager, 8, 14);
				chapter3._levelEndEnemySpawner = Thug("LevelEndThug", 34).transform;
				break;
			case 4:
				LvlMgr_01_04 chapter4 = Kit.Add<LvlMgr_01_04>(levelManager);
				chapter4._3dHUD = hud.transform;
				Thug("Thug", 14);
				Trigger(levelManager, 4, 24);
				Transform spawn = Kit.Obj("BossSpawnPoint").transform;
				spawn.position = new Vector3(0, 0, 34);
				spawn.rotation = Quaternion.Euler(0, 180, 0);
				chapter4._bossSpawnPt = spawn;
				chapter4._bossPrefab = ((GameObject)Resources.Load("Story/Boss")).transform;
				break;
			}
			Kit.End();
		}

		static void Block(string name, Vector3 position, Vector3 size)
		{
			GameObject block = Kit.Obj(name);
			block.layer = LayerMask.NameToLayer("CanRayCheck");
			block.transform.position = position;
			block.AddComponent<BoxCollider>().size = size;
			Kit.Add<MeshRenderer>(block).material = new Material();
		}

		/// <summary>A trigger volume across the stage that moves the chapter script on when the hero walks in.</summary>
		static void Trigger(GameObject levelManager, int value, float z)
		{
			GameObject volume = Kit.Obj("MsgTrg_" + value);
			volume.transform.position = new Vector3(0, 1.5f, z);
			BoxCollider box = volume.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(12, 3, 1);
			MsgTrg trigger = Kit.Add<MsgTrg>(volume);
			trigger._levelProgressionVal = value;
			trigger._lvlMgr = levelManager.transform;
		}

		/// <summary>
		/// The touch HUD: move, attack ("Jump"), heavy attack, shuriken and pause buttons, the health bar,
		/// the hint texts with their banners and swipe prompts, and the pause menu.
		/// </summary>
		static HUD3D Hud()
		{
			GameObject root = Kit.Obj("3DHUD");
			root.layer = Kit.UILayer;
			root.transform.position = HudOrigin;
			Transform hud = root.transform;
			GameObject cameraObj = Kit.Obj("HUDCamera", hud);
			cameraObj.transform.localPosition = new Vector3(0, 0, -10);
			Camera camera = cameraObj.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 10;
			camera.cullingMask = 1 << Kit.UILayer;
			camera.depth = 1;

			HUD3D script = Kit.Add<HUD3D>(root);
			script._uiCam = camera;
			script._lMoveBtn = HudButton(hud, "MoveLeft", -15, -7, 0, 2.4f);
			script._rMoveBtn = HudButton(hud, "MoveRight", -10, -7, 0, 2.4f);
			script._nMoveBtn = HudButton(hud, "MoveButtonsBG", -12.5f, -7, 1, 7.5f);
			HudButton(hud, "Jump", 15, -7, 0, 2.4f);
			HudButton(hud, "HAttack", 10.5f, -7, 0, 2.4f);
			HudButton(hud, "ShurikenButton", 15, -2.5f, 0, 2.4f);
			HudButton(hud, "Pause", 16, 8.5f, 0, 1.6f);
			HudButton(hud, "HealthBar_BG", -10, 8.5f, 0.5f, 1).localScale = new Vector3(12.76563f, 0.8f, 1);
			script._healthFillBar = HudButton(hud, "HealthBar_Fill", -10, 8.5f, 0, 1);
			script._healthFillBar.localScale = new Vector3(12.76563f, 0.6f, 1);

			TextMesh hint = Kit.Text(hud, "TutorialTxt");
			hint.transform.localPosition = new Vector3(0, 5, 0);
			foreach (string prompt in new[] { "SwipeUp_Quad", "SwipeDown_Quad", "Spacebar_Quad", "A_Quad", "S_Quad", "D_Quad", "Up_Quad", "Left_Quad", "Right_Quad", "Down_Quad" })
			{
				Kit.Quad(prompt, hint.transform).GetComponent<MeshRenderer>().enabled = false;
			}
			script.m_BlackMsgBanner = Kit.Quad("TutorialTxtBlackBG", hud).transform;
			script.m_BlackMsgBanner.localPosition = new Vector3(0, 5, 1);
			script.m_BlackMsgBanner.GetComponent<MeshRenderer>().enabled = false;
			Kit.Text(hud, "TutorialTxt2").transform.localPosition = new Vector3(0, 3, 0);
			GameObject banner2 = Kit.Quad("TutorialTxtBlackBG2", hud);
			banner2.transform.localPosition = new Vector3(0, 3, 1);
			banner2.GetComponent<MeshRenderer>().enabled = false;

			// The pause menu: shown by Pause or Escape; it stops the game's time while it is up.
			GameObject menu = Kit.Obj("PauseMenu", hud, false);
			PauseMenu pause = Kit.Add<PauseMenu>(menu);
			pause.m_camera = camera;
			pause.layer = 1 << Kit.UILayer;
			pause.m_Overlay = Kit.Quad("Overlay", menu.transform);
			pause.m_Overlay.transform.localPosition = new Vector3(0, 0, 2);
			string[] buttons = { "RESUME", "RESTART", "QUIT" };
			for (int i = 0; i < buttons.Length; i++)
			{
				Kit.Button(menu.transform, buttons[i]).transform.localPosition = new Vector3(0, 2 - 2 * i, 0);
			}
			script.m_PauseMenu = menu;
			return script;
		}

		static Transform HudButton(Transform hud, string name, float x, float y, float z, float size)
		{
			GameObject button = Kit.Quad(name, hud);
			button.transform.localPosition = new Vector3(x, y, z);
			button.AddComponent<BoxCollider>().size = new Vector3(size, size * 0.8f, 0.2f);
			return button.transform;
		}

		/// <summary>The hero at the start of the stage, facing along +Z.</summary>
		static PlayerSP Hero()
		{
			GameObject krish = Kit.Obj("Krish");
			krish.tag = "Player";
			krish.layer = LayerMask.NameToLayer("Krish");
			krish.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
			krish.AddComponent<AudioSource>();
			krish.AddComponent<BufferedInput>();
			HeroClips(krish.AddComponent<Animation>());
			// His look, which blinks red when he is hit.
			Kit.Add<characterBlink>(Kit.Quad("KrishMesh", krish.transform));
			Hitbox<Torso>(krish.transform, "Torso", new Vector3(0, 1.2f, 0), new Vector3(0.8f, 1, 0.6f)).m_PercentOfDamageReceive = 100;
			// His blows reach the near attack range he stops at when closing in on a thug (2).
			Hitbox<Attacker>(krish.transform, "Fist", new Vector3(0, 1.2f, 1.3f), new Vector3(0.6f, 0.6f, 1.6f)).m_Damage = 10;

			PlayerSP hero = Kit.Add<PlayerSP>(krish);
			// The game's own state log: each change of the hero's state is printed (what his animation shows).
			hero.m_DebugPrintCurrState = true;
			hero.m_DebugPrintStateOnlyChangeState = true;
			hero.m_FootStepAudio = hero.m_HitReactionAudio = hero.m_HitImpactAudio = hero.m_ShockWaveImpactAudio = hero.m_BulletHitAudio = new AudioClip[0];
			PlayerPropertiesSP properties = new PlayerPropertiesSP();
			properties.m_AttackComboAnimationDetails = Anims("Attack0", "Attack1", "Attack2");
			properties.m_HeavyAttackComboAnimationDetails = Anims("HeavyAttack0", "HeavyAttack1");
			properties.m_BackAttackComboAnimationDetails = Anims("BackAttack0");
			int[][] sets = { new[] { 0, 1, 2 }, new[] { 1, 0, 2 }, new[] { 0, 2, 1 }, new[] { 2, 1, 0 } };
			for (int i = 0; i < sets.Length; i++)
			{
				properties.m_AttackComboAnimationSets[i] = new AttackComboAnimationSets { indexArray = sets[i] };
			}
			hero.m_Properties = properties;
			return hero;
		}

		static AttackComboAnimationDetails[] Anims(params string[] names)
		{
			AttackComboAnimationDetails[] details = new AttackComboAnimationDetails[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				details[i] = new AttackComboAnimationDetails { m_AttackComboAnims = names[i] };
			}
			return details;
		}

		/// <summary>
		/// The hero's clips as PlayerSP plays them. Their events hand PlayerAnimEventData to OnAnimEvent: the
		/// speed the clip moves him at, the attack hitboxes going on and off, and the end of a clip that a
		/// state waits for. One-shot clips the states time by their length hold their last frame.
		/// </summary>
		static void HeroClips(Animation animation)
		{
			Clip(animation, "Idle", 2, WrapMode.Loop);
			Clip(animation, "Idle1", 2, WrapMode.Loop);
			Clip(animation, "CombatIdle", 1, WrapMode.Loop);
			Clip(animation, "Run", 0.8f, WrapMode.Loop, Event(0, 8));
			Clip(animation, "SlideStop", 0.5f, WrapMode.Once, Event(0, 3), Event(0.45f, 0, true));
			Clip(animation, "BumpBack", 0.5f, WrapMode.ClampForever, Event(0, 0));
			Clip(animation, "Slide", 1, WrapMode.ClampForever, Event(0, 9));
			Clip(animation, "WalkFrontFast", 0.8f, WrapMode.Loop, Event(0, 4));
			Clip(animation, "WalkBack", 0.8f, WrapMode.Loop, Event(0, -2));
			Clip(animation, "DiveRoll", 0.8f, WrapMode.ClampForever, Event(0, 5), Event(0.75f, 0, true));
			foreach (string name in new[] { "JumpReady", "RunJumpReady0", "RunJumpReady1" })
			{
				Clip(animation, name, 0.2f, WrapMode.ClampForever);
			}
			Clip(animation, "Jump", 0.6f, WrapMode.ClampForever);
			Clip(animation, "Vault", 0.8f, WrapMode.ClampForever, Event(0, 5), Event(0.75f, 0, true));
			Clip(animation, "DoubleJump", 0.5f, WrapMode.ClampForever);
			Clip(animation, "Fall", 0.5f, WrapMode.Loop);
			Clip(animation, "FallFast", 0.5f, WrapMode.Loop);
			Clip(animation, "Land", 0.3f, WrapMode.ClampForever);
			Clip(animation, "ShockwaveLand", 0.5f, WrapMode.ClampForever);
			Clip(animation, "Roll", 0.6f, WrapMode.ClampForever);
			for (int i = 0; i < 3; i++)
			{
				Attack(animation, "Attack" + i, 0.6f, WrapMode.Once, GameAttackType.AttackType.eAT_High_Punch);
			}
			Attack(animation, "HeavyAttack0", 0.8f, WrapMode.Once, GameAttackType.AttackType.eAT_High_Kick);
			Attack(animation, "HeavyAttack1", 0.8f, WrapMode.Once, GameAttackType.AttackType.eAT_High_Kick);
			Attack(animation, "BackAttack0", 0.7f, WrapMode.ClampForever, GameAttackType.AttackType.eAT_High_Kick);
			foreach (string name in new[] { "ShurikenThrowLeft", "ShurikenThrowRight", "ShurikenThrowLeftAir", "ShurikenThrowRightAir" })
			{
				Clip(animation, name, 0.5f, WrapMode.ClampForever, Event(0, 0));
			}
			Clip(animation, "AttackedReaction0", 0.5f, WrapMode.Once, Event(0, 0));
		}

		/// <summary>An attack: it stops him, its hitboxes go on and off, and it tells when the next attack may follow.</summary>
		static void Attack(Animation animation, string name, float length, WrapMode wrap, GameAttackType.AttackType type)
		{
			AnimationEvent start = Event(length * 0.25f, 0, false, AnimEventData.AttackState.eAS_AttackStart);
			((PlayerAnimEventData)start.objectReferenceParameter).m_AttackType = type;
			Clip(animation, name, length, wrap, Event(0, 0), start,
				Event(length * 0.6f, 0, false, AnimEventData.AttackState.eAS_AttackEnd), Event(length * 0.85f, 0, true));
		}

		static AnimationEvent Event(float time, float speed, bool end = false, AnimEventData.AttackState attack = AnimEventData.AttackState.eAS_None)
		{
			PlayerAnimEventData data = new PlayerAnimEventData();
			data.m_TranslationSpeed = speed;
			data.m_AnimationEnd = end;
			data.m_CurrentState = attack;
			return new AnimationEvent { time = time, functionName = "OnAnimEvent", objectReferenceParameter = data };
		}

		static void Clip(Animation animation, string name, float length, WrapMode wrap, params AnimationEvent[] events)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = wrap };
			clip.events = events;
			animation.AddClip(clip, name);
		}

		/// <summary>A hitbox: a trigger box with a kinematic rigidbody, as hitboxes are, so it meets other hitboxes.</summary>
		static T Hitbox<T>(Transform actor, string name, Vector3 center, Vector3 size) where T : ActorTriggerBase
		{
			GameObject obj = Kit.Obj(name, actor);
			BoxCollider box = obj.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = center;
			box.size = size;
			obj.AddComponent<Rigidbody>().isKinematic = true;
			return obj.AddComponent<T>();
		}

		/// <summary>A thug standing at z facing the hero's start; he comes at the hero once he sees him.</summary>
		static Enemy Thug(string name, float z)
		{
			GameObject obj = Kit.Obj(name);
			Enemy thug = Thug(obj, 20);
			// Turned once his hitboxes are on him, so they turn with him.
			obj.transform.position = new Vector3(0, 0, z);
			obj.transform.rotation = Quaternion.Euler(0, 180, 0);
			return thug;
		}

		static Enemy Thug(GameObject obj, float health)
		{
			obj.tag = "Enemy";
			obj.layer = LayerMask.NameToLayer("Enemy");
			obj.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
			obj.AddComponent<Animation>();
			Kit.Quad(obj.name + "Mesh", obj.transform);
			Hitbox<Body>(obj.transform, "Body", new Vector3(0, 1.1f, 0), new Vector3(0.8f, 1.6f, 0.6f)).m_PercentOfDamageReceive = 100;
			Hitbox<Attacker>(obj.transform, "Fist", new Vector3(0, 1.2f, 0.9f), new Vector3(0.6f, 0.6f, 0.8f)).m_Damage = 20;
			Enemy enemy = Kit.Add<Enemy>(obj);
			enemy.m_Health = health;
			return enemy;
		}
	}
}
