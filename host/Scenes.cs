using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StandIns;

/// <summary>
/// The three scenes and the prefabs, built in code as the scene files would hold them: objects,
/// components and the scripts' fields wired by name.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, Menu);
		Engine.RegisterScene(1, Match);
		Engine.RegisterScene(2, GameOver);

		GameObject unit = new GameObject("unit1");
		unit.AddComponent<unitScript>();
		unit.AddComponent<Animator>();
		unit.AddComponent<SpriteRenderer>();
		unit.AddComponent<PhotonView>();
		Engine.RegisterPrefab("01_units/unit1", unit);
		GameObject fx = new GameObject("explosionFX");
		fx.AddComponent<fireworksScript>();
		fx.AddComponent<Animator>();
		fx.AddComponent<AudioSource>();
		fx.AddComponent<PhotonView>();
		Engine.RegisterPrefab("04_FX/explosionFX", fx);
		foreach (string card in new[] { "drag marker", "building", "upgrade" })
		{
			GameObject prefab = new GameObject(card);
			prefab.AddComponent<SpriteRenderer>();
			Engine.RegisterPrefab(card, prefab);
		}
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name, parent == null ? null : parent.transform);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Btn(string name, GameObject parent, Action onClick)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(() => onClick());
		return go;
	}

	static GameObject Img(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		return go;
	}

	static GameObject Txt(string name, string text = "", GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Text>().text = text;
		return go;
	}

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + i };
		return sprites;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static leaderBoardController Social()
	{
		leaderBoardController social = Obj("social").AddComponent<leaderBoardController>();
		social.loginbutton = Btn("signIn", null, social.signInGoogle);
		social.logOutbutton = Btn("signOut", null, social.signOut);
		return social;
	}

	static void Menu()
	{
		GameObject info = Obj("gameInfo");
		gameInfoController game = info.AddComponent<gameInfoController>();
		game.boughtBaseIcon = new bool[30];
		game.baseImgSprite = Sprites("base", 25);
		game.aliveUnitsRecordingP1 = new List<int>();
		game.aliveUnitsRecordingP2 = new List<int>();
		info.AddComponent<PhotonView>();

		GameObject audio = Obj("audio");
		audioController sounds = audio.AddComponent<audioController>();
		sounds.clickSound = Clip("click");
		sounds.menuSwipeSound = Clip("menuSwipe");
		sounds.unlockBaseSound = Clip("unlockBase");
		sounds.gameStartSound = Clip("gameStart");
		sounds.nukeSound = Clip("nuke");
		sounds.tankExplodeSound = new[] { Clip("tankExplode") };
		audio.AddComponent<AudioSource>();

		menuManager menu = Obj("menu").AddComponent<menuManager>();
		basePicker picker = Obj("bases").AddComponent<basePicker>();
		menu.joinBTN = Btn("join", null, null);
		menu.inputNameField = Obj("InputFieldName");
		menu.inputNameField.AddComponent<InputField>().onEndEdit.AddListener(menu.SubmitName);
		menu.basePickerRef = picker.gameObject;

		GameObject panel = Obj("buyIconsPanel");
		menu.buyIconsPanel = panel;
		picker.buyIconsPanel = panel;
		Btn("watchAd", panel, menu.clickedWatchAd);
		Btn("buyAll", panel, menu.clickBuyWithCash);
		Btn("closeBuy", panel, picker.closeBuyWindow);

		picker.ticks = new GameObject[29];
		picker.locks = new GameObject[28];
		for (int i = 1; i <= 29; i++)
		{
			string handler = "clickedBase" + i;
			Btn("base" + i, null, () => Engine.Call(picker, handler));
			picker.ticks[i - 1] = Img("tick" + i, picker.gameObject);
			if (i >= 2) picker.locks[i - 2] = Img("lock" + i, picker.gameObject);
		}
		GameObject won = Obj("wonWindow");
		picker.randomlyWonItemWindowRef = won;
		picker.uWonThisIconObj = Img("wonIcon", won);
		picker.uWonThisIcon = Sprites("icon", 30);
		Btn("closeWon", won, picker.closeRandomlyWonItemWindow);

		GameObject settings = Obj("settingsWindow");
		Btn("settings", null, () => menu.openSettingsWindow(settings));
		Btn("closeSettings", settings, () => menu.closeSettingsWindow(settings));
		GameObject restore = null;
		restore = Btn("restore", settings, () => menu.clickRestorePurchases(restore));
		Btn("privacy", settings, menu.ClickedShowPrivacyPolicy);
		Btn("otherGame1", settings, () => menu.clickedMyOtherGames(1));
		Btn("otherGame2", settings, () => menu.clickedMyOtherGames(2));
		settings.SetActive(false);

		leaderBoardController social = Social();
		Btn("leaderboard", null, social.showLeaderBoard);
		Btn("achievements", null, social.showAchievements);

		Obj("shop").AddComponent<myShopInit>().basePickerRef = picker.gameObject;
		Obj("notifications").AddComponent<Notifications>();
	}

	static void Match()
	{
		GameObject mainCam = Obj("Main Camera", null, 50, 10.5f);
		mainCam.transform.position = new Vector3(50, 10.5f, -10);
		mainCam.AddComponent<Camera>();
		mainCam.tag = "MainCamera";
		GameObject guiCam = Obj("GUI Camera");
		guiCam.AddComponent<Camera>();

		GameObject gameObj = Obj("GAME");
		gamePlayController game = gameObj.AddComponent<gamePlayController>();
		gameObj.AddComponent<PhotonView>();
		Obj("network").AddComponent<networkController>();
		Obj("unitsController");

		game.TIMERtxt = Txt("timer");
		game.moneyTxt = Txt("gold");
		game.moneyFrozenTXT = Txt("frozenCountdown");
		Txt("p1 name");
		Txt("p2 name");
		game.p1BaseTXT = Txt("p1BaseHP", "5000/5000");
		game.p2BaseTXT = Txt("p2BaseHP", "5000/5000");
		game.p1CannTXT = Txt("p1CannonHP", "1500/1500");
		game.p2CannTXT = Txt("p2CannonHP", "1500/1500");
		game.waitingForPlayerTXT = Txt("waitingText", "Waiting for another player...");
		game.isHostTXT = Txt("hostLabel");
		game.moneyFrozenLabel = Obj("frozenLabel");
		game.guiCam = guiCam;
		game.p1Base = Fort("p1Base", 50, -9, -1, 5000);
		game.p2Base = Fort("p2Base", 50, 30, -1, 5000);
		game.p1Cannon = Fort("p1Cannon", 50, -5, 0, 1500);
		game.p2Cannon = Fort("p2Cannon", 50, 26, 0, 1500);
		game.middleLine = Obj("middleLine", null, 50, 10.5f);
		game.middleLine.AddComponent<SpriteRenderer>();
		game.cover = new[] { Obj("coverP1"), Obj("coverP2") };
		game.P1U1 = new List<GameObject>(); game.P1U2 = new List<GameObject>(); game.P1U3 = new List<GameObject>();
		game.P1U4 = new List<GameObject>(); game.P1U5 = new List<GameObject>();
		game.P2U1 = new List<Vector2>(); game.P2U2 = new List<Vector2>(); game.P2U3 = new List<Vector2>();
		game.P2U4 = new List<Vector2>(); game.P2U5 = new List<Vector2>();

		game.buildSpacesP1andP2 = new GameObject[2];
		for (int side = 1; side <= 2; side++)
		{
			GameObject spaces = Obj("buildSpacesP" + side);
			game.buildSpacesP1andP2[side - 1] = spaces;
			for (int c = 1; c <= 19; c++)
				for (int r = 1; r <= 7; r++)
				{
					float y = side == 2 ? 34.479f + 1.238f * (r - 1) : -13.479f - 1.238f * (r - 1);
					GameObject tile = Obj("p" + side + "-" + c + "-" + r, spaces, 38.878f + 1.238f * (c - 1), y);
					tile.tag = "freeBuildSpace";
					tile.AddComponent<BoxCollider2D>().size = new Vector2(1.238f, 1.238f);
				}
		}

		GameObject window = Obj("waitingWindow");
		game.waitingForPlayerWindow = window;
		Btn("playWithBot", window, game.playWithBotClicked);
		Btn("disconnect", null, game.clickedDisconnect);

		GameObject nuke = Img("nukeAnimation");
		nuke.AddComponent<nukeAnimationFunctionsScript>();
		Animator clip = nuke.AddComponent<Animator>();
		clip.clipEvents.Add(new KeyValuePair<float, string>(0f, "playSound"));
		clip.clipEvents.Add(new KeyValuePair<float, string>(2f, "setInactive"));
		game.nukeWindowAnimation = nuke;

		buildController build = Obj("build").AddComponent<buildController>();
		game.buildControllerRef = build.gameObject;
		build.guiCam = guiCam.GetComponent<Camera>();
		build.cards = new[] { (GameObject)Resources.Load("drag marker"), (GameObject)Resources.Load("building"), (GameObject)Resources.Load("upgrade") };
		build.selector = Obj("selector");
		build.gamePlayControllerRef = gameObj;
		build.tankIconUpgrade = new[] { Img("tankIcon0"), Img("tankIcon1"), Img("tankIcon2"), Img("tankIcon3") };
		GameObject cards = Obj("cards");
		build.moveTheseCardsOutofTheWay = cards;
		string[] names = { "refinery", "unit1", "unit2", "unit3", "unit4", "unit3UP1", "unit1UP1", "unit1UP2", "unit1UP3", "unit2UP1", "unit5", "nuke", "unit1UP3_2", "unit1UP3_3", "unit1UP1_2", "unit1UP1_3", "unit3UP1_2", "unit3UP2", "unit3UP1_3", "unit3UP1_4", "unit2UP1_2", "unit2UP2", "unit2UP2_2", "unit2UP2_3", "unit2UP3", "unit2UP3_2", "unit2UP3_3" };
		build.buttons = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject card = Img(names[i], cards);
			card.transform.position = new Vector3(-10 + 2.5f * (i % 9), -18.5f + 1.75f * (i / 9), 0);
			card.tag = "buyMenu";
			card.AddComponent<BoxCollider2D>().size = new Vector2(2.4f, 1.7f);
			build.buttons[i] = card;
		}

		Obj("tester").AddComponent<testscript>().secondCam = guiCam.GetComponent<Camera>();
	}

	static GameObject Fort(string name, float x, float y, int unitType, int hp)
	{
		GameObject go = Obj(name, null, x, y);
		unitScript unit = go.AddComponent<unitScript>();
		unit.unitType = unitType;
		unit.hp = hp;
		go.AddComponent<Animator>();
		go.AddComponent<PhotonView>();
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static void GameOver()
	{
		gameOverGraphManager graph = Obj("gameOver").AddComponent<gameOverGraphManager>();
		graph.meArmyGraph = new GameObject[20];
		graph.enemyArmyGraph = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			graph.meArmyGraph[i] = Obj("myBar" + (i + 1));
			graph.meArmyGraph[i].AddComponent<RectTransform>();
			graph.enemyArmyGraph[i] = Obj("enemyBar" + (i + 1));
			graph.enemyArmyGraph[i].AddComponent<RectTransform>();
		}
		graph.victoryOrLossTXT = Txt("result");
		graph.scoreTXT = Txt("score");
		leaderBoardController social = Social();
		GameObject submit = null;
		submit = Btn("submitScore", null, () => social.clickSubmitScore(submit));
		graph.submitScoreBTN = submit;
		graph.starsPanel = Img("stars");
		graph.starsPanel.SetActive(false);
		Obj("menu").AddComponent<menuManager>().restartBtn = Btn("restart", null, null);
	}
}
