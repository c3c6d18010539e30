using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using StandIns;

/// <summary>
/// The start: does the engine player's part (scenes, save folder, seed, frames of 0.02 s) and
/// carries out the typed commands. Tests drive this class, a call per command.
/// </summary>
public class GameHost
{
	public GameHost(string dataFolder, int seed, TextWriter output)
	{
		Engine.Reset();
		Engine.Out = output;
		Engine.DataPath = dataFolder;
		Directory.CreateDirectory(dataFolder);
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		Engine.LoadScene(0);
		Engine.Frame();
	}

	/// <summary>Carries out one command line; false once the command is quit.</summary>
	public bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "show": Show(); break;
			case "click": Click(arg); break;
			case "type": Type(arg, words.Length > 2 ? words[2] : ""); break;
			case "drag": Drag(arg, words.Length > 2 ? words[2] : ""); break;
			case "answer": Answer(arg); break;
			case "wait":
				float seconds;
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Wait(seconds);
				else Engine.Print("not a number of seconds: " + arg);
				break;
			case "pause": Engine.Pause(true); Step(); break;
			case "opponent":
				if (arg == "join") PhotonStandIn.OpponentJoin(); else PhotonStandIn.OpponentLeave();
				Step();
				break;
			case "quit": return false;
			default: Engine.Print("unknown command: " + words[0]); break;
		}
		return true;
	}

	/// <summary>One frame; when it loaded a scene, one more, so the new scene has started.</summary>
	static void Step()
	{
		int scene = Engine.Scene;
		Engine.Frame();
		if (Engine.Scene != scene) Engine.Frame();
	}

	static GameObject Active<T>(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null || go.GetComponent<T>() == null) { Engine.Print("nothing there: " + name); return null; }
		return go;
	}

	public void Click(string name)
	{
		GameObject go = Active<Button>(name);
		if (go == null) return;
		go.GetComponent<Button>().onClick.Invoke();
		Step();
	}

	public void Type(string name, string text)
	{
		GameObject go = Active<InputField>(name);
		if (go == null) return;
		go.GetComponent<InputField>().text = text;
		go.GetComponent<InputField>().onEndEdit.Invoke(text);
		Step();
	}

	/// <summary>
	/// Touch Began on the card (GUI camera), Moved up past 50 px, Ended where the main camera maps
	/// 4 units below the tile, a frame per step, then 0.2 s.
	/// </summary>
	public void Drag(string card, string tile)
	{
		GameObject from = Active<Image>(card);
		if (from == null) return;
		GameObject to = Active<Transform>(tile);
		if (to == null) return;
		Vector2 start = GameObject.Find("GUI Camera").GetComponent<Camera>().WorldToScreenPoint(from.transform.position);
		Vector2 end = Camera.main.WorldToScreenPoint(to.transform.position - new Vector3(0, 4, 0));
		Engine.Frame(new Touch { position = start, phase = TouchPhase.Began });
		Engine.Frame(new Touch { position = start + new Vector2(0, 60), phase = TouchPhase.Moved });
		Engine.Frame(new Touch { position = end, phase = TouchPhase.Ended });
		Engine.Wait(0.2f);
	}

	public void Answer(string result)
	{
		MNDialogResult answer;
		if (!Enum.TryParse(result, out answer) || !DialogsStandIn.Answer(answer)) { Engine.Print("no open dialog offers " + result); return; }
		Step();
	}

	public void Show()
	{
		StringBuilder screen = new StringBuilder("scene " + Engine.Scene + "\n");
		foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy))
		{
			if (go.GetComponent<Text>() != null) screen.Append(go.name + ": \"" + go.GetComponent<Text>().text + "\"\n");
			if (go.GetComponent<InputField>() != null) screen.Append("field " + go.name + ": \"" + go.GetComponent<InputField>().text + "\"\n");
			Image image = go.GetComponent<Image>();
			if (image != null)
			{
				string kind = go.GetComponent<Button>() != null ? "button" : go.tag == "buyMenu" ? "card" : "image";
				screen.Append(kind + " " + go.name + (image.color.isWhite ? "" : " " + image.color) + "\n");
			}
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && (!sprite.color.isWhite || sprite.sprite != null))
				screen.Append("sprite " + go.name + " " + sprite.color + (sprite.sprite == null ? "" : " " + sprite.sprite.name) + "\n");
			if (go.GetComponent<RectTransform>() != null) screen.Append("bar " + go.name + " " + go.GetComponent<RectTransform>().anchorMax.y.ToString("0.##") + "\n");
		}
		string dialogs = DialogsStandIn.Describe();
		if (dialogs != "") screen.Append(dialogs + "\n");
		GameObject gameObj = GameObject.Find("GAME");
		if (gameObj != null)
		{
			gamePlayController game = gameObj.GetComponent<gamePlayController>();
			screen.Append("camera " + (Vector2)Camera.main.transform.position + "\n");
			screen.Append("P1 units:" + Units(game.UNITS_P1) + "\nP2 units:" + Units(game.UNITS_P2) + "\n");
			screen.Append("P1 buildings: unit1 " + game.P1U1.Count + ", unit2 " + game.P1U2.Count + ", unit3 " + game.P1U3.Count + ", unit4 " + game.P1U4.Count + ", unit5 " + game.P1U5.Count + "\n");
			screen.Append("P2 buildings: unit1 " + game.P2U1.Count + ", unit2 " + game.P2U2.Count + ", unit3 " + game.P2U3.Count + ", unit4 " + game.P2U4.Count + ", unit5 " + game.P2U5.Count + "\n");
		}
		Engine.Out.Write(screen.ToString());
	}

	/// <summary>Units alive on the field (x below 4000), counted by unitType.</summary>
	static string Units(GameObject[] units)
	{
		var alive = (units ?? new GameObject[0]).Where(u => u != null && u.transform.position.x < 4000 && u.GetComponent<unitScript>().unitType > 0)
			.GroupBy(u => u.GetComponent<unitScript>().unitType).OrderBy(g => g.Key);
		return string.Concat(alive.Select(g => " type " + g.Key + " x" + g.Count()));
	}
}
