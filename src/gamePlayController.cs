/*
 * Runs a two-player lane battle over Photon. Awake and Start set the starting gold, unit stats and
 * match flags. Once both sides are in, the host fills pools of unit objects parked off-screen,
 * moves them every frame, and reuses them on each wave, while RPCs keep both peers' upgrades,
 * score, land control and end screen in step. A fixed-step timer fires a wave every timeToRespawn
 * seconds, and on the host spawnStuff turns each recorded building position into one pooled unit.
 * Self-restarting coroutines drive income (goldPlus) and combat (checkCollisions every 0.6 s). A
 * unit counts as in play while its x is below 4000, and one that dies or leaves the lane is parked
 * at (5000, 0).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GameAnalyticsSDK;

/// <summary>
/// The host peer always plays player 1 and the other peer player 2: checkPlayer, goldPlus,
/// dominateLandRPC and setValuedForGameOverScreenRPC all map imHost to player 1. Fields with P1 or
/// P2 in their names keep per-player stats. The P2 upgrade fields are raised through RPCs, so both
/// peers hold the same numbers.
/// </summary>
public class gamePlayController : MonoBehaviour 
{
	private GameObject unitsControllerRef;
	public GameObject TIMERtxt;
	/// <summary>
	/// The build controller is asked to recheck prices each time gold changes. Its
	/// secondPlayerInSoCanBuildNow flag is raised once instantiateUnitsMEMORYRPC runs.
	/// </summary>
	public GameObject buildControllerRef;
	public GameObject guiCam;
	/// <summary>
	/// Index 0 is the host's side and index 1 the other player's. checkPlayer destroys the other
	/// side's entry here and in cover, so each peer keeps only its own build spaces and cover.
	/// </summary>
	public GameObject[] buildSpacesP1andP2;
	public GameObject[] cover;

	public  GameObject p1Base;
	public  GameObject p2Base;
	public  GameObject p1Cannon;
	public  GameObject p2Cannon;

	//RPC
	public List<GameObject> P1U1;
	/// <summary>
	/// The P1U1 to P1U5 lists hold objects whose transform positions spawnStuff reads every wave.
	/// Each entry yields one player-1 unit of type 1 through 5, matching the list's suffix.
	/// </summary>
	public List<GameObject> P1U2;
	public List<GameObject> P1U3;
	public List<GameObject> P1U4;
	public List<GameObject> P1U5;
	
	/// <summary>
	/// The P2U1 to P2U5 lists hold plain positions. They are filled by
	/// p2BuiltABuildingSendPositionsRPC on both peers, or by player2Bot. Each entry yields one
	/// player-2 unit of the matching type per wave, but only the host's copies are read by
	/// spawnStuff.
	/// </summary>
	public List<Vector2> P2U1;
	public List<Vector2> P2U2;
	public List<Vector2> P2U3;
	public List<Vector2> P2U4;
	public List<Vector2> P2U5;

	/// <summary>
	/// These are pools of maxUnitsPerPlayer (100) slots, filled by the host in
	/// instantiateUnitsMEMORYRPC. Slot 99 holds the base and slot 98 the cannon, so movement and
	/// activateUnit stop two short of the end. Any other slot is free while its object sits beyond
	/// x 4000.
	/// </summary>
	public GameObject[] UNITS_P1;
	public GameObject[] UNITS_P2;
	/// <summary>
	/// Five pooled explosion effects, filled by the host. Each one is free while parked beyond x
	/// 4000, and activateFireworks reuses the first free one.
	/// </summary>
	public GameObject[] fireworks;
	/// <summary>
	/// Picks the income branch in goldPlus. Levels 1 to 5 each have their own rate, and Awake
	/// resets the level to 1.
	/// </summary>
	public int economyLevel = 1;
	/// <summary>
	/// The number of seconds income stays frozen while economyUpgrading is true. goldPlus only
	/// counts it down and never refills it.
	/// </summary>
	public int economyUpgradeDelay = 30;
	/// <summary>
	/// Stays 0 until a unit first crosses y 10.7, then becomes 1 or 2 through dominateLandRPC. The
	/// peer whose player matches this value gets a bonus on every income tick in goldPlus.
	/// </summary>
	public int whichPlayerDominatingLand;

	public GameObject middleLine;

	public float moneyTimer;
	public GameObject moneyTxt;
	/// <summary>
	/// Shows the remaining freeze seconds. goldPlus writes to it once per second while income is
	/// frozen.
	/// </summary>
	public GameObject moneyFrozenTXT;
	public GameObject moneyFrozenLabel;
	/// <summary>
	/// While this is true, goldPlus pays nothing and counts economyUpgradeDelay down once per
	/// second. goldPlus clears the flag itself when the count reaches zero.
	/// </summary>
	public bool economyUpgrading;

	//units:
	private int maxUnitsPerPlayer;
	/// <summary>
	/// The distance added to y each Update frame on the host, so lane speed follows frame rate.
	/// Sideways steering uses half of this value.
	/// </summary>
	private float unitsSpeed;
	
	/// <summary>
	/// Base hit points for each unit type. activateUnit adds bonuses on top when a unit spawns:
	/// type 1 gets 150 + medic bonus + unit1HPBenifit.
	/// </summary>
	private int unit1HP;
	/// <summary>
	/// These are per-player upgrade amounts. The HP ones are added once at spawn by activateUnit.
	/// The damage and distance ones are read fresh in every combat pass, so an upgrade also changes
	/// units already on the field. The P2 values rise through secondPlayerBuiltUnitFactoryRPC.
	/// </summary>
	public int unit1HPBenifitP1;
	public int unit1HPBenifitP2;
	
	private int unit2HP;
	public int unit2HPBenifitP1;
	public int unit2HPBenifitP2;
	
	private int unit3HP;
	public int unit3HPBenifitP1;
	public int unit3HPBenifitP2;
	
	private int unit4HP;

	private int unit5HP;
	
	/// <summary>
	/// Damage per hit, and a unit in range hits once per combat pass, every 0.6 s. Example: type 2
	/// deals 20, so a fresh type 2 (100 HP, no bonuses) needs five hits to fall.
	/// </summary>
	public int unit1Damage;
	public int unit1DamageBenifitP1;
	public int unit1DamageBenifitP2;
	
	public int unit2Damage;
	public int unit2DamageBenifitP1;
	public int unit2DamageBenifitP2;
	
	public int unit3Damage;
	public int unit3DamageBenifitP1;
	public int unit3DamageBenifitP2;
	
	public int unit4Damage;

	public int unit5Damage;
	
	/// <summary>
	/// Range in world units, tested with a strict less-than against Vector2.Distance. Only types 1
	/// and 2 add a per-player distance bonus: type 1 with a bonus of 2 reaches just under 6.
	/// </summary>
	public int unit1ShootDist;
	public int unit1DistBenifitP1;
	public int unit1DistBenifitP2;
	
	public int unit2ShootDist;
	public int unit2DistBenifitP1;
	public int unit2DistBenifitP2;
	
	public int unit3ShootDist;
	
	public int unit4ShootDist;
	
	public int unit5ShootDist;

	//base damage and shoot dist:
	private int baseDamage;
	/// <summary>
	/// Used by slots whose unitType is -1 (base) and 0 (cannon). The code here never moves those
	/// slots and gives them no bonuses.
	/// </summary>
	private int baseShootDist;
	
	/// <summary>
	/// With 70 damage per pass, the cannon needs three hits to drop a fresh type 2 (100 → 30 →
	/// −40).
	/// </summary>
	private int cannDamage;
	private int cannShootDist;

	//for sync cann destroyed part
	public bool p1CannonDestroyed;
	/// <summary>
	/// Once set, a further zero-HP report for that cannon pays no more gold. The reward check runs
	/// before the flag is written, so the first report still pays.
	/// </summary>
	public bool p2CannonDestroyed;

	//waiting for player thing
	public GameObject waitingForPlayerTXT;
	public GameObject waitingForPlayerWindow;
	/// <summary>
	/// showBaseHPRPC writes these as "hp/5000" for bases and "hp/1500" for cannons. It hides them
	/// when hp reaches zero or below.
	/// </summary>
	public GameObject p1BaseTXT;
	public GameObject p2BaseTXT;
	public GameObject p1CannTXT;
	public GameObject p2CannTXT;

	/// <summary>
	/// Extra HP given to every new unit of that player except type 4. The P2 value only grows,
	/// through secondPlayerBuildMedicSoAddHealthBenifitToHitUnitsRPC.
	/// </summary>
	public int benifitHPFromMedicCarsP1;
	public int benifitHPFromMedicCarsP2;

	/// <summary>
	/// Hidden in Start and shown on both peers by playNukeAnimationRPC.
	/// </summary>
	public GameObject nukeWindowAnimation;

	public GameObject isHostTXT;

	/// <summary>
	/// Running counts of units in play, changed on the host by spawns, kills, lane exits and nukes.
	/// They start at 1, so after three spawns and one kill a sample reads 3. recordStuffForEndGraph
	/// samples them once per wave.
	/// </summary>
	private int aliveUnitsNumForChartP1 = 1;
	private int aliveUnitsNumForChartP2 = 1;

	/// <summary>
	/// The host appends its own counts to both lists, then broadcasts them. The RPC also reaches
	/// the host, which skips it because its lists are already updated.
	/// </summary>
	private void recordStuffForEndGraph()
	{
		//lists are synced already, only sending units number
		if(gameInfoController.control.imHost)
		{
			gameInfoController.control.aliveUnitsRecordingP1.Add(aliveUnitsNumForChartP1); 
			gameInfoController.control.aliveUnitsRecordingP2.Add(aliveUnitsNumForChartP2);
			
			// The receiving non-host stores the two numbers crossed over. Its
			// aliveUnitsRecordingP1 gets the host's P2 count and its aliveUnitsRecordingP2 gets
			// the host's P1 count.
			PhotonView nview = PhotonView.Get(this);
			nview.RPC("recordSyncToP2", PhotonTargets.All, aliveUnitsNumForChartP1, aliveUnitsNumForChartP2);
		}
	}
	[PunRPC]
	private void recordSyncToP2(int recp1, int recp2)
	{
		if(!gameInfoController.control.imHost)
		{
			gameInfoController.control.aliveUnitsRecordingP1.Add(recp2);
			gameInfoController.control.aliveUnitsRecordingP2.Add(recp1);
		}
	}

	/// <summary>
	/// Awake runs before Start, and checkPlayer relies on these values. It resets the match state
	/// held on gameInfoController.control: the bot flag, gold, scores and the game-over and
	/// two-players flags. So a fresh scene starts from these numbers.
	/// </summary>
	void Awake()
	{			
		gameInfoController.control.isPlayingWithBot = false;

		guiCam.transform.position = Vector2.zero;
		
		//start gold here
		gameInfoController.control.playerGold = 120;
		// The "n0" format drops decimals and adds group separators. With a comma-separated
		// culture, 1234.6 shows as "1,235".
		moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
		
		// Lets the build controller compare prices against the new 120 gold right away, before any
		// income tick.
		buildControllerRef.GetComponent<buildController>().checkPriceAvailability();

		economyLevel = 1;
		
		//////////////////////////////////////////////////////////////////////////
		//set variables:
		/////////////////////////////////////////////////////////////////////////
		
		maxUnitsPerPlayer = 100;
		
		//units:
		unitsSpeed = 0.04f;
		
		// Kill times, worked through: two type 1 units (150 HP, 30 damage) trade an acquisition
		// hit (120 left), then one hit per pass. The fourth later pass reaches 0, about 2.4 s
		// after contact.
		unit1HP = 150;
		unit2HP = 100;
		unit3HP = 100;
		unit4HP = 30;
		unit5HP = 750;
		
		unit1Damage = 30;
		unit1DamageBenifitP1 = 0;
		unit1DamageBenifitP2 = 0;
		unit2Damage = 20;
		unit3Damage = 10;
		unit4Damage = 0;
		unit5Damage = 100;

		unit1ShootDist = 4;
		unit1DistBenifitP1 = 0;
		unit1DistBenifitP2 = 0;
		unit2ShootDist = 6;
		unit3ShootDist = 3;
		unit4ShootDist = 2;
		unit5ShootDist = 4;
		
		//base damage and shoot dist:
		baseDamage = 200;
		// baseDamage 200 against a type 5 at 750 HP leaves 550, 350, 150, then −50, so the fourth
		// base hit kills it.
		baseShootDist = 8;
		
		cannDamage = 70;
		cannShootDist = 6;	

		//lets us know when cannon is destroyed
		p1CannonDestroyed = false;
		p2CannonDestroyed = false;

		benifitHPFromMedicCarsP1 = 0;
		benifitHPFromMedicCarsP2 = 0;

		//waiting for player
		gameInfoController.control.twoPlayersIn = false;
		// Keeping twoPlayersIn false stops FixedUpdate from running the wave timer. That lasts
		// until the second player arrives or the bot flow sets it.
		gameInfoController.control.gameOver = false;//reset here

		// Scores count kills made in checkCollisionsFunc, one point per unit destroyed.
		gameInfoController.control.scoreP1 = 0;
		gameInfoController.control.scoreP2 = 0;
	}

	void Start () 
	{
		nukeWindowAnimation.SetActive(false);
		moneyFrozenLabel.SetActive(false);
		// There are 14 seconds between waves. The timer starts full, so the first wave comes about
		// 14 s after twoPlayersIn turns true.
		gameInfoController.control.timeToRespawn = 14;

		gameInfoController.control.iWonGame = false;//reset

		unitsControllerRef = GameObject.Find("unitsController");

		gameInfoController.control.timer = gameInfoController.control.timeToRespawn;

		transform.position = new Vector3(50,0,80);

		// Both pools start with all-null slots. On the host, instantiateUnitsMEMORYRPC replaces
		// them with filled arrays. The loops in checkCollisionsFunc, Update and activateUnit skip
		// null slots.
		UNITS_P1 = new GameObject[maxUnitsPerPlayer];
        UNITS_P2 = new GameObject[maxUnitsPerPlayer];
        fireworks = new GameObject[5];

        // PUN sends outgoing packages 20 times a second and runs serialization for observed views
        // 10 times a second.
        PhotonNetwork.sendRate = 20;   
		PhotonNetwork.sendRateOnSerialize = 10;

		// The combat chain starts on every peer, before any units exist, and runs for as long as
		// this component keeps running coroutines.
		StartCoroutine(checkCollisions());

		//initially don't have built anything!
		gameInfoController.control.builtAtLeastOneArtilleryFactory = false;
		gameInfoController.control.builtSomethingApartFromArtillery = false;

		gameInfoController.control.builtAtLeastOneJeepFactory = false;
		gameInfoController.control.builtSomethingApartFromJeep = false;
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
	}

	/// <summary>
	/// Each call does one income tick, then starts a new goldPlus at its end, so income runs as a
	/// chain. instantiateUnitsMEMORYRPC starts the chain. A second StartCoroutine(goldPlus()) would
	/// run two chains side by side and double the income.
	/// </summary>
	IEnumerator goldPlus()
	{
		// The 1000-gold check runs at the start of each tick, before any wait. It reports 100%
		// progress to the Social platform once, and the flag stops repeats for the rest of the
		// session.
		if(!gameInfoController.control.achiv1000resReceived)
		{
			if(gameInfoController.control.playerGold >= 1000)
			{
			Social.ReportProgress("ACHIEVEMENT_ID_1000_RESOURCES", 100.0f, (bool success) => {});
				//set to true to not activate this again
				gameInfoController.control.achiv1000resReceived = true;
				
			}
		}

		if(!economyUpgrading)
		{
			// Worked rates: level 1 pays 1 every 0.3 s, about 3.33 gold/s, and the 0.15 land bonus
			// adds 0.5/s. Level 2 pays 1 every 0.2 s, 5/s, or 5.75/s with the bonus.
			if(economyLevel==1)
			{
				yield return new WaitForSeconds(0.3f);//seconds
				
				gameInfoController.control.playerGold+=1;
				
				// The host is player 1, so it takes the bonus when whichPlayerDominatingLand is 1.
				// The other peer takes it when the value is 2.
				if(gameInfoController.control.imHost && whichPlayerDominatingLand == 1)
				{
					gameInfoController.control.playerGold+= 0.15f;
				}
				else if(!gameInfoController.control.imHost && whichPlayerDominatingLand == 2)
				{
					gameInfoController.control.playerGold+= 0.15f;
				}
				
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
			}
			else if(economyLevel==2)
			{
				yield return new WaitForSeconds(0.2f);
				
				gameInfoController.control.playerGold+=1;
				
				if(gameInfoController.control.imHost && whichPlayerDominatingLand == 1)
				{
					gameInfoController.control.playerGold+= 0.15f;
				}
				else if(!gameInfoController.control.imHost && whichPlayerDominatingLand == 2)
				{
					gameInfoController.control.playerGold+= 0.15f;
				}
				
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
			}
			else if(economyLevel==3)
			{
				// Levels 3 to 5 split each tick into a 0.2 s and a 0.1 s wait, paying twice per
				// 0.3 s. Level 3 pays 1.3 per tick (about 4.33/s, 4.98 with the 0.195 bonus).
				// Level 4 pays 1.8 (6/s, 6.9 with the bonus). Level 5 pays 2.2 (about 7.33/s, 8.43
				// with the bonus).
				yield return new WaitForSeconds(0.2f);//seconds
				
				gameInfoController.control.playerGold++;
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
				
				// The gold text and prices are refreshed after each part of the split tick, so the
				// display moves twice per 0.3 s.
				yield return new WaitForSeconds(0.1f);//seconds 
				gameInfoController.control.playerGold += 0.3f;
				
				if(gameInfoController.control.imHost && whichPlayerDominatingLand == 1)
				{
					gameInfoController.control.playerGold+= 0.195f;
				}
				else if(!gameInfoController.control.imHost && whichPlayerDominatingLand == 2)
				{
					gameInfoController.control.playerGold+= 0.195f;
				}
				
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
				
			}
			else if(economyLevel==4)
			{
				yield return new WaitForSeconds(0.2f);//seconds
				
				gameInfoController.control.playerGold++;
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
				
				yield return new WaitForSeconds(0.1f);//seconds 
				gameInfoController.control.playerGold += 0.8f;
				
				if(gameInfoController.control.imHost && whichPlayerDominatingLand == 1)
				{
					gameInfoController.control.playerGold+= 0.27f;
				}
				else if(!gameInfoController.control.imHost && whichPlayerDominatingLand == 2)
				{
					gameInfoController.control.playerGold+= 0.27f;
				}
				
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
				
			}
			else if(economyLevel==5)
			{
				yield return new WaitForSeconds(0.2f);//seconds
				gameInfoController.control.playerGold+=1.2f;
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
				
				yield return new WaitForSeconds(0.1f);//seconds 
				gameInfoController.control.playerGold ++;
				
				if(gameInfoController.control.imHost && whichPlayerDominatingLand == 1)
				{
					gameInfoController.control.playerGold+= 0.33f;
				}
				else if(!gameInfoController.control.imHost && whichPlayerDominatingLand == 2)
				{
					gameInfoController.control.playerGold+= 0.33f;
				}
				
				moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
				
				
				buildControllerRef.GetComponent<buildController>().checkPriceAvailability();
			}
			
		}//income not frozen    end
		//if income is frozen, while countdown is positive, show countdown:
		else if(economyUpgrading)
		{
			
			// The label is shown only while seconds remain. If economyUpgrading is set with the
			// delay already at zero, one pass waits a second and then unfreezes income without
			// showing the label.
			if(economyUpgradeDelay>0)
			{
				moneyFrozenLabel.SetActive(true);
			}
			
			//really stop the "delay"
			if(economyUpgradeDelay>0)
			{
				// With a delay of 30, the count drops to 29 before the first one-second wait. The
				// display therefore shows 29 down to 0, and income resumes after about 30 seconds.
				economyUpgradeDelay--;
			}
			
			yield return new WaitForSeconds(1); //seconds
			
			moneyFrozenTXT.GetComponent<Text>().text = economyUpgradeDelay.ToString();
			moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
			
			// Reaching zero ends the freeze from inside the coroutine. The next call in the chain
			// goes back to paying income at the current economyLevel.
			if(economyUpgradeDelay<=0)
			{
				economyUpgrading=false;
				
				moneyFrozenLabel.SetActive(false);
			}
			
		}//delay end
		
		// Each branch above yields at least once before this point, so every link of the chain
		// takes at least 0.2 s.
		StartCoroutine(goldPlus());
	}

	/// <summary>
	/// Used when playerGold is changed outside goldPlus, so the text matches without waiting for
	/// the next income tick.
	/// </summary>
	public void updateGold()
	{
		moneyTxt.GetComponent<Text>().text = gameInfoController.control.playerGold.ToString("n0");
	}

	/// <summary>
	/// Waits 0.6 s, runs one combat pass, then starts a fresh copy and ends. Only one link of the
	/// chain is waiting at any time.
	/// </summary>
	IEnumerator checkCollisions()
	{
		yield return new WaitForSeconds(0.6f);

		checkCollisionsFunc();

		//recursion:
		StartCoroutine(checkCollisions());
	}

	/// <summary>
	/// Each pass has three stages. Stage one lets player-2 units that already have a target fire at
	/// it. Stage two does the same for player-1 units. Stage three pairs every player-1 unit in
	/// play with every player-2 unit in play, so idle units on either side can pick a target. A
	/// target hit on pickup is not checked for death until the next pass.
	/// </summary>
	void checkCollisionsFunc()
	{
		for (int i=0; i < UNITS_P2.Length;i++) //p2
		{
			if(UNITS_P2[i] != null)
			{
				// The x < 4000 test makes parked units neither attackers nor targets. It also
				// makes a unit killed earlier in this pass sit out the rest of it.
				if(UNITS_P2[i].transform.position.x < 4000)
				{
					//P2 CANN:
					if(UNITS_P2[i].GetComponent<unitScript>().unitType == 0)
					{
						//look for enemy, since i am a CANN or BASE
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							// Range is measured from current positions every pass. A target that
							// walked away, or was parked at (5000, 0) by another attacker, falls
							// out of range and is dropped by the else branch.
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < cannShootDist)
							{
								// The fighting flag also stops this unit from moving in the host's
								// Update. That holds until the target dies or leaves range.
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								// The same fighting state is passed to
								// unitScript.syncAimationForP2 as to the local Animator.
								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								// hp is not clamped, so it can go below zero. The kill test below
								// uses <= 0.
								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= cannDamage;
								
								if(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									
									// Fireworks are placed before the target is parked, because
									// the next step moves it to (5000, 0) and its real position
									// would be lost.
									activateFireworks(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

									// The dead target's animator is switched off through its
									// unitScript. activateUnit turns it back on when the slot is
									// reused.
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
									// A kill by a player-2 attacker scores for player 2 and lowers
									// the player-1 alive count used for the end graph.
									gameInfoController.control.scoreP2+=1;

									aliveUnitsNumForChartP1--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								// Dropping the target here lets stage three give this unit a new
								// target later in the same pass.
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}//end CANN

					//P2 BASE:
					if(UNITS_P2[i].GetComponent<unitScript>().unitType == -1)
					{
						//look for enemy, since i am a CANN or BASE
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							// The base uses baseShootDist 8 and baseDamage 200. Otherwise it
							// follows the same fire, kill and drop steps as the cannon branch
							// above.
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < baseShootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
								
								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(true);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= baseDamage;
								
								if(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									
									activateFireworks(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP2+=1;

									aliveUnitsNumForChartP1--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}//end BASE

					//P2 U1:
					if(UNITS_P2[i].GetComponent<unitScript>().unitType == 1 || UNITS_P2[i].GetComponent<unitScript>().unitType == 10001)
					{
						// Codes 1 and 10001 share this branch. activateUnit hands out 10001 once
						// the owner's distance bonus is at least 1. Range is 4 +
						// unit1DistBenifitP2, so a bonus of 2 fires at distances under 6.
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit1ShootDist + unit1DistBenifitP2)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
								
								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								// Damage is base plus the player's bonus: with
								// unit1DamageBenifitP2 at 10, each hit removes 40.
								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit1Damage + unit1DamageBenifitP2;
								
								if(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{	
									activateFireworks(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP2+=1;

									aliveUnitsNumForChartP1--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
								
								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P2[i].GetComponent<unitScript>().unitType == 2 || UNITS_P2[i].GetComponent<unitScript>().unitType == 10002)
					{
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit2ShootDist + unit2DistBenifitP2)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit2Damage + unit2DamageBenifitP2;
								
								if(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP2+=1;

									aliveUnitsNumForChartP1--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P2[i].GetComponent<unitScript>().unitType == 3)
					{
						// Type 3 takes no distance bonus, so its range stays under 3. Its damage
						// does add unit3DamageBenifitP2.
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit3ShootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit3Damage + unit3DamageBenifitP2;
								
								if(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP2+=1;

									aliveUnitsNumForChartP1--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P2[i].GetComponent<unitScript>().unitType == 4)
					{
						// Type 4 never lowers hp. It only holds the fighting flag, which halts its
						// movement, while the target is within 2. This branch does not call
						// syncAimationForP2.
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit4ShootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
							}
							else
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P2[i].GetComponent<unitScript>().unitType == 5)
					{
						// Type 5 uses fixed values with no bonuses: 100 damage and range under 4.
						if((UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy != null))
						{
							float distCol = Vector2.Distance(UNITS_P2[i].transform.position,UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit5ShootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit5Damage;
								
								if(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP2+=1;

									aliveUnitsNumForChartP1--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}					
				}
			}
		}//for end

		// The player-1 stage runs after the player-2 stage. In a mutual fight, player 2's hit
		// lands first within a pass. A player-1 unit killed there is already parked and skips its
		// own shot.
		for (int i=0; i < UNITS_P1.Length;i++) //p1
		{
			if(UNITS_P1[i] != null)
			{
				// Kills made in this stage credit scoreP1 and lower the player-2 alive count.
				if(UNITS_P1[i].transform.position.x < 4000)
				{					
					//P1 CANN:
					if(UNITS_P1[i].GetComponent<unitScript>().unitType == 0)
					{
						//look for enemy, since i am a CANN or BASE
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < cannShootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= cannDamage;

								if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP1+=1;

									aliveUnitsNumForChartP2--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}//end CANN					
					
					//P1 BASE:
					if(UNITS_P1[i].GetComponent<unitScript>().unitType == -1)
					{
						//look for enemy, since i am a CANN or BASE
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < baseShootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
								
								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= baseDamage;
								
								if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									
									activateFireworks(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP1+=1;

									aliveUnitsNumForChartP2--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}//end BASE
					
					//P1 U1:
					if(UNITS_P1[i].GetComponent<unitScript>().unitType == 1 || UNITS_P1[i].GetComponent<unitScript>().unitType == 10001)
					{
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit1ShootDist + unit1DistBenifitP1)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit1Damage + unit1DamageBenifitP1;
								
								if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
									
									UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP1+=1;

									aliveUnitsNumForChartP2--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 2 || UNITS_P1[i].GetComponent<unitScript>().unitType == 10002)
					{
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit2ShootDist + unit2DistBenifitP1)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
								
								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit2Damage + unit2DamageBenifitP1;
								
								if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{									
									activateFireworks(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP1+=1;

									aliveUnitsNumForChartP2--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 3)
					{
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit3ShootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit3Damage + unit3DamageBenifitP1;
								
								if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP1+=1;

									aliveUnitsNumForChartP2--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 4)
					{
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit4ShootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
							}
							else
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}
					else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 5)
					{
						if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy != null)
						{
							float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
							
							if(distCol < unit5ShootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);
								
								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit5Damage;
								
								if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp <= 0)
								{
									activateFireworks(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position);
									
									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.transform.position = new Vector2(5000,0);
									
                  					UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
									UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

									UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().animatorEnableOrDisable(false);

									UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
									gameInfoController.control.scoreP1+=1;

									aliveUnitsNumForChartP2--;
								}
							}//in attacking distance
							else //!(distCol < shootDist)
							{
								UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
								UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);

								UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

								UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
							}
						}
					}					
					
					//P1 search for p2 units to kill
					
					for (int au=0; au < UNITS_P2.Length;au++) //p2 for p1 units
					{
						// Stage three runs for each player-1 unit i over every player-2 slot. Once
						// a unit picks a target, its myCurrentEnemy is no longer null, so a
						// player-1 unit takes the lowest-index player-2 unit in range. That can
						// mean up to 100 × 100 distance checks per pass.
						if(UNITS_P2[au] != null)
						{
							if(UNITS_P2[au].transform.position.x < 4000)
							{
								//P1 CANN:
								if(UNITS_P1[i].GetComponent<unitScript>().unitType == 0)
								{
									// Only units without a target search. A unit already fighting
									// keeps its target until stage one or two drops it.
									if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);

										if(distCol < cannShootDist)
										{						
											//setproperty 
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];
											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

											// The pickup hit lands at once, so a new fight starts
											// with one hit already dealt. For type 1 against type
											// 1, 150 becomes 120 before the next pass.
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= cannDamage;
										}
									}
								}//end CANN
								
								//P1 base:
								if(UNITS_P1[i].GetComponent<unitScript>().unitType == -1)
								{
									if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);
										
										if(distCol < baseShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];
											
											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);
											
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= baseDamage;
										}
									}
								}//end BASE

								//p1 U1-U5
								if(UNITS_P1[i].GetComponent<unitScript>().unitType == 1 || UNITS_P1[i].GetComponent<unitScript>().unitType == 10001)
								{
                  					// Range and damage here use the same base-plus-bonus sums as
                  					// stage two, so pickup and ongoing fire agree.
                  					if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);
										
										if(distCol < unit1ShootDist + unit1DistBenifitP1)
										{						
											//setproperty for myEnemy
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];

											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit1Damage + unit1DamageBenifitP1;
										}
									}
								}
								else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 2 || UNITS_P1[i].GetComponent<unitScript>().unitType == 10002)
								{
									if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);
										
										if(distCol < unit2ShootDist + unit2DistBenifitP1)
										{						
											//setproperty for myEnemy
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];

											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit2Damage + unit2DamageBenifitP1;
										}
									}
								}
								else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 3)
								{
									if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);
										
										if(distCol < unit3ShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];

											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit3Damage + unit3DamageBenifitP1;
										}
									}
								}
								else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 4)
								{
									if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);
										
										// Type 4 picks a target and stops moving but deals no
										// damage. Unlike stage two, it calls syncAimationForP2
										// here.
										if(distCol < unit4ShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];

											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);

											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);
										}
									}
								}
								else if(UNITS_P1[i].GetComponent<unitScript>().unitType == 5)
								{
									if(UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P1[i].transform.position,UNITS_P2[au].transform.position);
										
										if(distCol < unit5ShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = UNITS_P2[au];
											
											UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(true);

											UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit5Damage;
										}
									}
								}
								
								//P2 search for p1 units to kill
								
								//P2 CANN:
								if(UNITS_P2[au].GetComponent<unitScript>().unitType == 0)
								{
									// The same pair (i, au) is checked from player 2's side, so a
									// player-2 unit takes the lowest-index player-1 unit in range.
									// Pickup damage is dealt the same way.
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < cannShootDist)
										{						
											//setproperty 
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];
											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);

											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= cannDamage;
										}
									}
								}//end CANN
								
								//P2 base:
								if(UNITS_P2[au].GetComponent<unitScript>().unitType == -1)
								{
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < baseShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];
											
											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);
											
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= baseDamage;
										}
									}
								}//end BASE			
								//p2 U1-U5
								if(UNITS_P2[au].GetComponent<unitScript>().unitType == 1 || UNITS_P2[au].GetComponent<unitScript>().unitType == 10001)
								{
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < unit1ShootDist + unit1DistBenifitP2)
										{						
											//setproperty for myEnemy
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];
											
											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);
											
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit1Damage + unit1DamageBenifitP2;
										}
									}
								}
								else if(UNITS_P2[au].GetComponent<unitScript>().unitType == 2 || UNITS_P2[au].GetComponent<unitScript>().unitType == 10002)
								{
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < unit2ShootDist + unit2DistBenifitP2)
										{						
											//setproperty for myEnemy
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];
											
											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);
											
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit2Damage + unit2DamageBenifitP2;
										}
									}
								}
								else if(UNITS_P2[au].GetComponent<unitScript>().unitType == 3)
								{
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < unit3ShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];
											
											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);
											
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit3Damage + unit3DamageBenifitP2;
										}
									}
								}
								else if(UNITS_P2[au].GetComponent<unitScript>().unitType == 4)
								{
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < unit4ShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];

											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);
										}
									}
								}
								else if(UNITS_P2[au].GetComponent<unitScript>().unitType == 5)
								{
									if(UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy == null)
									{
										float distCol = Vector2.Distance(UNITS_P2[au].transform.position,UNITS_P1[i].transform.position);
										
										if(distCol < unit5ShootDist)
										{						
											//setproperty for myEnemy
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy = UNITS_P1[i];
											
											UNITS_P2[au].GetComponent<unitScript>().currentlyFighting = true;
											UNITS_P2[au].GetComponent<Animator>().SetBool("currentlyFighting",true);
											
											UNITS_P2[au].GetComponent<unitScript>().syncAimationForP2(true);
											
											UNITS_P2[au].GetComponent<unitScript>().myCurrentEnemy.GetComponent<unitScript>().hp -= unit5Damage;
										}
									}
								}
							}
						}
					}//end for p2
				}
			}
		}//for end
	}
	
	/// <summary>
	/// Base and cannon sprites turn 0.5 degrees per frame on every peer, which is 30 degrees per
	/// second at 60 fps. Only the host moves units, and the other peer sees them through the
	/// network objects.
	/// </summary>
	void Update () 
	{
		p1Base.transform.Rotate(Vector3.forward * -0.5f);
		p2Base.transform.Rotate(Vector3.forward * -0.5f);
		p1Cannon.transform.Rotate(Vector3.forward * -0.5f);
		p2Cannon.transform.Rotate(Vector3.forward * -0.5f);

		//Update movement:
		if(gameInfoController.control.imHost)
		{
			// The loop stops two short, so the base and cannon in the last slots never move.
			for (int i=0; i < maxUnitsPerPlayer-2;i++) //p1
			{
				if(UNITS_P1[i] != null)
				{
					if(UNITS_P1[i].transform.position.x < 4000)
					{						
						//only move if not fighting!
						if(!UNITS_P1[i].GetComponent<unitScript>().currentlyFighting)
						{
							//AI:
							if(UNITS_P1[i].transform.position.y > 18)
							{
								// Above y 18, a unit drifts toward the 48 to 52 band at half
								// speed. Example: at x 55 it moves −0.02 per frame until it
								// reaches 52.
								if(UNITS_P1[i].transform.position.x > 52)
								{
									UNITS_P1[i].transform.position += new Vector3(-unitsSpeed*.5f,0,0);
								}
								//has to be if and not else if, because sometimes when spawning they may not go to center if we use else if:
								if(UNITS_P1[i].transform.position.x < 48)
								{
									UNITS_P1[i].transform.position += new Vector3(unitsSpeed*.5f,0,0);
								}
							}
							
							// The first player-1 unit past y 10.7 claims the land for player 1.
							// The check against whichPlayerDominatingLand stops the RPC from being
							// sent again once the value is 1.
							if(whichPlayerDominatingLand != 1)
							{
								if(UNITS_P1[i].transform.position.y > 10.7)
								{
									dominateLand(1);
								}
							}

							// At 0.04 per frame, a unit going from y 0 to y 32 needs 800 frames of
							// free movement, about 13 s at 60 fps.
							UNITS_P1[i].transform.position += new Vector3(0,unitsSpeed,0);
							
							// A unit past y 32 is parked and leaves the alive count, with no score
							// or damage dealt here.
							if(UNITS_P1[i].transform.position.y > 32)
							{
								UNITS_P1[i].transform.position = new Vector2(5000,0);
								aliveUnitsNumForChartP1--;
							}
						}
					}
				}
			}//for end
			
			for (int i=0; i < maxUnitsPerPlayer-2;i++) //p2
			{					
				if(UNITS_P2[i] != null)
				{
					if(UNITS_P2[i].transform.position.x < 4000)
					{
						//only move if not fighting!
						if(!UNITS_P2[i].GetComponent<unitScript>().currentlyFighting)
						{
							//another AI:
							if(UNITS_P2[i].transform.position.y < 5)
							{
								// Player 2 mirrors player 1. It steers below y 5, claims land
								// under y 10.7, moves downward, and is parked below y −11.
								if(UNITS_P2[i].transform.position.x > 52)
								{
									UNITS_P2[i].transform.position += new Vector3(-unitsSpeed*.5f,0,0);
								}
								//has to be if and not else if, because sometimes when spawning they may not go to center if we use else if:
								if(UNITS_P2[i].transform.position.x < 48)
								{
									UNITS_P2[i].transform.position += new Vector3(unitsSpeed*.5f,0,0);
								}
							}
							
							//Dominance/////////////////////////////
							if(whichPlayerDominatingLand != 2)
							{	
								if(UNITS_P2[i].transform.position.y < 10.7)
								{
									dominateLand(2);
								}
							}
							/////////////////////////////
							
							UNITS_P2[i].transform.position += new Vector3(0,-unitsSpeed,0);
							
							if(UNITS_P2[i].transform.position.y < -11)
							{
								UNITS_P2[i].transform.position = new Vector2(5000,0);
								aliveUnitsNumForChartP2--;
							}
						}
					}
				}
			}//for end
		}//host end		
	}

	/// <summary>
	/// Sent to every peer, so both sides update the line color and income bonus together.
	/// </summary>
	public void dominateLand(int dominator)
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("dominateLandRPC", PhotonTargets.All, dominator);
	}
	
	/// <summary>
	/// The line turns green on the dominating player's own peer and red on the other. The host is
	/// player 1, so dominator 1 shows green on the host.
	/// </summary>
	[PunRPC]
	void dominateLandRPC(int dominator)
	{
		if(dominator == 1)
		{
			if(gameInfoController.control.imHost)
			{
				middleLine.GetComponent<SpriteRenderer>().color = Color.green;
			}
			else if(!gameInfoController.control.imHost)
			{
				middleLine.GetComponent<SpriteRenderer>().color = Color.red;
			}
			
			whichPlayerDominatingLand = 1;
		}
		else if(dominator == 2)
		{
			if(gameInfoController.control.imHost)
			{	
				middleLine.GetComponent<SpriteRenderer>().color = Color.red;
			}
			else if(!gameInfoController.control.imHost)
			{ 	
				middleLine.GetComponent<SpriteRenderer>().color = Color.green;
			}
			
			whichPlayerDominatingLand = 2;
		}	
	}
	
	/// <summary>
	/// The host keeps build space 0 and looks from y −16. The other peer keeps space 1, looks from
	/// y 37, and calls instantiateUnitsMEMORY. So the second player's arrival is what starts the
	/// match on both peers.
	/// </summary>
	public void checkPlayer()
	{
		if(gameInfoController.control.imHost)
		{
			DestroyObject(buildSpacesP1andP2[1]);
			DestroyObject(cover[1]);
			
			Camera.main.transform.position = new Vector3(50,-16,-10);
			
		}
		else if(!gameInfoController.control.imHost)
		{
			DestroyObject(buildSpacesP1andP2[0]);
			DestroyObject(cover[0]);
			
			Camera.main.transform.position = new Vector3(50,37,-10);
			
			instantiateUnitsMEMORY();
		}
		
		gameInfoController.control.setNames();
		
		//setbaseColors
		gameInfoController.control.setBasesColors();
	}	
	
	public void instantiateUnitsMEMORY()
	{
		// The RPC carries no arguments. Every peer, sender included, runs the setup below.
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("instantiateUnitsMEMORYRPC", PhotonTargets.All, null);
	}
	
	/// <summary>
	/// Both peers play the start sound, start income, allow building and hide the waiting window.
	/// Only the host builds the unit and firework pools.
	/// </summary>
	[PunRPC]
	void instantiateUnitsMEMORYRPC()
	{
		//play sound
		audioController.control.GetComponent<AudioSource>().clip = audioController.control.gameStartSound;
		audioController.control.GetComponent<AudioSource>().Play();

		if(gameInfoController.control.imHost)
		{
			// The host replaces the pool with network-instantiated units, all placed at (5000, 0),
			// so every slot starts free. Each is named FREE_UNIT until activateUnit renames it.
			UNITS_P1 = new GameObject[maxUnitsPerPlayer];
			
			for (int i=0; i < maxUnitsPerPlayer;i++)
			{
				//this instantiates p1!
				UNITS_P1[i] = PhotonNetwork.Instantiate("01_units/unit1",new Vector3(5000,0,0), Quaternion.identity,0);
				UNITS_P1[i].transform.name = "FREE_UNIT";
			}
			
			UNITS_P2 = new GameObject[maxUnitsPerPlayer];
			
			for (int i=0; i < maxUnitsPerPlayer;i++)
			{
				UNITS_P2[i] = PhotonNetwork.Instantiate("01_units/unit1",new Vector3(5000,0,0), Quaternion.identity,0);
				UNITS_P2[i].transform.name = "FREE_UNIT";
			}
			
			//fireworks
			for (int i=0; i < 5;i++)
			{
				// The five effects are also network objects parked beyond x 4000, ready for
				// activateFireworks.
				fireworks[i] = PhotonNetwork.Instantiate("04_FX/explosionFX",new Vector3(5000,0,0), Quaternion.identity,0);
			}
			
			//last two slots are reserved for base and cannon
			DestroyObject(UNITS_P2[maxUnitsPerPlayer-1]);
			// The pooled object already in each reserved slot is destroyed, then the slot takes
			// the base (index 99) or cannon (index 98). That lets the combat pass treat them like
			// units.
			UNITS_P2[maxUnitsPerPlayer-1] =  p2Base.gameObject;
			
			DestroyObject(UNITS_P1[maxUnitsPerPlayer-1]);
			UNITS_P1[maxUnitsPerPlayer-1] = p1Base.gameObject;
			
			DestroyObject(UNITS_P1[maxUnitsPerPlayer-2]);
			UNITS_P1[maxUnitsPerPlayer-2] = p1Cannon.gameObject;
			
			DestroyObject(UNITS_P2[maxUnitsPerPlayer-2]);
			UNITS_P2[maxUnitsPerPlayer-2] = p2Cannon.gameObject;
			
		}
		
		// This starts the income chain on each peer. If this RPC ran twice, a second chain would
		// also start.
		StartCoroutine(goldPlus());
		
		//for initial building! so I won't be able to build before the other player is on
		buildControllerRef.GetComponent<buildController>().secondPlayerInSoCanBuildNow = true;

		// Records a GameAnalytics design event once the match has really begun.
		GameAnalytics.NewDesignEvent("two_players_actually_joined");
		
		waitingForPlayerTXT.SetActive(false);
		waitingForPlayerWindow.SetActive(false);
	}

	/// <summary>
	/// The timer advances in fixed steps. It runs only between the second player arriving and
	/// gameOver turning true.
	/// </summary>
	private void FixedUpdate()
	{
		if(gameInfoController.control.twoPlayersIn && !gameInfoController.control.gameOver)
		{
			MainGameTimer();	
		}
	}

	public void MainGameTimer()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown follows
		// game time.
		gameInfoController.control.timer -=Time.deltaTime;	
		
		// The "n0" format rounds, so 13.6 shows as "14".
		TIMERtxt.GetComponent<Text>().text = gameInfoController.control.timer.ToString("n0");
		
		// Both peers count down, but only the host records, pushes the score and spawns. The reset
		// below throws away any overshoot, so each wave is a fresh 14 s from the crossing.
		if(gameInfoController.control.timer<0)
		{
			recordStuffForEndGraph();

			//send in case of a network error
			if(gameInfoController.control.imHost)
			{
				setP2ScoreJustInCase(gameInfoController.control.scoreP2);
			}

			if(gameInfoController.control.imHost)
			{
				spawnStuff();
			}

			gameInfoController.control.timer = gameInfoController.control.timeToRespawn;
		}
	}

	/// <summary>
	/// Player-1 types 1 to 5 are placed first, then player-2 types. Each player has its own pool,
	/// so the sides never compete for slots. If one player has more buildings than free slots, that
	/// player's later types, type 5 first, are the ones left unplaced.
	/// </summary>
	public void spawnStuff()
	{
		if(P1U1.Count>0)
		{
			for (int i=0; i < P1U1.Count;i++)
			{
				activateUnit(P1U1[i].transform.position, 1, 1);
			}
		}
		
		if(P1U2.Count>0)
		{
			for (int i=0; i < P1U2.Count;i++)
			{
				activateUnit(P1U2[i].transform.position, 1, 2);
			}
		}
		
		if(P1U3.Count>0)
		{
			for (int i=0; i < P1U3.Count;i++)
			{
				activateUnit(P1U3[i].transform.position, 1, 3);
			}
		}
		
		if(P1U4.Count>0)
		{
			for (int i=0; i < P1U4.Count;i++)
			{
				activateUnit(P1U4[i].transform.position, 1, 4);
			}
		}
		
		if(P1U5.Count>0)
		{
			for (int i=0; i < P1U5.Count;i++)
			{
				activateUnit(P1U5[i].transform.position, 1, 5);
			}
		}
		
		////////////////////////////////////////////////////////////////////////////
		
		if(P2U1.Count>0)
		{
			// Player-2 positions are Vector2 values, which widen to Vector3 with z set to 0.
			for (int i=0; i < P2U1.Count;i++)
			{
				activateUnit(P2U1[i], 2, 1);
			}
		}
		
		if(P2U2.Count>0)
		{
			for (int i=0; i < P2U2.Count;i++)
			{
				activateUnit(P2U2[i], 2, 2);
			}
		}
		
		if(P2U3.Count>0)
		{
			for (int i=0; i < P2U3.Count;i++)
			{
				activateUnit(P2U3[i], 2, 3);
			}
		}
		
		if(P2U4.Count>0)
		{
			for (int i=0; i < P2U4.Count;i++)
			{
				activateUnit(P2U4[i], 2, 4);
			}
		}
		
		if(P2U5.Count>0)
		{
			for (int i=0; i < P2U5.Count;i++)
			{
				activateUnit(P2U5[i], 2, 5);
			}
		}
	
	}

	/// <summary>
	/// Takes the first free slot of that player's pool, sets it up and returns, so each call places
	/// at most one unit. If no slot is free, nothing happens and no error is raised.
	/// </summary>
	public void activateUnit(Vector3 position, int player, int unitType)
	{
		//only host calls this method, so there are no worries about RPC
		
		if(player == 1)
		{
			//-2 reserved for base and cannon
			for (int i=0; i < UNITS_P1.Length-2;i++)
			{
				if(UNITS_P1[i] != null)
				{
					// Free means parked beyond x 4000, as left by kills, lane exits, nukes or
					// initial pooling.
					if(UNITS_P1[i].transform.position.x > 4000)
					{
						// The slot is moved before its state is reset. The object is already
						// inside the lane when the fields below are written.
						UNITS_P1[i].transform.position = position;
						
						UNITS_P1[i].SetActive(true);
						UNITS_P1[i].transform.name = "UNIT_P1";
						
						UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
						UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
						UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
						
						//so p2 updates his syncAimation
						UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);
						
						// The Animator is enabled here directly and again through
						// animatorEnableOrDisable(true), undoing the disable done when the unit
						// died.
						UNITS_P1[i].GetComponent<Animator>().enabled = true;

						aliveUnitsNumForChartP1++;

						UNITS_P1[i].GetComponent<unitScript>().animatorEnableOrDisable(true);
						
						// With a distance bonus of 1 or more, the unit gets code 10001 instead of
						// 1. The combat pass handles both codes the same way, so range and damage
						// match either way.
						if(unitType == 1)
						{
							if(unit1DistBenifitP1 < 1)
							{
								UNITS_P1[i].GetComponent<unitScript>().unitType = 1;
							}
							if(unit1DistBenifitP1 >= 1)
							{
								UNITS_P1[i].GetComponent<unitScript>().unitType = 10001;
							}
							
							// HP is fixed at spawn. Example: with a medic bonus of 20 and
							// unit1HPBenifitP1 of 50, a new type 1 gets 150 + 20 + 50 = 220. Later
							// upgrades do not reach units already on the field.
							UNITS_P1[i].GetComponent<unitScript>().hp = unit1HP + benifitHPFromMedicCarsP1 + unit1HPBenifitP1;
						}
						else if(unitType == 2)
						{
							if(unit2DistBenifitP1 < 1)
							{
								UNITS_P1[i].GetComponent<unitScript>().unitType = 2;
							}
							if(unit2DistBenifitP1 >= 1)
							{
								UNITS_P1[i].GetComponent<unitScript>().unitType = 10002;
							}
							
							UNITS_P1[i].GetComponent<unitScript>().hp = unit2HP + benifitHPFromMedicCarsP1 + unit2HPBenifitP1;
						}
						else if(unitType == 3)
						{
							UNITS_P1[i].GetComponent<unitScript>().unitType = 3;
							UNITS_P1[i].GetComponent<unitScript>().hp = unit3HP + benifitHPFromMedicCarsP1 + unit3HPBenifitP1;
						}
						else if(unitType == 4)
						{
							// Type 4 gets a flat 30 HP with no medic or upgrade bonus.
							UNITS_P1[i].GetComponent<unitScript>().unitType = 4;
							UNITS_P1[i].GetComponent<unitScript>().hp = unit4HP;
						}
						else if(unitType == 5)
						{
							// Type 5 gets the medic bonus but has no per-type HP upgrade.
							UNITS_P1[i].GetComponent<unitScript>().unitType = 5;
							UNITS_P1[i].GetComponent<unitScript>().hp = unit5HP + benifitHPFromMedicCarsP1;
						}
						
						return;
					}
				}
			}
		}
		
		if(player == 2)
		{
			//-2 reserved for base and cannon
			for (int i=0; i < UNITS_P2.Length-2;i++)
			{
				if(UNITS_P2[i] != null)
				{
					if(UNITS_P2[i].transform.position.x > 4000)
					{
						UNITS_P2[i].transform.position = position;
						
						UNITS_P2[i].SetActive(true);
						UNITS_P2[i].transform.name = "UNIT_P2";
						
						UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
						UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;
						UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
						
						//so p2 updates his syncAimation
						UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);
						
						UNITS_P2[i].GetComponent<Animator>().enabled = true;

						aliveUnitsNumForChartP2++;

						UNITS_P2[i].GetComponent<unitScript>().animatorEnableOrDisable(true);
						
						if(unitType == 1)
						{
							if(unit1DistBenifitP2 < 1)
							{
								UNITS_P2[i].GetComponent<unitScript>().unitType = 1;
							}
							if(unit1DistBenifitP2 >= 1)
							{
								UNITS_P2[i].GetComponent<unitScript>().unitType = 10001;
							}
							
							UNITS_P2[i].GetComponent<unitScript>().hp = unit1HP + benifitHPFromMedicCarsP2 + unit1HPBenifitP2;
						}
						else if(unitType == 2)
						{
							if(unit2DistBenifitP2 < 1)
							{
								UNITS_P2[i].GetComponent<unitScript>().unitType = 2;
							}
							if(unit2DistBenifitP2 >= 1)
							{
								UNITS_P2[i].GetComponent<unitScript>().unitType = 10002;
							}
							
							UNITS_P2[i].GetComponent<unitScript>().hp = unit2HP + benifitHPFromMedicCarsP2 + unit2HPBenifitP2;
						}
						else if(unitType == 3)
						{
							UNITS_P2[i].GetComponent<unitScript>().unitType = 3;
							UNITS_P2[i].GetComponent<unitScript>().hp = unit3HP + benifitHPFromMedicCarsP2 + unit3HPBenifitP2;
						}
						else if(unitType == 4)
						{
							UNITS_P2[i].GetComponent<unitScript>().unitType = 4;
							UNITS_P2[i].GetComponent<unitScript>().hp = unit4HP;
						}
						else if(unitType == 5)
						{
							UNITS_P2[i].GetComponent<unitScript>().unitType = 5;
							UNITS_P2[i].GetComponent<unitScript>().hp = unit5HP + benifitHPFromMedicCarsP2;
						}
						
						return;
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Uses the first parked effect and calls its resetItems. If all five are busy, that kill shows
	/// no effect.
	/// </summary>
	public void activateFireworks(Vector2 pos)
	{
		for (int i=0; i < fireworks.Length;i++)
		{
			if(fireworks[i] != null)
			{
				if(fireworks[i].transform.position.x > 4000)
				{
					fireworks[i].transform.position = pos;
					fireworks[i].GetComponent<fireworksScript>().resetItems();
					return;
				}	
			}
		}
	}
	
	/// <summary>
	/// Sends a built position and unit type to every peer, so both keep the same P2 lists.
	/// </summary>
	public void p2BuiltABuildingSendPositions(float xPos, float yPos, int unitType)
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("p2BuiltABuildingSendPositionsRPC", PhotonTargets.All, xPos, yPos, unitType);
	}

	[PunRPC]
	void p2BuiltABuildingSendPositionsRPC(float xPos, float yPos, int unitType)
	{
		// Types outside 1 to 5 are ignored. The same position sent twice is kept twice and spawns
		// two units per wave.
		if(unitType == 1)
		{
			P2U1.Add(new Vector2(xPos, yPos));
		}
		else if(unitType == 2)
		{
			P2U2.Add(new Vector2(xPos, yPos));
		}
		else if(unitType == 3)
		{
			P2U3.Add(new Vector2(xPos, yPos));
		}
		else if(unitType == 4)
		{
			P2U4.Add(new Vector2(xPos, yPos));
		}
		else if(unitType == 5)
		{
			P2U5.Add(new Vector2(xPos, yPos));
		}
	}

	/// <summary>
	/// Broadcasts a base or cannon hp value. which 1 and 2 are the player-1 and player-2 bases, 3
	/// and 4 the cannons.
	/// </summary>
	public void showBaseHP(int whichBase, int hp)
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("showBaseHPRPC", PhotonTargets.All, whichBase, hp);
	}

	[PunRPC]
	void showBaseHPRPC(int whichBase, int hp)
	{
		if(whichBase == 1)
		{
			p1BaseTXT.GetComponent<Text>().text = hp + "/5000";
			
			// Any peer may hide the text, but only the host calls winGame for the opponent. The
			// result then reaches both peers through setValuedForGameOverScreen.
			if(hp <= 0)
			{
				p1BaseTXT.SetActive(false);
				
				if(gameInfoController.control.imHost) winGame(2);
			}
			
		}
		if(whichBase == 2)
		{
			p2BaseTXT.GetComponent<Text>().text = hp + "/5000";
			
			if(hp <= 0)
			{
				p2BaseTXT.SetActive(false);
				
				if(gameInfoController.control.imHost) winGame(1);
			}
			
		}
		
		if(whichBase == 3)
		{
			p1CannTXT.GetComponent<Text>().text = hp + "/1500";
			
			if(hp <= 0)
			{
				p1CannTXT.SetActive(false);
				
				// A destroyed cannon pays its opponent. This runs on every peer that receives the
				// RPC.
				cannonDestroyed(2);
			}
			
		}
		if(whichBase == 4)
		{
			p2CannTXT.GetComponent<Text>().text = hp + "/1500";
			
			if(hp <= 0)
			{
				p2CannTXT.SetActive(false);
				
				cannonDestroyed(1);
			}
			
		}
	}
	
	/// <summary>
	/// Player 1's 200 gold is added on the host only, guarded by p2CannonDestroyed. Player 2's
	/// reward goes through a further RPC that pays on the non-host. Each peer running the second
	/// branch sends that RPC, but p1CannonDestroyed stops a second payment.
	/// </summary>
	void cannonDestroyed(int whoToGiveMoneyTo)
	{
		if(whoToGiveMoneyTo == 1)
		{
			Debug.Log("p2 lost cannon");

			if(gameInfoController.control.imHost && !p2CannonDestroyed)
			{	
				gameInfoController.control.playerGold+=200;
			}

			//change this only at the end! and give money!
			p2CannonDestroyed = true;
		}
		else if(whoToGiveMoneyTo == 2)
		{
			Debug.Log("p1 lost cannon");

			giveP2GoldForKillingCannon();
		}
	}

	public void giveP2GoldForKillingCannon()
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("giveP2GoldForKillingCannonRPC", PhotonTargets.All);
	}
	[PunRPC]
	void giveP2GoldForKillingCannonRPC()
	{
		// Only the non-host, which plays player 2, collects the 200 gold, and only the first time.
		if(!gameInfoController.control.imHost && !p1CannonDestroyed)
		{
			gameInfoController.control.playerGold+=200;
		}
		
		p1CannonDestroyed = true;
	}
	
	/// <summary>
	/// Adds medic HP for player 2 on every peer. The host reads it in activateUnit, and calls add
	/// up: two calls of 25 give +50.
	/// </summary>
	public void secondPlayerBuildMedicSoAddHealthBenifitToHitUnits(int extrahp)
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("secondPlayerBuildMedicSoAddHealthBenifitToHitUnitsRPC", PhotonTargets.All, extrahp);
	}
	
	[PunRPC]
	void secondPlayerBuildMedicSoAddHealthBenifitToHitUnitsRPC(int extrahp)
	{
		benifitHPFromMedicCarsP2 += extrahp;
	}
	
	public void secondPlayerBuiltUnitFactory(int whichFactory, int upgradeAmount)
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("secondPlayerBuiltUnitFactoryRPC", PhotonTargets.All, whichFactory, upgradeAmount);
	}
	
	/// <summary>
	/// The factory codes map to upgrades as follows: 11 unit1 HP, 12 unit1 range, 13 unit1 damage,
	/// 21 unit2 range, 22 unit2 damage, 23 unit2 HP, 31 unit3 HP, 32 unit3 damage. Other codes
	/// change nothing, and repeated calls add up.
	/// </summary>
	[PunRPC]
	void secondPlayerBuiltUnitFactoryRPC(int whichFactory, int upgradeAmount)
	{
		if(whichFactory == 11) 
		{
			unit1HPBenifitP2+=upgradeAmount;
		}
		if(whichFactory == 12) 
		{
			unit1DistBenifitP2+=upgradeAmount;
		}
		if(whichFactory == 13) 
		{
			unit1DamageBenifitP2+=upgradeAmount;
		}
		
		if(whichFactory == 21) 
		{
			unit2DistBenifitP2+=upgradeAmount;
		}
		if(whichFactory == 22) 
		{
			unit2DamageBenifitP2+=upgradeAmount;
		}
		if(whichFactory == 23) 
		{
			unit2HPBenifitP2+=upgradeAmount;
		}
		
		if(whichFactory == 31) 
		{
			unit3HPBenifitP2+=upgradeAmount;
		}
		if(whichFactory == 32) 
		{
			unit3DamageBenifitP2+=upgradeAmount;
		}
	}
	
	/// <summary>
	/// When the app is paused in an online match, the pausing peer concedes to the opponent, then
	/// runs clickedDisconnect, which sends the same result again. Bot games skip this.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{

		if(pauseStatus && !gameInfoController.control.isPlayingWithBot)
		{
			//if you're p1, p2 wins
			if(gameInfoController.control.imHost)
			{
				winGame(2);
			}
			//if you're p2, p1 wins
			if(!gameInfoController.control.imHost)
			{
				winGame(1);
			}
			
			clickedDisconnect();
			
			Debug.Log("paused, so disconnect");
		}
	}
	
	/// <summary>
	/// Concedes by telling both peers the opponent won. Nothing here leaves the room or
	/// disconnects.
	/// </summary>
	public void clickedDisconnect()
	{
		//if you're p1, p2 wins
		if(gameInfoController.control.imHost)
		{
			winGame(2);
		}
		//if you're p2, p1 wins
		if(!gameInfoController.control.imHost)
		{
			winGame(1);
		}
		
		Debug.Log("clicked disconnect");
	}
	
	/// <summary>
	/// Both winners send this peer's scoreP2. setValuedForGameOverScreenRPC copies that value on
	/// every peer; scoreP1 is not sent.
	/// </summary>
	public void winGame(int whoWin)
	{
		if(whoWin == 1)
		{
			Debug.Log("p1 won the game!");
			
			setValuedForGameOverScreen(1, gameInfoController.control.scoreP2);
			
		}
		else if(whoWin == 2)
		{
			Debug.Log("p2 won the game!");
			
			setValuedForGameOverScreen(2, gameInfoController.control.scoreP2);
			
		}
	}
	
	public void setValuedForGameOverScreen(int winnerIs, int scorep2)
	{
		PhotonView nview = PhotonView.Get(this);
		nview.RPC("setValuedForGameOverScreenRPC", PhotonTargets.All, winnerIs, scorep2);//both	
	}
	
	/// <summary>
	/// The winner's peer sets iWonGame: the host for player 1, the other peer for player 2. Both
	/// peers then load scene build index 2.
	/// </summary>
	[PunRPC]
	void setValuedForGameOverScreenRPC(int winnerIs, int scorep2)
	{
		if(winnerIs == 1)
		{
			if(gameInfoController.control.imHost)
			{
				//if you win:
				gameInfoController.control.iWonGame = true;
			}
			
			gameInfoController.control.scoreP2 = scorep2;
			
			Application.LoadLevel(2);
		}
		else if(winnerIs == 2)
		{
			if(!gameInfoController.control.imHost)
			{
				//if you win:
				gameInfoController.control.iWonGame = true;
			}
			
			gameInfoController.control.scoreP2 = scorep2;
			
			Application.LoadLevel(2);
		}
	}

	public void setP2ScoreJustInCase(int score)
	{
		PhotonView nview = PhotonView.Get(this);
		// Sent to others only. Each wave, the non-host's scoreP2 is replaced with the host's
		// count.
		nview.RPC("setP2ScoreJustInCaseRPC", PhotonTargets.Others, score);
	}

	[PunRPC]
	void setP2ScoreJustInCaseRPC(int score)
	{
		if(!gameInfoController.control.imHost)
		{
			gameInfoController.control.scoreP2 = score;
		}
	}
	
	//nuke:
	public void usedNukeP1()
	{		
		//all p2 units will be eliminated
		{
			// The clearing runs only on the peer that calls usedNukeP1, with no RPC. Every
			// player-2 slot except base and cannon is parked and reset, then the animation is
			// broadcast.
			for (int i=0; i < UNITS_P2.Length-2;i++) 
			{
				// Only units that were in play lower the alive count. Slots already parked are
				// reset without being counted twice.
				if(UNITS_P2[i].transform.position.x < 4000) aliveUnitsNumForChartP2--;
				UNITS_P2[i].transform.position = new Vector2(5000,0);
				
				UNITS_P2[i].GetComponent<unitScript>().currentlyFighting = false;
				UNITS_P2[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
				
				UNITS_P2[i].GetComponent<unitScript>().syncAimationForP2(false);
				
				UNITS_P2[i].GetComponent<unitScript>().animatorEnableOrDisable(false);
				
				UNITS_P2[i].GetComponent<unitScript>().myCurrentEnemy = null;	
			}
		}

		playNukeAnimation();
	}
	
		//this one is called by a nuke owner to proceed what he wanted by his nuker
		public void secondPlayerUsedNuke()
		{
			// Runs the nuke on every peer. The host clears the player-1 pool, and both peers show
			// the animation.
			PhotonView nview = PhotonView.Get(this);
			nview.RPC("secondPlayerUsedNukeRPC", PhotonTargets.All);//both	
		}
		
		[PunRPC]
		void secondPlayerUsedNukeRPC()
		{
			// Only the host clears units, since unit positions are moved on the host.
			if(gameInfoController.control.imHost)
			{
				//all p1 units will be eliminated
				{
					for (int i=0; i < UNITS_P1.Length-2;i++) 
					{
						if(UNITS_P1[i].transform.position.x < 4000) aliveUnitsNumForChartP1--;
						UNITS_P1[i].transform.position = new Vector2(5000,0);
						
						UNITS_P1[i].GetComponent<unitScript>().currentlyFighting = false;
						UNITS_P1[i].GetComponent<Animator>().SetBool("currentlyFighting",false);
						
						UNITS_P1[i].GetComponent<unitScript>().syncAimationForP2(false);

						UNITS_P1[i].GetComponent<unitScript>().animatorEnableOrDisable(false);

						UNITS_P1[i].GetComponent<unitScript>().myCurrentEnemy = null;
					}
				}
			}
			
			// Each peer sends its own animation RPC, so the window is activated more than once.
			// Calling SetActive(true) on an active object changes nothing.
			playNukeAnimation();
		}
		
		void playNukeAnimation()
		{
			PhotonView nview = PhotonView.Get(this);
			nview.RPC("playNukeAnimationRPC", PhotonTargets.All);	
		}
		
		[PunRPC]
		void playNukeAnimationRPC()
		{
			// Shows the nuke window. Start is the only place shown that hides it.
			nukeWindowAnimation.SetActive(true);
		}
		
		//bot:
		
		public void playWithBotClicked()
		{
			// Switches to a local bot match. It leaves the room, disconnects, and turns on PUN
			// offline mode, where RPCs and PhotonNetwork.Instantiate run locally. It then sets up
			// pools and income, starts the timer and launches the bot script.
			gameInfoController.control.isPlayingWithBot = true;
			PhotonNetwork.LeaveRoom();
			PhotonNetwork.Disconnect();
			
			PhotonNetwork.offlineMode = true;
			
			PhotonHandler.StartFallbackSendAckThread();
			
			waitingForPlayerWindow.SetActive(false);
			
			//bot code goes here
			instantiateUnitsMEMORY();
			
			//needed for the timer / game systems to work
			gameInfoController.control.twoPlayersIn = true;
			
			// twoPlayersIn has to be set before FixedUpdate runs the wave timer, and the bot fills
			// the P2 lists as time passes. The host-only pooling and spawning take effect only if
			// imHost is true on this peer.
			StartCoroutine(player2Bot());

			isHostTXT.GetComponent<Text>().text = "OFFLINE";
		}
		
		/// <summary>
		/// Random.Range with int arguments excludes the upper bound, so randomNum is 1, 2 or 3.
		/// Each value runs one scripted build order. Every added position keeps spawning a unit
		/// each wave, because spawnStuff rereads the whole list. The waits use scaled time.
		/// </summary>
		IEnumerator player2Bot()
		{
			//random sequence for bot
			int randomNum = Random.Range(1,4);
			Debug.Log(randomNum);

			// Script 1 timeline from bot start: one type 3 at 0 s, two more at 30, 70 and 120
			// (type 1), two type 2 at 180, and four type 3 at 420. At 820 it adds units and starts
			// type 3 HP upgrades. Then one type 5 every 240 s from 1150 to 2590.
			if(randomNum == 1) 
			{		
			GameObject p2nameRef = GameObject.Find("p2 name");
			p2nameRef.GetComponent<Text>().text = "[IMPOSSIBLE BOT]";

			Debug.Log("bot started playing");
			
			P2U3.Add(new Vector2(50.02010f,34.47891f));
			
			yield return new WaitForSeconds(30f);
			
			P2U3.Add(new Vector2(48.78210f,34.47891f));
			P2U3.Add(new Vector2(51.25810f,34.47891f));
			
			yield return new WaitForSeconds(40f);
			
			P2U3.Add(new Vector2(47.54410f,35.71691f));
			P2U3.Add(new Vector2(52.49610f,35.71691f));
			
			yield return new WaitForSeconds(50f);

			P2U1.Add(new Vector2(57.44810f,39.43091f));
			P2U1.Add(new Vector2(42.59210f,39.43091f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(57.44810f,38.19291f));
			P2U2.Add(new Vector2(42.59210f,38.19291f));

			yield return new WaitForSeconds(240f);

			P2U3.Add(new Vector2(46.30610f,36.95491f));
			P2U3.Add(new Vector2(53.73410f,36.95491f));
			P2U3.Add(new Vector2(54.97210f,38.19291f));
			P2U3.Add(new Vector2(45.06810f,38.19291f));

			yield return new WaitForSeconds(400);

			P2U2.Add(new Vector2(50.02010f,36.95491f));
			P2U3.Add(new Vector2(51.25810f,35.71691f));
			P2U3.Add(new Vector2(50.02010f,35.71691f));
			P2U3.Add(new Vector2(48.78210f,35.71691f));

			// The type 3 HP upgrades here and below total 50 + 40 + 50 + 60 = 200. So type 3 units
			// spawned afterwards get 100 + 200 = 300 HP, plus any medic bonus.
			secondPlayerBuiltUnitFactory(31,50);
			yield return new WaitForSeconds(60f);

			secondPlayerBuiltUnitFactory(31,40);
			secondPlayerBuiltUnitFactory(31,50);
			secondPlayerBuiltUnitFactory(31,60);
			P2U1.Add(new Vector2(53.73410f,38.19291f));
			P2U1.Add(new Vector2(52.49610f,36.95491f));
			P2U1.Add(new Vector2(46.30610f,38.19291f));
			P2U1.Add(new Vector2(47.54410f,36.95491f));

			// Two range upgrades of 2 raise unit2DistBenifitP2 to 4. From then on, new type 2
			// units get code 10002 and range under 10. Units already spawned keep their code, but
			// the combat pass applies the new range to them as well.
			secondPlayerBuiltUnitFactory(21,2);
			yield return new WaitForSeconds(30f);
			secondPlayerBuiltUnitFactory(21,2);

			yield return new WaitForSeconds(240f);

			P2U5.Add(new Vector2(50.02010f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(48.78210f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(51.25810f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(47.54410f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(52.49610f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(53.73410f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(46.30610f,41.90691f));
			}//end bot1


			// Script 2 adds type 3 positions at 0, 60, 120, 180, 240 and 640 s, 36 in all. It then
			// adds 20 type 2 positions between 700 and 1120 s, and one type 5 every 240 s from
			// 1360. By then a wave asks for 56 or more player-2 units, still within the 98 usable
			// slots.
			if(randomNum == 2) 
			{		
				GameObject p2nameRef = GameObject.Find("p2 name");
				p2nameRef.GetComponent<Text>().text = "[IMPOSSIBLE BOT]";

			P2U3.Add(new Vector2(38.87810f,34.47891f));
			P2U3.Add(new Vector2(40.11610f,34.47891f));
			P2U3.Add(new Vector2(41.35410f,34.47891f));
				yield return new WaitForSeconds(60f);

			P2U3.Add(new Vector2(61.16210f,34.47891f));
			P2U3.Add(new Vector2(59.92410f,34.47891f));
			
			yield return new WaitForSeconds(60f);

			P2U3.Add(new Vector2(58.68610f,34.47891f));
			P2U3.Add(new Vector2(42.59210f,34.47891f));
			P2U3.Add(new Vector2(43.83010f,34.47891f));
			
			yield return new WaitForSeconds(60f);


			P2U3.Add(new Vector2(45.06810f,34.47891f));
			P2U3.Add(new Vector2(46.30610f,34.47891f));
			P2U3.Add(new Vector2(47.54410f,34.47891f));
			P2U3.Add(new Vector2(48.78210f,34.47891f));
			P2U3.Add(new Vector2(50.02010f,34.47891f));
			P2U3.Add(new Vector2(51.25810f,34.47891f));
			P2U3.Add(new Vector2(52.49610f,34.47891f));
			
			yield return new WaitForSeconds(60f);


			P2U3.Add(new Vector2(53.49610f,34.47891f));
			P2U3.Add(new Vector2(54.97210f,34.47891f));
			P2U3.Add(new Vector2(56.21010f,34.47891f));
			P2U3.Add(new Vector2(57.44810f,34.47891f));

			P2U3.Add(new Vector2(40.11610f,35.71691f));
			P2U3.Add(new Vector2(42.59210f,35.71691f));
			P2U3.Add(new Vector2(45.06810f,35.71691f));
			P2U3.Add(new Vector2(47.54410f,35.71691f));
			P2U3.Add(new Vector2(50.02010f,35.71691f));
			P2U3.Add(new Vector2(52.49610f,35.71691f));
			
			yield return new WaitForSeconds(400);
			

			// After this group, each wave tries to place 36 type 3 units for player 2.
			P2U3.Add(new Vector2(54.97210f,35.71691f));
			P2U3.Add(new Vector2(58.68610f,35.71691f));
			P2U3.Add(new Vector2(57.44810f,35.71691f));
			P2U3.Add(new Vector2(56.21010f,35.71691f));
			P2U3.Add(new Vector2(48.78210f,35.71691f));
			P2U3.Add(new Vector2(51.25810f,35.71691f));
			P2U3.Add(new Vector2(53.73410f,35.71691f));
			P2U3.Add(new Vector2(46.30610f,35.71691f));
			P2U3.Add(new Vector2(43.83010f,35.71691f));
			P2U3.Add(new Vector2(41.35410f,35.71691f));
			P2U3.Add(new Vector2(59.92410f,35.71691f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(57.44810f,36.95491f));
			P2U2.Add(new Vector2(42.59210f,36.95491f));
			P2U2.Add(new Vector2(50.02010f,36.95491f));
			
			yield return new WaitForSeconds(60f);

			
			P2U2.Add(new Vector2(46.30610f,36.95491f));
			P2U2.Add(new Vector2(53.73410f,36.95491f));
			P2U2.Add(new Vector2(42.59210f,38.19291f));
			
			yield return new WaitForSeconds(60f);

			
			P2U2.Add(new Vector2(42.59210f,39.43091f));
			P2U2.Add(new Vector2(42.59210f,40.66891f));
			
			P2U2.Add(new Vector2(46.30610f,38.19291f));
			
			yield return new WaitForSeconds(60f);

			
			P2U2.Add(new Vector2(46.30610f,39.43091f));
			P2U2.Add(new Vector2(46.30610f,40.66891f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(50.02010f,38.19291f));
			P2U2.Add(new Vector2(50.02010f,39.43091f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(50.02010f,40.66891f));
			P2U2.Add(new Vector2(53.73410f,38.19291f));
			
			yield return new WaitForSeconds(60f);
			
			P2U2.Add(new Vector2(53.73410f,39.43091f));
			P2U2.Add(new Vector2(53.73410f,40.66891f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(57.44810f,38.19291f));
			P2U2.Add(new Vector2(57.44810f,39.43091f));
			P2U2.Add(new Vector2(57.44810f,40.66891f));

			yield return new WaitForSeconds(240f);

			P2U5.Add(new Vector2(50.02010f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(48.78210f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(51.25810f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(47.54410f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(52.49610f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(53.73410f,41.90691f));
			
			yield return new WaitForSeconds(240);

			P2U5.Add(new Vector2(46.30610f,41.90691f));
			}//end bot2


			// This branch also catches 3, the only other value Random.Range can give. Script 3
			// first waits 30 s. It builds 21 type 1 positions up to 390 s, then type 2 positions
			// from 390 to 1150 s, and one type 5 at 1210 s.
			if(randomNum>=3) 
			{
				GameObject p2nameRef = GameObject.Find("p2 name");
				p2nameRef.GetComponent<Text>().text = "[IMPOSSIBLE BOT]";

			yield return new WaitForSeconds(30f);
			
			P2U1.Add(new Vector2(50.02010f,34.47891f));
			
			yield return new WaitForSeconds(60f);

			P2U1.Add(new Vector2(48.78210f,34.47891f));
			P2U1.Add(new Vector2(51.25810f,34.47891f));
			
			yield return new WaitForSeconds(60f);

			P2U1.Add(new Vector2(47.54410f,35.71691f));
			P2U1.Add(new Vector2(46.30610f,35.71691f));
			
			yield return new WaitForSeconds(60f);

			P2U1.Add(new Vector2(52.49610f,35.71691f));
			P2U1.Add(new Vector2(53.73410f,35.71691f));
			
			P2U1.Add(new Vector2(47.54410f,41.90691f));
			P2U1.Add(new Vector2(46.30610f,41.90691f));
			
			yield return new WaitForSeconds(60f);

			P2U1.Add(new Vector2(47.54410f,40.66891f));
			P2U1.Add(new Vector2(46.30610f,40.66891f));
			P2U1.Add(new Vector2(51.25810f,40.66891f));
			P2U1.Add(new Vector2(50.02010f,40.66891f));
			
			yield return new WaitForSeconds(60f);

			P2U1.Add(new Vector2(48.78210f,40.66891f));
			P2U1.Add(new Vector2(52.49610f,40.66891f));
			P2U1.Add(new Vector2(53.73410f,40.66891f));
			P2U1.Add(new Vector2(53.73410f,41.90691f));
			P2U1.Add(new Vector2(52.49610f,41.90691f));
			
			yield return new WaitForSeconds(60f);

			P2U1.Add(new Vector2(51.25810f,41.90691f));
			P2U1.Add(new Vector2(50.02010f,41.90691f));
			P2U1.Add(new Vector2(48.78210f,41.90691f));

			// The first type 2 position of script 3 arrives together with the last type 1 batch,
			// at about 390 s after bot start.
			P2U2.Add(new Vector2(48.78210f,35.71691f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(50.02010f,35.71691f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(51.25810f,35.71691f));
			P2U2.Add(new Vector2(47.54410f,36.95491f));
			
			yield return new WaitForSeconds(400);

			P2U2.Add(new Vector2(46.30610f,36.95491f));
			P2U2.Add(new Vector2(52.49610f,36.95491f));
			P2U2.Add(new Vector2(53.73410f,36.95491f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(47.54410f,38.19291f));
			P2U2.Add(new Vector2(46.30610f,38.19291f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(46.30610f,39.43091f));
			P2U2.Add(new Vector2(47.54410f,39.43091f));
			
			yield return new WaitForSeconds(60f);

			P2U2.Add(new Vector2(52.49610f,38.19291f));
			P2U2.Add(new Vector2(53.73410f,38.19291f));
			
			yield return new WaitForSeconds(60f);
			
			P2U2.Add(new Vector2(52.49610f,39.43091f));
			P2U2.Add(new Vector2(53.73410f,39.43091f));

			yield return new WaitForSeconds(60f);

			// This is the last step of script 3. The coroutine then ends, and the lists stay as
			// built for the rest of the match.
			P2U5.Add(new Vector2(50.02010f,36.95491f));
			}//end bot3
		}
}
