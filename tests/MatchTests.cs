/*
 * Drives the match (scene 1) and the result screen (scene 2) with Session command strings such as
 * "answer", "type", "click", "drag", "wait", "show" and "opponent join/leave". Each test checks
 * two things: the printed screen text, and live state on gameInfoController.control and on the
 * gamePlayController of the GAME object. Bot, Guest and Hosting are the three ways into a match.
 * Hosting delivers the guest's start messages itself through Engine.Call. Freeze stops income, so
 * gold moves only with purchases. The accessors look objects up on every use, so they follow
 * whatever scene the current Session has loaded.
 */
using System.Collections.Generic;
using System.Linq;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The match (scene 1) and the result screen (scene 2), played through the host's commands:
/// one test for each thing the player does there, then the rules they rest on.
/// </summary>
public class MatchTests
{
	/// <summary>
	/// Tint string, in Unity's Color.ToString form, that a card's Image carries while its price is
	/// above the player's gold. It is compared as text against Tint and against the screen dump.
	/// </summary>
	const string Grey = "(0.83, 0.83, 0.83, 1)";

	static gameInfoController Info { get { return gameInfoController.control; } }
	/// <summary>
	/// GameObject.Find runs on every call, so after a new Session or a Relaunch this returns the
	/// current scene's controller, not a stale one.
	/// </summary>
	static gamePlayController Game { get { return GameObject.Find("GAME").GetComponent<gamePlayController>(); } }
	/// <summary>
	/// Shown relies on GameObject.Find returning only active objects, so hidden cards, hidden tiles
	/// and hidden labels all count as not shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Txt and Tint dereference the Find result directly, so they throw if the named object is
	/// inactive. Only call them where the object must be on screen.
	/// </summary>
	static string Txt(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static string Tint(string name) { return GameObject.Find(name).GetComponent<Image>().color.ToString(); }
	static unitScript Unit(GameObject go) { return go.GetComponent<unitScript>(); }

	/// <summary>Units on the field (not parked at x 5000), without base and cannon.</summary>
	static List<unitScript> Units(GameObject[] side)
	{
		// Parked units sit at x 5000, so the 4000 cut-off keeps only the ones on the field. Null
		// pool slots are skipped, and unitType > 0 is the test that drops base and cannon.
		return side.Where(u => u != null && u.transform.position.x < 4000 && Unit(u).unitType > 0).Select(Unit).ToList();
	}

	/// <summary>A new player who starts a bot match (the host, P1).</summary>
	static Session Bot()
	{
		Session s = new Session();
		// The waits run frames so that join's scene change, and then the bot match's start, take
		// effect before the next command reads the screen.
		s.Run("answer YES", "type InputFieldName Ann", "click join", "wait 0.1", "click playWithBot", "wait 0.1");
		return s;
	}

	/// <summary>A new player who joins the other player's open room as the guest.</summary>
	static Session Guest()
	{
		Session s = new Session();
		// The opponent joins first, so click join finds that open room and this player enters as
		// the guest (P2). The 0.5 s of frames lets the match come up.
		s.Run("answer YES", "type InputFieldName Ann", "opponent join", "click join", "wait 0.5");
		return s;
	}

	/// <summary>A new player hosting an online match that the other player has joined (its
	/// messages: both in, start the pools and the clock).</summary>
	static Session Hosting()
	{
		Session s = new Session();
		s.Run("answer YES", "click join", "wait 0.1", "opponent join");
		// The RPC methods are invoked by name on the host's own controllers. Unit pools are
		// instantiated before the both-in sync and the timer sync.
		Engine.Call(Game, "instantiateUnitsMEMORYRPC");
		Engine.Call(Info, "syncTwoPlayesInRPC");
		Engine.Call(Info, "syncTimerRPC");
		return s;
	}

	/// <summary>Income held (as while a refinery builds), so gold changes only by purchases.</summary>
	static void Freeze(Session s, float gold)
	{
		// The refinery countdown flag, given a huge delay, keeps income held for the rest of the
		// test. Gold is assigned only after the 0.4 s of frames, so the purchases that follow
		// start from exactly this amount.
		Game.economyUpgrading = true;
		Game.economyUpgradeDelay = 100000;
		s.Run("wait 0.4");
		Info.playerGold = gold;
	}

	/// <summary>Runs frames until the next wave (the end-graph recording grows as it spawns).</summary>
	static void NextWave(Session s)
	{
		int n = Info.aliveUnitsRecordingP1.Count;
		// Polls in 0.02 s steps for at most 800 steps, which is 16 s of game time, longer than the
		// 14 s gap between waves. It fails if the P1 recording never grew.
		for (int i = 0; i < 800 && Info.aliveUnitsRecordingP1.Count == n; i++) s.Run("wait 0.02");
		Assert.True(Info.aliveUnitsRecordingP1.Count > n, "no wave came");
	}

	/// <summary>
	/// Returns the gold difference across a wait. Under Freeze this reads 0, so the income tests
	/// leave the economy running.
	/// </summary>
	static float Income(Session s, float seconds)
	{
		float before = Info.playerGold;
		s.Run("wait " + seconds);
		return Info.playerGold - before;
	}

	[Fact]
	public void JoinOnlineOpensARoomAndWaitsAsHost()
	{
		Session s = new Session();
		s.Run("answer YES", "type InputFieldName Ann");
		// Set before join. The blue-red p1Base tint checked below comes from this pick, and
		// Relaunch reloads the profile, so the final check shows that joining saved icon 4.
		Info.basePicked = 4;
		string screen = s.Run("click join", "wait 0.1", "show");
		Assert.Contains("scene 1", screen);
		Assert.True(PhotonNetwork.inRoom && PhotonNetwork.isMasterClient && Info.imHost);
		Assert.Contains("waitingText: \"Waiting for another player...\"", screen);
		Assert.Contains("button playWithBot", screen);
		Assert.Contains("p1 name: \"Ann\"", screen);
		Assert.Contains("sprite p1Base (0.93, 0.13, 0.15, 1)", screen);
		// Host camera position. The guest test expects (50, 37), so the two sides look at the
		// field from different y positions.
		Assert.Contains("camera (50, -16)", screen);
		s.Relaunch();
		Assert.Equal(4, Info.basePicked);
	}

	[Fact]
	public void JoinAsTheGuest()
	{
		Session s = Guest();
		string screen = s.Run("show");
		Assert.False(Info.imHost);
		Assert.Contains("camera (50, 37)", screen);
		// The guest sees none of P1's build spaces, tiles or cover.
		Assert.False(Shown("buildSpacesP1") || Shown("p1-1-1") || Shown("coverP1"));
		Assert.Contains("p2 name: \"Ann\"", screen);
		Assert.DoesNotContain("waitingText", screen);
		Assert.DoesNotContain("playWithBot", screen);
		string timer = Txt("timer");
		float gold = Info.playerGold;
		// Dragging the 40-gold unit3 card onto a P2 tile builds one P2 unit3 factory and removes
		// that tile.
		s.Run("drag unit3 p2-1-1");
		Assert.Single(Game.P2U3);
		Assert.False(Shown("p2-1-1"));
		s.Run("wait 3");
		// Worked bound: after paying 40, the 3 s of income must add more than 5, so gold must end
		// above gold − 35. The changed timer text shows the clock also runs on the guest's side.
		Assert.True(Info.playerGold > gold - 40 + 5, "gold " + Info.playerGold);
		Assert.NotEqual(timer, Txt("timer"));
	}

	[Fact]
	public void OpponentLeavingMidMatchMakesTheOtherTheWinner()
	{
		Session guest = Guest();
		// Guest side: the host leaving mid-match puts VICTORY on the guest's result screen.
		Assert.Contains("result: \"VICTORY\"", guest.Run("opponent leave", "wait 0.1", "show"));

		Session host = new Session();
		// Host side: the both-in message is delivered by hand, and the 1 s of play puts the match
		// under way before the opponent leaves.
		host.Run("answer YES", "click join", "wait 0.1", "opponent join");
		Engine.Call(Info, "syncTwoPlayesInRPC"); // the guest's "both in" message
		Assert.Contains("result: \"VICTORY\"", host.Run("wait 1", "opponent leave", "wait 0.1", "show"));
	}

	[Fact]
	public void PlayTheBot()
	{
		Session s = Bot();
		string screen = s.Run("show");
		Assert.True(PhotonNetwork.offlineMode);
		// In offline bot mode every slot of both unit pools and of the fireworks array is filled.
		Assert.True(Game.UNITS_P1.All(u => u != null) && Game.UNITS_P2.All(u => u != null) && Game.fireworks.All(f => f != null));
		Assert.Contains("hostLabel: \"OFFLINE\"", screen);
		Assert.Contains("p2 name: \"[IMPOSSIBLE BOT]\"", screen);
		Assert.Contains("gold: \"120\"", screen);
		Assert.DoesNotContain("playWithBot", screen);
		Assert.DoesNotContain("card unit3UP2", screen);
		// Sums all four P2 factory lists before 31 s of play. Afterwards the bot must own more
		// factories, and P1 gold must have grown from 120 to over 200.
		int built = Game.P2U1.Count + Game.P2U2.Count + Game.P2U3.Count + Game.P2U5.Count;
		s.Run("wait 31");
		Assert.True(Info.playerGold > 200, "gold " + Info.playerGold);
		Assert.True(Game.P2U1.Count + Game.P2U2.Count + Game.P2U3.Count + Game.P2U5.Count > built);
	}

	[Fact]
	public void IncomePerLevelAndLandBonusAndCardTints()
	{
		Session s = Hosting(); // no bot, whose units would take the land
		string screen = s.Run("wait 0.3", "show");
		// A card line that ends in a newline carries no tint, so unit1 (120) is affordable at the
		// start while unit2 (220) is grey.
		Assert.Contains("card unit1\n", screen);
		Assert.Contains("card unit2 " + Grey, screen);
		// 218.5 is below unit2's 220, so only the income of the next 0.7 s can turn the card
		// white.
		Info.playerGold = 218.5f;
		Assert.Contains("card unit2\n", s.Run("wait 0.7", "show"));

		// per 3 s: level 1 one a 0.3 s, level 2 one a 0.2 s, levels 3-5 1.3, 1.8, 2.2 a 0.3 s;
		// dominating the land adds 15 %
		float[] rate = { 10, 15, 13, 18, 22 };
		for (int level = 1; level <= 5; level++)
		{
			Game.economyLevel = level;
			Game.whichPlayerDominatingLand = 0;
			// Each level and land owner is set directly. The 0.6 s wait places the 3 s measurement
			// after the new setting is in effect; whichPlayerDominatingLand 1 is the host's side.
			s.Run("wait 0.6");
			// ±1.5 allows for tick timing at the window edges. Worked: level 4 must give 16.5–19.5
			// without the land, and with it 18 × 1.15 = 20.7, so 19.2–22.2.
			Assert.InRange(Income(s, 3), rate[level - 1] - 1.5f, rate[level - 1] + 1.5f);
			Game.whichPlayerDominatingLand = 1;
			s.Run("wait 0.6");
			Assert.InRange(Income(s, 3), rate[level - 1] * 1.15f - 1.5f, rate[level - 1] * 1.15f + 1.5f);
		}
	}

	[Fact]
	public void RefineryRaisesTheEconomyAfterAFrozenCountdown()
	{
		Session s = Bot();
		Info.playerGold = 1000;
		// The first refinery takes the economy from level 1 to 2 for 100 gold. The 900–902 range
		// leaves room for income earned during the drag frames.
		s.Run("drag refinery p1-1-1");
		Assert.Equal(2, Game.economyLevel);
		Assert.InRange(Info.playerGold, 900, 902);
		Assert.False(Shown("p1-1-1"));
		s.Run("wait 1");
		float gold = Info.playerGold;
		Assert.True(Shown("frozenLabel"));
		// One second into the level-2 freeze the countdown reads 9. Gold stays put through second
		// 9, and by second 11 the label is gone and income runs at 4 or more a second.
		Assert.Equal("9", Txt("frozenCountdown"));
		Assert.Equal(Grey, Tint("refinery"));
		s.Run("wait 8");
		Assert.Equal(gold, Info.playerGold);
		s.Run("wait 2");
		Assert.False(Shown("frozenLabel"));
		Assert.True(Income(s, 1) >= 4);
		// Once the freeze ends, the refinery card is white again.
		Assert.Contains("card refinery\n", s.Run("show"));

		s.Run("drag refinery p1-2-1", "wait 1");
		Assert.Equal(3, Game.economyLevel);
		// A level-3 refinery starts a longer freeze: 19 one second in.
		Assert.Equal("19", Txt("frozenCountdown"));

		// Clearing economyUpgrading and setting level 4 skips the level-3 freeze. The last
		// refinery reaches level 5 with the same 19 countdown, and the card then disappears.
		Game.economyUpgrading = false;
		Game.economyLevel = 4;
		s.Run("wait 1.2", "drag refinery p1-3-1", "wait 1");
		Assert.Equal(5, Game.economyLevel);
		Assert.Equal("19", Txt("frozenCountdown"));
		Assert.False(Shown("refinery"));
	}

	[Fact]
	public void FactoriesAreBuiltOnFreeTiles()
	{
		Session s = Bot();
		Freeze(s, 1000);
		// Each row holds the card, the tile it is dropped on, the price, the built factory's
		// SpriteRenderer tint, the P1 list it joins and the upgrade cards it reveals. unit5
		// reveals none.
		var factories = new[] {
			new { card = "unit1", tile = "p1-1-1", price = 120, tint = "(0.27, 0.85, 1, 1)", list = Game.P1U1, reveals = new[] { "unit1UP1", "unit1UP2", "unit1UP3" } },
			new { card = "unit2", tile = "p1-3-1", price = 220, tint = "(0.33, 0.73, 0.33, 1)", list = Game.P1U2, reveals = new[] { "unit2UP1", "unit2UP2", "unit2UP3" } },
			new { card = "unit3", tile = "p1-5-1", price = 40, tint = "(0.27, 1, 0.74, 1)", list = Game.P1U3, reveals = new[] { "unit3UP1", "unit3UP2" } },
			new { card = "unit5", tile = "p1-7-1", price = 520, tint = "(0.82, 0, 1, 1)", list = Game.P1U5, reveals = new string[0] },
		};
		bool stripHidden = false;
		// Runs before every frame of the drag and latches true if the card strip is ever hidden
		// while the card is carried.
		System.Action look = () => stripHidden |= !Shown("cards");
		foreach (var f in factories)
		{
			Vector3 at = GameObject.Find(f.tile).transform.position;
			float gold = Info.playerGold;
			stripHidden = false;
			Engine.BeforeFrame += look;
			try { s.Run("drag " + f.card + " " + f.tile); }
			finally { Engine.BeforeFrame -= look; }
			Assert.True(stripHidden && Shown("cards"), "card strip hidden while dragging, back after the drop");
			Assert.Equal(gold - f.price, Info.playerGold);
			Assert.False(Shown(f.tile));
			Assert.Single(f.list);
			// The factory stands exactly where its tile was.
			Assert.Equal(at, f.list[0].transform.position);
			Assert.Equal(f.tint, f.list[0].GetComponent<SpriteRenderer>().color.ToString());
			Assert.All(f.reveals, c => Assert.True(Shown(c), c));
		}
		// 100 gold left: too little for unit1
		s.Run("drag unit1 p1-9-1");
		// Worked: 1000 − 120 − 220 − 40 − 520 = 100. The refused drag charges nothing, keeps the
		// tile and adds no factory.
		Assert.Equal(100, Info.playerGold);
		Assert.True(Shown("p1-9-1"));
		Assert.Single(Game.P1U1);
		// dropped off the tiles
		Info.playerGold = 1000;
		// middleLine is not a build tile, so the drop buys nothing even with gold to spare.
		s.Run("drag unit3 middleLine");
		Assert.Equal(1000, Info.playerGold);
		Assert.Single(Game.P1U3);
	}

	[Fact]
	public void UpgradesAndMedicsStrengthenLaterUnits()
	{
		Session s = Bot();
		Freeze(s, 5000);
		// Eight buys on separate tiles: unit1 with two upgrades, unit4, unit2 with one upgrade,
		// and unit3 with unit3UP2.
		s.Run("drag unit1 p1-1-1", "drag unit1UP1 p1-2-1", "drag unit1UP2 p1-3-1", "drag unit4 p1-4-1",
			"drag unit2 p1-5-1", "drag unit2UP1 p1-6-1", "drag unit3 p1-7-1", "drag unit3UP2 p1-8-1");
		string screen = s.Run("show");
		// After these buys only tank icons 1 and 3 are lit.
		Assert.DoesNotContain("image tankIcon0", screen);
		Assert.Contains("image tankIcon1", screen);
		Assert.DoesNotContain("image tankIcon2", screen);
		Assert.Contains("image tankIcon3", screen);
		// Buying the first tier reveals the second-tier cards unit1UP1_2 and unit2UP1_2.
		Assert.Contains("card unit1UP1_2", screen);
		Assert.Contains("card unit2UP1_2", screen);
		NextWave(s);
		List<unitScript> units = Units(Game.UNITS_P1);
		// Spawned hp sums: 150 + 200 + 20 for unitType 10001, 100 + 20 for 10002, and 100 − 20 +
		// 20 for unit3. The +20 shows on all three kinds.
		Assert.Equal(150 + 200 + 20, units.Single(u => u.unitType == 10001).hp);
		Assert.Equal(100 + 20, units.Single(u => u.unitType == 10002).hp);
		Assert.Equal(100 - 20 + 20, units.Single(u => u.unitType == 3).hp);
		Assert.Equal(30, Game.unit3DamageBenifitP1 + Game.unit3Damage);
	}

	[Fact]
	public void WavesSpawnUnitsAtTheirBuildingsAndAreRecorded()
	{
		Session s = Bot();
		Freeze(s, 5000);
		s.Run("drag unit1 p1-1-1", "drag unit2 p1-3-1", "drag unit3 p1-5-1", "drag unit5 p1-7-1");
		NextWave(s);
		// Factory objects are captured after the wave. The hp values are base values with no
		// upgrades.
		var expected = new[] { new { type = 1, tile = Game.P1U1[0], hp = 150 }, new { type = 2, tile = Game.P1U2[0], hp = 100 },
			new { type = 3, tile = Game.P1U3[0], hp = 100 }, new { type = 5, tile = Game.P1U5[0], hp = 750 } };
		List<unitScript> units = Units(Game.UNITS_P1);
		Assert.Equal(4, units.Count);
		foreach (var e in expected)
		{
			unitScript u = units.Single(x => x.unitType == e.type);
			Assert.Equal(e.hp, u.hp);
			// Each unit spawns within 0.1 of its factory's position.
			Assert.True(Vector2.Distance(u.transform.position, e.tile.transform.position) < 0.1f, "unit " + e.type + " at " + u.transform.position);
		}
		// Each recording entry is 1 plus the units alive just before the wave (see the checks
		// below). The first wave had none alive, so it records 1.
		Assert.Equal(new[] { 1 }, Info.aliveUnitsRecordingP1);
		Assert.Single(Info.aliveUnitsRecordingP2);

		// the next wave, 14 s later, records the units alive just before it
		float started = Time.time;
		int aliveP1 = 0, aliveP2 = 0;
		// Samples the live counts every 0.02 s until the second entry appears, so aliveP1 and
		// aliveP2 hold the last frame before the wave. The loop stops after 16 s at most.
		while (Info.aliveUnitsRecordingP1.Count == 1 && Time.time - started < 16)
		{
			aliveP1 = Units(Game.UNITS_P1).Count;
			aliveP2 = Units(Game.UNITS_P2).Count;
			s.Run("wait 0.02");
		}
		// Waves are 14 s apart, within ±0.5 s.
		Assert.InRange(Time.time - started, 13.5f, 14.5f);
		Assert.Equal(1 + aliveP1, Info.aliveUnitsRecordingP1[1]);
		Assert.Equal(1 + aliveP2, Info.aliveUnitsRecordingP2[1]);
		// The new wave adds exactly four units, one per factory, to those still alive.
		Assert.Equal(aliveP1 + 4, Units(Game.UNITS_P1).Count);
	}

	[Fact]
	public void UnitsAdvanceFightAndExplode()
	{
		Session s = Bot();
		Info.playerGold = 500;
		// Two unit1 factories. The one on p1-1-1 spawns at x < 40, the flank unit tracked below,
		// and the bot fields a single unit against them.
		s.Run("drag unit1 p1-10-1", "drag unit1 p1-1-1");
		NextWave(s);
		unitScript enemy = Units(Game.UNITS_P2).Single();
		unitScript flank = Units(Game.UNITS_P1).Single(u => u.transform.position.x < 40);
		float y = flank.transform.position.y;
		s.Run("wait 1");
		// Units advance about 2 in y per second.
		Assert.InRange(flank.transform.position.y - y, 1.9f, 2.1f);
		string printed = "";
		bool fought = false, exploded = false;
		// Up to 20 s in 0.1 s steps, until P1 scores. The flags latch whether the enemy was seen
		// fighting below 100 hp and whether a firework reached the field.
		for (int i = 0; i < 200 && Info.scoreP1 == 0; i++)
		{
			printed += s.Run("wait 0.1");
			fought |= enemy.currentlyFighting && enemy.hp < 100;
			exploded |= Game.fireworks.Any(f => f.transform.position.x < 4000);
		}
		Assert.True(fought);
		Assert.Equal(1, Info.scoreP1);
		// The killed enemy is parked at x 5000, a tank explosion sound is printed, and the middle
		// line turns green.
		Assert.Equal(5000, enemy.transform.position.x);
		Assert.True(exploded || Game.fireworks.Any(f => f.transform.position.x < 4000));
		Assert.Contains("sound: tankExplode", printed);
		Assert.Equal(Color.green.ToString(), Game.middleLine.GetComponent<SpriteRenderer>().color.ToString());
		s.Run("wait 2.1");
		// Within 2.1 s every firework is parked again at x 5000.
		Assert.True(Game.fireworks.All(f => f.transform.position.x == 5000));
		// past y 18 the flank unit steers toward the lane
		float x = flank.transform.position.x;
		// Up to 10 s for the flank unit to pass y 19, then 1 s more. Its x must have grown by more
		// than 0.5.
		for (int i = 0; i < 100 && flank.transform.position.y < 19; i++) s.Run("wait 0.1");
		s.Run("wait 1");
		Assert.True(flank.transform.position.x > x + 0.5f, "x " + flank.transform.position.x);
	}

	[Fact]
	public void NukeWipesTheEnemy()
	{
		Session s = Bot();
		// A wave first gives the bot units to wipe. Freezing at 999 leaves gold one short of the
		// nuke's 1000.
		NextWave(s);
		Freeze(s, 999);
		Assert.NotEmpty(Units(Game.UNITS_P2));
		s.Run("drag nuke p1-10-1");
		// At 999 the drag is refused: the enemy remains and the card stays.
		Assert.NotEmpty(Units(Game.UNITS_P2));
		Assert.True(Shown("nuke"));
		Info.playerGold = 1000;
		// At 1000 the nuke removes every P2 unit and spends all gold. It leaves the P2 base and
		// cannon on the field and shows an animation that is gone 2 s later.
		string printed = s.Run("drag nuke p1-10-1");
		Assert.Empty(Units(Game.UNITS_P2));
		Assert.Equal(0, Info.playerGold);
		Assert.True(Game.p2Base.transform.position.x < 4000 && Game.p2Cannon.transform.position.x < 4000);
		Assert.Contains("sound: nuke", printed);
		Assert.True(Shown("nukeAnimation"));
		Assert.False(Shown("nuke"));
		s.Run("wait 2");
		Assert.False(Shown("nukeAnimation"));
	}

	[Fact]
	public void CannonsAndBases()
	{
		Session s = Bot();
		Freeze(s, 0);
		Unit(Game.p2Cannon).hp = 1000;
		Unit(Game.p1Base).hp = 4800;
		s.Run("wait 0.1");
		// HP labels read hp/max: 1500 for a cannon, 5000 for a base.
		Assert.Equal("1000/1500", Txt("p2CannonHP"));
		Assert.Equal("4800/5000", Txt("p1BaseHP"));
		Unit(Game.p2Cannon).hp = 0;
		s.Run("wait 0.1");
		// The fallen P2 cannon's label hides, and P1, frozen at 0 gold, is paid 200.
		Assert.False(Shown("p2CannonHP"));
		Assert.Equal(200, Info.playerGold);
		Unit(Game.p2Base).hp = 0;
		Assert.Contains("result: \"VICTORY\"", s.Run("wait 0.1", "show"));

		s = Bot();
		Unit(Game.p1Base).hp = -100;
		// A negative base hp also ends the match, here in DEFEAT, and the played-games counter
		// reads 1.
		Assert.Contains("result: \"DEFEAT\"", s.Run("wait 0.1", "show"));
		Assert.Equal(1, Info.numberOfGamesTotalPlayed);
	}

	[Fact]
	public void GivingUpHandsTheWinToTheOtherSide()
	{
		// disconnect from a bot match or a guest match, and pause as an online host, each end in
		// DEFEAT for the player who gives up.
		Assert.Contains("result: \"DEFEAT\"", Bot().Run("click disconnect", "wait 0.1", "show"));
		Assert.Contains("result: \"DEFEAT\"", Guest().Run("click disconnect", "wait 0.1", "show"));
		Session host = new Session();
		host.Run("answer YES", "click join", "wait 0.1", "opponent join");
		Assert.Contains("result: \"DEFEAT\"", host.Run("pause", "wait 0.1", "show"));
		// a bot match is not given up by going to the background
		Assert.Contains("scene 1", Bot().Run("pause", "wait 0.1", "show"));
	}

	[Fact]
	public void TestTapTellsCardsFromElsewhere()
	{
		Session s = Bot();
		// The printed drag output shows which handler took the tap: a card prints "buy menu",
		// while tankIcon0 prints "nothing".
		Assert.Contains("buy menu", s.Run("drag unit3 p1-1-1"));
		string printed = s.Run("drag tankIcon0 p1-2-1");
		Assert.Contains("nothing", printed);
		Assert.DoesNotContain("buy menu", printed);
	}

	[Fact]
	public void ResultScreen()
	{
		Session s = Bot();
		NextWave(s);
		NextWave(s);
		// Copies are taken before the match ends, because ending it clears the recordings (see the
		// graph test).
		List<int> mine = Info.aliveUnitsRecordingP1.ToList(), theirs = Info.aliveUnitsRecordingP2.ToList();
		Info.scoreP1 = 7;
		Unit(Game.p2Base).hp = 0;
		string screen = s.Run("wait 0.1", "show");
		Assert.Contains("result: \"VICTORY\"", screen);
		Assert.Contains("score: \"Your score: 7\"", screen);
		// The result screen shows no submit button for a bot win. The stars appear only after 1 s
		// more.
		Assert.DoesNotContain("submitScore", screen);
		Assert.DoesNotContain("image stars", screen);
		// With two entries, bar 1 shows the first and bar 20 the second, each as count / 100
		// formatted with at most two decimals.
		Assert.Contains("bar myBar1 " + (mine[0] / 100f).ToString("0.##") + "\n", screen);
		Assert.Contains("bar myBar20 " + (mine[1] / 100f).ToString("0.##") + "\n", screen);
		Assert.Contains("bar enemyBar20 " + (theirs[1] / 100f).ToString("0.##") + "\n", screen);
		Assert.Contains("image stars", s.Run("wait 1", "show"));
		// A bot win leaves numberOfGamesWon at 0.
		Assert.Equal(0, Info.numberOfGamesWon);

		// a win over a human counts, is saved and reported; the room is left
		s = Guest();
		Info.scoreP2 = 3;
		string printed = s.Run("opponent leave", "wait 0.1", "show");
		Assert.Contains("score: \"Your score: 3\"", printed);
		Assert.Contains("button submitScore", printed);
		Assert.Contains("achievement ACHIEVEMENT_ID_FIRST_WIN 100%", printed);
		// After a win over a human, the room is left and the Photon connection is closed. The won
		// count survives Relaunch, so it was saved.
		Assert.False(PhotonNetwork.inRoom || PhotonNetwork.connected);
		s.Relaunch();
		Assert.Equal(1, Info.numberOfGamesWon);
	}

	/// <summary>
	/// Builds a guest whose host left, so the result screen shows VICTORY with the given P2 score.
	/// </summary>
	static Session GuestWon(int score)
	{
		Session s = Guest();
		Info.scoreP2 = score;
		s.Run("opponent leave", "wait 0.1");
		return s;
	}

	[Fact]
	public void SubmitScore()
	{
		Session s = GuestWon(12);
		// A successful submit prints the report and the leaderboard entry, then hides the button.
		string first = s.Run("click submitScore");
		Assert.Contains("score 12 reported to YOUR_LEADERBOARD_ID", first);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: stand-in player 12", first);
		Assert.False(Shown("submitScore"));

		s = GuestWon(5);
		PlayGamesStandIn.SignedIn = false; // the service session ended
		s.Run("click submitScore");
		// With the service signed out, the button stays and turns red.
		Assert.True(Shown("submitScore"));
		Assert.Equal(Color.red.ToString(), Tint("submitScore"));
	}

	[Fact]
	public void RestartGoesBackToTheMenuWithTheProfile()
	{
		Session s = new Session();
		// Join, then disconnect, leads to the result screen. restart must return to scene 0 with
		// the typed name still in the field.
		s.Run("answer YES", "type InputFieldName Ann", "click join", "wait 0.1", "click disconnect", "wait 0.1");
		string screen = s.Run("click restart", "wait 0.1", "show");
		Assert.Contains("scene 0", screen);
		Assert.Contains("field InputFieldName: \"Ann\"", screen);
		Assert.Contains("button join", screen);
		// Only one gameInfo object exists after the return, and the name carries into the next
		// match.
		Assert.Single(Engine.Objects(), o => o.name == "gameInfo");
		Assert.Contains("p1 name: \"Ann\"", s.Run("click join", "wait 0.1", "show"));
	}

	// ---- the rules these rest on ----

	static readonly string[] CardNames = { "refinery", "unit1", "unit2", "unit3", "unit4", "unit3UP1", "unit1UP1", "unit1UP2", "unit1UP3", "unit2UP1", "unit5", "nuke",
		"unit1UP3_2", "unit1UP3_3", "unit1UP1_2", "unit1UP1_3", "unit3UP1_2", "unit3UP2", "unit3UP1_3", "unit3UP1_4", "unit2UP1_2", "unit2UP2", "unit2UP2_2",
		"unit2UP2_3", "unit2UP3", "unit2UP3_2", "unit2UP3_3" };
	/// <summary>
	/// Prices[i] is the price of CardNames[i]. Lookups go through Array.IndexOf on the name, so
	/// both arrays must keep the same order and the same length (27).
	/// </summary>
	static readonly int[] Prices = { 100, 120, 220, 40, 100, 90, 220, 250, 240, 150, 520, 1000, 250, 260, 240, 300, 120, 100, 140, 180, 150, 150, 150, 150, 100, 160, 180 };

	[Fact]
	public void CardsAreGreyExactlyWhileGoldIsBelowTheirPrice()
	{
		Session s = Bot();
		buildController build = GameObject.Find("build").GetComponent<buildController>();
		// Every card is activated so Find can reach its Image. Each is then checked half a gold
		// below its price (grey) and exactly at it (white), so the rule is gold >= price.
		foreach (GameObject card in build.buttons) card.SetActive(true);
		for (int i = 0; i < CardNames.Length; i++)
		{
			Info.playerGold = Prices[i] - 0.5f;
			build.checkPriceAvailability();
			Assert.True(Grey == Tint(CardNames[i]), CardNames[i] + " below " + Prices[i]);
			Info.playerGold = Prices[i];
			build.checkPriceAvailability();
			Assert.True(Color.white.ToString() == Tint(CardNames[i]), CardNames[i] + " at " + Prices[i]);
		}
	}

	[Fact]
	public void EachUpgradeCostsItsPriceAndRevealsTheNextTier()
	{
		Session s = Bot();
		Freeze(s, 100000);
		// Each inner array is a tier line in which buying a card must reveal the next one.
		// unit1UP2 and unit3UP2 stand alone.
		string[][] lines = {
			new[] { "unit1", "unit1UP1", "unit1UP1_2", "unit1UP1_3" }, new[] { "unit1UP2" }, new[] { "unit1UP3", "unit1UP3_2", "unit1UP3_3" },
			new[] { "unit2", "unit2UP1", "unit2UP1_2" }, new[] { "unit2UP2", "unit2UP2_2", "unit2UP2_3" }, new[] { "unit2UP3", "unit2UP3_2", "unit2UP3_3" },
			new[] { "unit3", "unit3UP1", "unit3UP1_2", "unit3UP1_3", "unit3UP1_4" }, new[] { "unit3UP2" },
		};
		int tile = 0;
		foreach (string[] line in lines)
			for (int i = 0; i < line.Length; i++)
			{
				string card = line[i];
				float gold = Info.playerGold;
				// Tiles fill row 1 and then row 2. Worked: tile 19 gives p1-1-2 (19 % 19 + 1 = 1,
				// 19 / 19 + 1 = 2).
				string t = "p1-" + (tile % 19 + 1) + "-" + (tile / 19 + 1);
				tile++;
				s.Run("drag " + card + " " + t);
				// Exact equality holds only because Freeze stops income. For example, unit1UP1_3
				// must take exactly 300.
				Assert.True(gold - Prices[System.Array.IndexOf(CardNames, card)] == Info.playerGold, card + " charged " + (gold - Info.playerGold));
				// Upgrade cards hide once bought. Factory cards are not checked here.
				if (card.Contains("UP")) Assert.False(Shown(card), card + " still shown");
				if (i + 1 < line.Length) Assert.True(Shown(line[i + 1]), line[i + 1] + " not shown after " + card);
			}
	}

	[Fact]
	public void GuestUpgradeCodesReachTheHostsP2Benefits()
	{
		Session s = Hosting();
		gamePlayController game = Game;
		// the guest's messages: three factories built, then upgrades
		for (int type = 1; type <= 3; type++) Engine.Call(game, "p2BuiltABuildingSendPositionsRPC", 40f + 4 * type, 34.479f, type);
		// Upgrade code and value pairs. The assertion below shows the mapping: 11 →
		// unit1HPBenifitP2, 12 → unit1DistBenifitP2, 13 → unit1DamageBenifitP2, 21 →
		// unit2DistBenifitP2, 22 → unit2DamageBenifitP2, 23 → unit2HPBenifitP2, 31 →
		// unit3HPBenifitP2, 32 → unit3DamageBenifitP2.
		int[,] codes = { { 11, 200 }, { 12, 1 }, { 13, 10 }, { 21, 2 }, { 22, 20 }, { 23, 100 }, { 31, 50 }, { 32, 20 } };
		for (int i = 0; i < codes.GetLength(0); i++) Engine.Call(game, "secondPlayerBuiltUnitFactoryRPC", codes[i, 0], codes[i, 1]);
		s.Run("wait 0.1");
		Assert.Equal(new[] { 200, 1, 10, 2, 20, 100, 50, 20 }, new[] { game.unit1HPBenifitP2, game.unit1DistBenifitP2, game.unit1DamageBenifitP2,
			game.unit2DistBenifitP2, game.unit2DamageBenifitP2, game.unit2HPBenifitP2, game.unit3HPBenifitP2, game.unit3DamageBenifitP2 });
		// None of the guest's codes reach the P1 fields.
		Assert.Equal(0, game.unit1HPBenifitP1 + game.unit1DistBenifitP1 + game.unit2DistBenifitP1 + game.unit3HPBenifitP1);
		NextWave(s);
		List<unitScript> units = Units(game.UNITS_P2);
		// The next P2 wave carries the HP bonuses: 150 + 200, 100 + 100 and 100 + 50.
		Assert.Equal(150 + 200, units.Single(u => u.unitType == 10001).hp);
		Assert.Equal(100 + 100, units.Single(u => u.unitType == 10002).hp);
		Assert.Equal(100 + 50, units.Single(u => u.unitType == 3).hp);
	}

	[Fact]
	public void KillsParkTheUnitAndScoreForTheKiller()
	{
		Session s = Bot();
		gamePlayController game = Game;
		// a P2 unit1 kills a weak P1 unit3; then P1's cannon and base fire on the weak unit1
		game.activateUnit(new Vector3(50, 5, 0), 2, 1);
		game.activateUnit(new Vector3(50, 3, 0), 1, 3);
		unitScript killer = Units(game.UNITS_P2).Single(), victim = Units(game.UNITS_P1).Single();
		// With 1 hp the victim falls within 2 s. It is parked, P2 scores, and the killer drops its
		// target and stops fighting.
		victim.hp = 1;
		for (int i = 0; i < 20 && victim.transform.position.x < 4000; i++) s.Run("wait 0.1");
		Assert.Equal(5000, victim.transform.position.x);
		Assert.Equal(1, Info.scoreP2);
		Assert.Equal(0, Info.scoreP1);
		Assert.Null(killer.myCurrentEnemy);
		Assert.False(killer.currentlyFighting);

		// Moved to y −6 with 1 hp. No unit kills it, yet its death still scores for P1.
		killer.transform.position = new Vector3(50, -6, 0);
		killer.hp = 1;
		for (int i = 0; i < 20 && killer.transform.position.x < 4000; i++) s.Run("wait 0.1");
		Assert.Equal(5000, killer.transform.position.x);
		Assert.Equal(1, Info.scoreP1);
	}

	[Fact]
	public void CannonBonusIsPaidOnceAndOnlyToTheOtherSide()
	{
		Session s = Bot();
		Freeze(s, 0);
		Unit(Game.p2Cannon).hp = 0;
		s.Run("wait 0.1");
		// The second report, after one batch of frames, must not pay again, so gold stays at 200
		// from 0.
		Unit(Game.p2Cannon).hp = -70; // hit again after falling: reported a second time
		s.Run("wait 0.1");
		Assert.Equal(200, Info.playerGold);
		Unit(Game.p1Cannon).hp = 0; // own cannon: the bonus is the other side's
		s.Run("wait 0.1");
		Assert.Equal(200, Info.playerGold);
		// P1's own cannon still hides its label when it falls.
		Assert.False(Shown("p1CannonHP"));
	}

	[Fact]
	public void GraphSamplesTwentyBarsFromTheRecording()
	{
		Session s = new Session();
		s.Run("answer YES", "click join", "wait 0.1");
		// Fills the recordings with 41 entries, P1 0..40 and P2 100..0, then ends the match.
		Info.aliveUnitsRecordingP1.Clear();
		Info.aliveUnitsRecordingP2.Clear();
		for (int i = 0; i <= 40; i++) { Info.aliveUnitsRecordingP1.Add(i); Info.aliveUnitsRecordingP2.Add(100 - i); }
		s.Run("click disconnect", "wait 0.1");
		for (int bar = 1; bar <= 20; bar++)
		{
			// Bar k shows entry 2k / 100. For example, bar 5 reads 0.10 for P1 and 0.90 for P2,
			// and bar 20 reads the last entry.
			Assert.Equal(2 * bar / 100f, GameObject.Find("myBar" + bar).GetComponent<RectTransform>().anchorMax.y, 4);
			Assert.Equal((100 - 2 * bar) / 100f, GameObject.Find("enemyBar" + bar).GetComponent<RectTransform>().anchorMax.y, 4);
		}
		// The P1 recording is empty once the graph has been shown.
		Assert.Empty(Info.aliveUnitsRecordingP1);
	}
}
