/*
 * Runs a touch-driven build menu. Touching a menu button starts a drag, the finger moves a tinted
 * ghost card over the board, and lifting it over a free build tile buys the building or upgrade
 * that the button is named for. Update reads the first touch each frame. It hands a menu hit to
 * clickMouseFunc, which checks gold and spawns the ghost, and a release to releaseMouseFunc, which
 * spends gold, places a marker, applies the effect and reveals the next upgrade button. After
 * every build, checkPriceAvailability greys the buttons the player cannot afford.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Relies on two singletons: gameInfoController.control (gold, host flag, achievement flags) and
/// audioController.control (a shared AudioSource and its clips). It also uses the
/// gamePlayController component on gamePlayControllerRef, which it looks up again with GetComponent
/// at every use. When this device is host, effects go straight into gamePlayController's P1 fields
/// and lists. Otherwise they go through that component's second-player methods.
/// </summary>
public class buildController : MonoBehaviour
{
	/// <summary>
	/// Used only to turn touch positions into points on the menu layer. Board tiles are tested
	/// through Camera.main instead, so the two rays in Update can hit different objects under the
	/// same finger.
	/// </summary>
	public Camera guiCam;
	/// <summary>
	/// Ghost card that follows the finger. A non-null value means a drag is in progress. When the
	/// finger lifts while this is set, Update treats the frame as a drop attempt.
	/// </summary>
	public GameObject draggingObject;
	/// <summary>
	/// Name of the menu button the drag started from. releaseMouseFunc picks its build branch by
	/// comparing this string, so the button names in the scene must match these literals exactly.
	/// </summary>
	string currentlyDraggingName;
	/// <summary>
	/// Prefabs by role. Index 0 is the ghost spawned on click. Index 1 is the marker left for
	/// unit1, unit2, unit3, unit5 and the nuke. Index 2 is the marker for the refinery, every
	/// upgrade and unit4.
	/// </summary>
	public GameObject[] cards;
	/// <summary>
	/// True from the first touch frame until the finger lifts. A frame where it is false while
	/// draggingObject is still set is the frame in which the drop is resolved.
	/// </summary>
	bool holding;


	/// <summary>
	/// Set when the first tier of an upgrade track is bought. Building another base of the same
	/// unit then does not reveal that track's first button again. Later tiers are chained by
	/// switching buttons on and off in releaseMouseFunc, not by these flags.
	/// </summary>
	bool unit1UP1Built;
	bool unit1UP1_3Built;
	bool unit1UP2Built;
	bool unit1UP3Built;
	bool unit2UP1Built;
	bool unit2UP2Built;
	bool unit2UP3Built;
	bool unit3UP1Built;
	bool unit3UP2Built;


	//Prices
	int refineryPrice = 100;
	/// <summary>
	/// Each price is used three times, always by field: checkPriceAvailability greys its button
	/// when gold is below it, clickMouseFunc refuses to start the drag below it, and
	/// releaseMouseFunc subtracts it. Changing a value here changes all three together.
	/// </summary>
	int unit1BuildingPrice = 120;
	int unit1Up1Price = 220;
	int unit1Up1_2Price = 240;
	int unit1Up1_3Price = 300;
	int unit1Up2Price = 250;
	int unit1Up3Price = 240;
	int unit1Up3_2Price = 250;
	int unit1Up3_3Price = 260;
	int unit2BuildingPrice = 220;
	int unit2Up1Price = 150;
	int unit2Up1_2Price = 150;
	int unit2Up2Price = 150;
	int unit2Up2_2Price = 150;
	int unit2Up2_3Price = 150;
	int unit2Up3Price = 100;
	int unit2Up3_2Price = 160;
	int unit2Up3_3Price = 180;
	int unit3BuildingPrice = 40;
	int unit3Up1Price = 90;
	int unit3Up1_2Price = 120;
	int unit3Up1_3Price = 140;
	int unit3Up1_4Price = 180;
	int unit3Up2Price = 100;
	int unit4BuildingPrice = 100;
	int unit5BuildingPrice = 520;
	int nukePrice = 1000;


	/// <summary>
	/// Health bonus added once per unit4 build. On the host it goes to benifitHPFromMedicCarsP1,
	/// and otherwise it is passed to secondPlayerBuildMedicSoAddHealthBenifitToHitUnits. On the
	/// host ten medics raise that field by 200.
	/// </summary>
	int hpbenifitPerBuild = 20;

	/// <summary>
	/// Menu buttons by index, as checkPriceAvailability pairs them with prices. 0 is the refinery,
	/// 1–4 are unit1–unit4, 10 is unit5 and 11 is the nuke. 6, 14, 15 are the unit1UP1 tiers, 7 is
	/// unit1UP2, and 8, 12, 13 are the unit1UP3 tiers. 9, 20 are the unit2UP1 tiers, 21–23 the
	/// unit2UP2 tiers and 24–26 the unit2UP3 tiers. 5, 16, 18, 19 are the unit3UP1 tiers and 17 is
	/// unit3UP2.
	/// </summary>
	public GameObject[] buttons;

	/// <summary>
	/// Highlight placed on the board tile under the drag point. It is hidden at start, when a drop
	/// is cancelled and after a build.
	/// </summary>
	public GameObject selector;

	public GameObject gamePlayControllerRef;

	/// <summary>
	/// Set false in Start and only read in this class. Until it is made true from outside,
	/// clickMouseFunc starts no drags and checkPriceAvailability leaves every button colour
	/// unchanged.
	/// </summary>
	public bool secondPlayerInSoCanBuildNow; //ensure second player cant build before his screen is drawn properly


	/// <summary>
	/// Four icons swapped in pairs. 0 and 2 show at start, buying unit1UP2 swaps 0 for 1, and
	/// buying unit2UP1 swaps 2 for 3.
	/// </summary>
	public GameObject[] tankIconUpgrade;

	/// <summary>
	/// Counts unit4 builds made from this menu for the achievement check in releaseMouseFunc. It is
	/// not reset anywhere in this class.
	/// </summary>
	int numberOfMedicsBuilt;


	void Start()
	{
		// The highlight only appears once a drag moves over a tile.
		selector.SetActive(false);

		secondPlayerInSoCanBuildNow = false;

		// Puts both icon pairs in their un-upgraded state. releaseMouseFunc flips each pair
		// exactly once, when the matching upgrade is bought.
		tankIconUpgrade [0].SetActive (true);
		tankIconUpgrade [1].SetActive (false);
		tankIconUpgrade [3].SetActive (false);
		tankIconUpgrade [2].SetActive (true);

		// Hides every upgrade button and leaves 0–4, 10 and 11 as the scene set them. These
		// upgrade buttons only reappear through releaseMouseFunc, after their base building or the
		// previous tier is built.
		buttons [5].SetActive(false);
		buttons [6].SetActive (false);
		buttons [7].SetActive (false);
		buttons [8].SetActive (false);
		buttons [9].SetActive (false);
		buttons [12].SetActive (false);
		buttons [13].SetActive (false);
		buttons [14].SetActive (false);
		buttons [15].SetActive (false);
		buttons [16].SetActive (false);
		buttons [17].SetActive (false);
		buttons [18].SetActive (false);
		buttons [19].SetActive (false);
		buttons [20].SetActive (false);
		buttons [21].SetActive (false);
		buttons [22].SetActive (false);
		buttons [23].SetActive (false);
		buttons [24].SetActive (false);
		buttons [25].SetActive (false);
		buttons [26].SetActive (false);
	}




	/// <summary>
	/// Converts 0–255 channel values to the 0–1 range Unity colours use. The Vector4 converts
	/// implicitly when assigned to a Color. For example, (212, 212, 212, 255) becomes about (0.831,
	/// 0.831, 0.831, 1), the light grey used for unaffordable buttons.
	/// </summary>
	public static Vector4 hexColor(float r, float g, float b, float a)
	{
		return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// Swaps the clip on the shared AudioSource and restarts it, so any sound already playing on
	/// that source is cut off. It plays when a drag starts.
	/// </summary>
	void playSwipeSound()
	{
		audioController.control.GetComponent<AudioSource> ().clip = audioController.control.menuSwipeSound;
		audioController.control.GetComponent<AudioSource> ().Play ();
	}


	/// <summary>
	/// Same shared source as playSwipeSound, with the click clip. It plays when a drop turns into a
	/// build.
	/// </summary>
	void playBuildSound()
	{
		audioController.control.GetComponent<AudioSource> ().clip = audioController.control.clickSound;
		audioController.control.GetComponent<AudioSource> ().Play ();

	}



	/// <summary>
	/// Tints each menu button grey when it is showing and the player's gold is below its price, and
	/// white otherwise. The tint is visual only; clickMouseFunc does its own gold check before
	/// allowing a drag. releaseMouseFunc calls this after every deduction. For example, with 200
	/// gold unit1 (120) stays white while unit2 (220) turns grey.
	/// </summary>
	public void checkPriceAvailability()
	{
		// Before the second player's screen is ready, the button colours are left as they are.
		if (secondPlayerInSoCanBuildNow) {
			// The refinery also greys while an economy upgrade is running, matching the
			// economyUpgrading check in clickMouseFunc.
			if ((buttons [0].activeSelf && gameInfoController.control.playerGold < refineryPrice) || gamePlayControllerRef.GetComponent<gamePlayController>().economyUpgrading) {
				buttons [0].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [0].GetComponent<Image> ().color = Color.white;
			}

			// Every remaining button uses the same rule. A hidden button always falls to the white
			// branch, so it is already white when it is revealed later.
			if (buttons [1].activeSelf && gameInfoController.control.playerGold < unit1BuildingPrice) {
				buttons [1].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [1].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [6].activeSelf && gameInfoController.control.playerGold < unit1Up1Price) {
				buttons [6].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [6].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [14].activeSelf && gameInfoController.control.playerGold < unit1Up1_2Price) {
				buttons [14].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [14].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [15].activeSelf && gameInfoController.control.playerGold < unit1Up1_3Price) {
				buttons [15].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [15].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [7].activeSelf && gameInfoController.control.playerGold < unit1Up2Price) {
				buttons [7].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [7].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [8].activeSelf && gameInfoController.control.playerGold < unit1Up3Price) {
				buttons [8].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [8].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [12].activeSelf && gameInfoController.control.playerGold < unit1Up3_2Price) {
				buttons [12].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [12].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [13].activeSelf && gameInfoController.control.playerGold < unit1Up3_3Price) {
				buttons [13].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [13].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [2].activeSelf && gameInfoController.control.playerGold < unit2BuildingPrice) {
				buttons [2].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [2].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [9].activeSelf && gameInfoController.control.playerGold < unit2Up1Price) {
				buttons [9].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [9].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [20].activeSelf && gameInfoController.control.playerGold < unit2Up1_2Price) {
				buttons [20].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [20].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [21].activeSelf && gameInfoController.control.playerGold < unit2Up2Price) {
				buttons [21].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [21].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [22].activeSelf && gameInfoController.control.playerGold < unit2Up2_2Price) {
				buttons [22].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [22].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [23].activeSelf && gameInfoController.control.playerGold < unit2Up2_3Price) {
				buttons [23].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [23].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [24].activeSelf && gameInfoController.control.playerGold < unit2Up3Price) {
				buttons [24].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [24].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [25].activeSelf && gameInfoController.control.playerGold < unit2Up3_2Price) {
				buttons [25].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [25].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [26].activeSelf && gameInfoController.control.playerGold < unit2Up3_3Price) {
				buttons [26].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [26].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [3].activeSelf && gameInfoController.control.playerGold < unit3BuildingPrice) {
				buttons [3].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [3].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [5].activeSelf && gameInfoController.control.playerGold < unit3Up1Price) {
				buttons [5].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [5].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [16].activeSelf && gameInfoController.control.playerGold < unit3Up1_2Price) {
				buttons [16].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [16].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [18].activeSelf && gameInfoController.control.playerGold < unit3Up1_3Price) {
				buttons [18].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [18].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [19].activeSelf && gameInfoController.control.playerGold < unit3Up1_4Price) {
				buttons [19].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [19].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [17].activeSelf && gameInfoController.control.playerGold < unit3Up2Price) {
				buttons [17].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [17].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [4].activeSelf && gameInfoController.control.playerGold < unit4BuildingPrice) {
				buttons [4].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [4].GetComponent<Image> ().color = Color.white;
			}
			if (buttons [10].activeSelf && gameInfoController.control.playerGold < unit5BuildingPrice) {
				buttons [10].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [10].GetComponent<Image> ().color = Color.white;
			}
			// With 999 gold the nuke button stays grey, and at 1000 it turns white.
			if (buttons [11].activeSelf && gameInfoController.control.playerGold < nukePrice) {
				buttons [11].GetComponent<Image> ().color = hexColor (212, 212, 212, 255);
			} else {
				buttons [11].GetComponent<Image> ().color = Color.white;
			}
		}
	}

	/// <summary>
	/// Screen-pixel position where the current touch began, used to measure vertical swipe
	/// distance.
	/// </summary>
	Vector2 startPos;
	bool holdingSwipe;
	bool swipeEnabled;
	/// <summary>
	/// Card panel that an upward swipe during a drag hides. delayMenuAppear shows it again.
	/// </summary>
	public GameObject moveTheseCardsOutofTheWay;
	/// <summary>
	/// Threshold in screen pixels. The vertical swipe must exceed this before the panel reacts.
	/// </summary>
	float minSwipeDistY = 50f;

	/// <summary>
	/// Reads only the first touch each frame. The first block handles drag and drop, and the second
	/// handles swipes. The first block runs first, so a drop is resolved in the same frame the
	/// touch ends, before the swipe block restores the panel.
	/// </summary>
	void Update()
	{
		
		//TOUCH/MOUSE INPUTS FOR DRAG DROP MENU
		if (Input.touchCount > 0) {
			// While dragging, moves the selector onto whatever tile lies under the point that the
			// drop test will use.
			if (holding && draggingObject != null) {
				Vector2 mousePosScreen = new Vector2 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y);
				// Shifts the board point 4 world units up from the finger. The tile targeted is
				// then the one above the fingertip rather than the one under it. The drop test
				// below uses the same offset, so the highlighted tile and the built-on tile agree.
				Vector2 mousePosWorld = new Vector2 (Camera.main.ScreenToWorldPoint (mousePosScreen).x, Camera.main.ScreenToWorldPoint (mousePosScreen).y + 4f);
				RaycastHit2D hit2d = Physics2D.Raycast (mousePosWorld, transform.forward);
				if (hit2d.transform != null) {
					selector.transform.position = hit2d.transform.position;
					if (!selector.activeSelf) {
						selector.SetActive (true);
					}
				}
			}

			// A new touch marks holding, and a hit on a menu button asks clickMouseFunc to start a
			// drag. If the gold check there fails, holding is still true but no ghost exists, so
			// nothing follows the finger.
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				holding = true;
				RaycastHit2D hit2d = Physics2D.Raycast (guiCam.ScreenToWorldPoint (Input.GetTouch (0).position), transform.forward);
				if (hit2d.transform != null) {
					clickMouseFunc (hit2d);
				}
			}
			// Clearing holding here lets the block below treat this same frame as the release.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {

				holding = false;
			}


	
			// With a ghost present, either it follows the finger or, once holding is false, the
			// drop is resolved.
			if (draggingObject != null) {
				if (holding) {
					// Places the ghost at the pointer in world space with z forced to 0, so it
					// sits on the board plane.
					Vector2 pp = Camera.main.ScreenToWorldPoint (Input.mousePosition);				
					draggingObject.transform.position = new Vector3 (pp.x, pp.y, 0);
				} else {
					Vector2 mousePosScreen = new Vector2 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y);
					Vector2 mousePosWorld = new Vector2 (Camera.main.ScreenToWorldPoint (mousePosScreen).x, Camera.main.ScreenToWorldPoint (mousePosScreen).y + 4f);
					RaycastHit2D hit2d = Physics2D.Raycast (mousePosWorld, transform.forward);

					// Tests the menu layer at the release point, so a drop made over the menu can
					// be told apart from a drop on the board.
					RaycastHit2D hit2dChecker = Physics2D.Raycast (guiCam.ScreenToWorldPoint (Input.GetTouch (0).position), transform.forward);


					//if released on to tiles i.e none of the other types of objects
					if ((hit2d.transform != null && hit2d.transform.tag == "freeBuildSpace" && hit2dChecker.transform == null)||(hit2d.transform != null && hit2d.transform.tag == "freeBuildSpace" && hit2dChecker.transform != null && hit2dChecker.transform.tag != null && hit2dChecker.transform.tag != "buyMenu")) {
						releaseMouseFunc (hit2d);

					} else {
						// Cancelling spends no gold. Destroy takes effect at the end of the frame,
						// after which Unity's overloaded equality makes draggingObject compare
						// equal to null, so the drop is not resolved again.
						Destroy (draggingObject);
						selector.SetActive (false);
					}


				}
			}

		
		}




		//TOUCH INPUT FOR SWIPING MENU
		if (Input.touchCount > 0) {
			// Records the start point for this touch's swipe distance. It runs in the same Began
			// frame as the menu hit above.
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				startPos = Input.GetTouch (0).position;
			}
			// Swipes only count while a ghost exists. Holding is set again here so the ghost keeps
			// following the finger.
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (draggingObject != null) {
					holding = true;
					// Only the vertical component is measured. For example, a start at y=100 and a
					// current y=180 give 80, which is past the 50-pixel threshold, while
					// horizontal movement alone never counts.
					float dis = (new Vector3 (0, Input.GetTouch (0).position.y, 0) - new Vector3 (0, startPos.y, 0)).magnitude;
					if (dis > minSwipeDistY) {
						float dir = Mathf.Sign (Input.GetTouch (0).position.y - startPos.y);
						// A positive sign means the finger moved up the screen. That hides the
						// card panel so the board behind it can be reached.
						if (dir > 0) {
							Debug.Log ("up");
							swipeEnabled = true;
							moveTheseCardsOutofTheWay.SetActive (false);
						}
						// A downward swipe sets swipeEnabled but leaves the panel as it is.
						if (dir < 0) {
							swipeEnabled = true;
						}
					}
				}
			}



			// Every touch end, with or without a swipe, schedules the panel to reappear.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {

					StartCoroutine (delayMenuAppear ());



				holdingSwipe = false;

			}
		}
	}


	/// <summary>
	/// Waits 0.1 seconds before showing the card panel again. The frame that ends a drag therefore
	/// resolves the drop without the panel reappearing under the finger.
	/// </summary>
	IEnumerator delayMenuAppear()
	{
		yield return new WaitForSeconds (0.1f);
		moveTheseCardsOutofTheWay.SetActive (true);
	}



	//EXECUTED WITH CLICK, DETERMINES WHAT IS DRAGGED STARTS OFF CLONE BEING INSTANTIATED
	void clickMouseFunc(RaycastHit2D hit2d)
	{
		
		// Starts a drag from the menu button that was touched. Each block compares the button name
		// and the current gold with that item's price. Names are distinct, so at most one block
		// fires, and a failed check simply leaves no ghost. The whole method is skipped until the
		// second player is ready.
		if (secondPlayerInSoCanBuildNow) {

		//refinery
		if (gameInfoController.control.playerGold >= refineryPrice && !gamePlayControllerRef.GetComponent<gamePlayController>().economyUpgrading) {
			// The refinery additionally needs no economy upgrade in progress, the same condition
			// checkPriceAvailability uses to grey it.
			if (hit2d.transform.name == "refinery") {			
				// Every drag uses the same ghost prefab, cards[0], spawned at this controller's
				// position. Update then moves it to the finger. Only the tint and
				// currentlyDraggingName tell items apart.
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 121, 189, 255);
				playSwipeSound ();
			}
		}
	
		// Items sharing a tint are grouped together: unit1 and its upgrades share one colour,
		// unit2 another and unit3 a third. releaseMouseFunc reuses the same tint on the marker it
		// leaves on the board.
		if (gameInfoController.control.playerGold >= unit1BuildingPrice) {
			if (hit2d.transform.name == "unit1") {				
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
	
		if (gameInfoController.control.playerGold >= unit1Up1Price) {
			if (hit2d.transform.name == "unit1UP1") {
			
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;

				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit1Up1_2Price) {
			if (hit2d.transform.name == "unit1UP1_2") {				
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit1Up1_3Price) {
			if (hit2d.transform.name == "unit1UP1_3") {				
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit1Up2Price) {
			if (hit2d.transform.name == "unit1UP2") {				
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit1Up3Price) {
			if (hit2d.transform.name == "unit1UP3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit1Up3_2Price) {
			if (hit2d.transform.name == "unit1UP3_2") {
				
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit1Up3_3Price) {
			if (hit2d.transform.name == "unit1UP3_3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
				playSwipeSound ();
			}
		}

		//FACTORY
		if (gameInfoController.control.playerGold >= unit2BuildingPrice) {
			// Gold is only checked here, when the drag starts. releaseMouseFunc subtracts the
			// price without checking the balance again.
			if (hit2d.transform.name == "unit2") {
			draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
			currentlyDraggingName = hit2d.transform.name;
			draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
			playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up1Price) {
			if (hit2d.transform.name == "unit2UP1") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up1_2Price) {
			if (hit2d.transform.name == "unit2UP1_2") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up2Price) {
			if (hit2d.transform.name == "unit2UP2") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up2_2Price) {
			if (hit2d.transform.name == "unit2UP2_2") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up2_3Price) {
			if (hit2d.transform.name == "unit2UP2_3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up3Price) {
			if (hit2d.transform.name == "unit2UP3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up3_2Price) {
			if (hit2d.transform.name == "unit2UP3_2") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit2Up3_3Price) {
			if (hit2d.transform.name == "unit2UP3_3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
				playSwipeSound ();
			}
		}

		if (gameInfoController.control.playerGold >= unit3BuildingPrice) {
			if (hit2d.transform.name == "unit3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit3Up1Price) {
			if (hit2d.transform.name == "unit3UP1") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit3Up1_2Price) {
			if (hit2d.transform.name == "unit3UP1_2") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit3Up1_3Price) {
			if (hit2d.transform.name == "unit3UP1_3") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit3Up1_4Price) {
			if (hit2d.transform.name == "unit3UP1_4") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit3Up2Price) {
			if (hit2d.transform.name == "unit3UP2") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);
				playSwipeSound ();
			}
		}

		//MEDIC CAR
		if (gameInfoController.control.playerGold >= unit4BuildingPrice) {
			// unit4 gets its own grey tint. Its drop adds a health bonus instead of placing a
			// building.
			if (hit2d.transform.name == "unit4") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (152, 152, 152, 255);
				playSwipeSound ();
			}
		}
		if (gameInfoController.control.playerGold >= unit5BuildingPrice) {
			if (hit2d.transform.name == "unit5") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (209, 0, 255, 255);
				playSwipeSound ();
			}
		}
		//NUKE
		if (gameInfoController.control.playerGold >= nukePrice) {
			// The nuke ghost is tinted black. Its button is hidden after one use.
			if (hit2d.transform.name == "nuke") {
				draggingObject = (GameObject)Instantiate (cards [0], transform.position, Quaternion.identity);
				currentlyDraggingName = hit2d.transform.name;
				draggingObject.GetComponent<SpriteRenderer> ().color = hexColor (0, 0, 0, 255);
				playSwipeSound ();
			}
		}
	}
}



	//EXECUTED WHEN RELEASED(cards = Build animation markers/ effects)
	void releaseMouseFunc(RaycastHit2D hit2d)
	{		
		// Resolves a drop onto a free tile according to the name saved at click time. Each branch
		// plays the build sound, spawns cards[1] or cards[2] on the tile, applies the effect for
		// host or non-host, subtracts the price, refreshes the gold display, regreys the buttons,
		// tints the marker and updates the upgrade buttons. Afterwards the ghost and the tile
		// itself are destroyed.
		if (currentlyDraggingName == "refinery") {

			playBuildSound ();
			// Refinery upgrades count as an upgrade, so they leave a cards[2] marker.
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel++;
			// Raising the economy level is limited to five purchases, because the button hides
			// once the level reaches 5.
			if (gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel == 5) {
				buttons [0].SetActive (false);
			}
			gameInfoController.control.playerGold -= refineryPrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			// Blocks further refinery purchases, in clickMouseFunc and in the button tint, for as
			// long as this stays true.
			gamePlayControllerRef.GetComponent<gamePlayController> ().economyUpgrading = true;
			// The delay is chosen from the new level: 10 for levels 1 and 2, and 20 for levels 3
			// to 5. For example, a third purchase moves the level from 2 to 3 and sets the delay
			// to 20.
			if (gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel == 1) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().economyUpgradeDelay = 10;
			} else if (gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel == 2) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().economyUpgradeDelay = 10;
			} else if (gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel == 3) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().economyUpgradeDelay = 20;
			} else if (gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel == 4) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().economyUpgradeDelay = 20;
			} else if (gamePlayControllerRef.GetComponent<gamePlayController> ().economyLevel == 5) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().economyUpgradeDelay = 20;
				// Reports full progress through Unity's Social API and ignores the result
				// callback.
				Social.ReportProgress("ACHIEVEMENT_ID_ECONOMY_MAX", 100.0f, (bool success) => {});
			}
			// Regreying must follow the deduction and updateGold so the tints reflect the new
			// balance.
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 121, 189, 255);
		} else if (currentlyDraggingName == "unit1") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [1], hit2d.transform.position, Quaternion.identity);
			// The host keeps its own unit1 buildings in P1U1. The non-host passes the position and
			// the unit number, 1, to gamePlayController instead of touching the P1 list.
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController>().P1U1.Add(spawn.gameObject);
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().p2BuiltABuildingSendPositions (spawn.transform.position.x, spawn.transform.position.y, 1);
			}
			gameInfoController.control.playerGold -= unit1BuildingPrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			// Reveals the first button of each unit1 upgrade track unless that tier was already
			// bought.
			if (!unit1UP1Built) {
				buttons [6].SetActive (true);
			}
			if (!unit1UP2Built) {
				buttons [7].SetActive (true);
			}
			if (!unit1UP3Built) {
				buttons [8].SetActive (true);
			}

			// Flags in gameInfoController recording which kinds of building this player has made.
			// Each base building branch sets its own pair, and the unit4 and unit5 branches set
			// two of them.
			gameInfoController.control.builtSomethingApartFromJeep = true;
			gameInfoController.control.builtSomethingApartFromArtillery = true;
		} else if (currentlyDraggingName == "unit1UP1") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				// Throughout the upgrade branches, the code passed to secondPlayerBuiltUnitFactory
				// pairs with the field the host changes: 11 with unit1HPBenifitP1, 12 with
				// unit1DistBenifitP1, 13 with unit1DamageBenifitP1, 21 with unit2DistBenifitP1, 22
				// with unit2DamageBenifitP1, 23 with unit2HPBenifitP1, 31 with unit3HPBenifitP1
				// and 32 with unit3DamageBenifitP1. The second argument is the amount.
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1HPBenifitP1 += 200;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (11, 200);
			}
			gameInfoController.control.playerGold -= unit1Up1Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			buttons [6].SetActive (false);

			// Tiers form a chain: each purchase hides its own button and shows the next, so this
			// track runs 6, then 14, then 15. The full unit1 health track adds 200 + 150 + 300 =
			// 650.
			buttons [14].SetActive (true);
			unit1UP1Built = true;

		} else if (currentlyDraggingName == "unit1UP1_2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1HPBenifitP1 += 150;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (11, 150);
			}
			gameInfoController.control.playerGold -= unit1Up1_2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			buttons [14].SetActive (false);

			buttons [15].SetActive (true);
		} else if (currentlyDraggingName == "unit1UP1_3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1HPBenifitP1 += 300;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (11, 300);
			}
			gameInfoController.control.playerGold -= unit1Up1_3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			buttons [15].SetActive (false);

			// The last tier has no follow-on button, so the track ends here.
			unit1UP1_3Built = true;
		} else if (currentlyDraggingName == "unit1UP2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1DistBenifitP1 += 1;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (12, 1);
			}
			gameInfoController.control.playerGold -= unit1Up2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			buttons[7].SetActive(false);

			unit1UP2Built = true;
			// Buying this upgrade swaps the first pair of tank icons, as set up in Start.
			tankIconUpgrade [0].SetActive (false);
			tankIconUpgrade [1].SetActive (true);

		} else if (currentlyDraggingName == "unit1UP3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1DamageBenifitP1 += 10;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (13, 10);
			}
			gameInfoController.control.playerGold -= unit1Up3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			buttons [8].SetActive (false);

			buttons [12].SetActive (true);
			unit1UP3Built = true;
		} else if (currentlyDraggingName == "unit1UP3_2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1DamageBenifitP1 += 20;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (13, 20);
			}
			gameInfoController.control.playerGold -= unit1Up3_2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);
			buttons [12].SetActive (false);

			buttons [13].SetActive (true);
	
		} else if (currentlyDraggingName == "unit1UP3_3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				// The full unit1 damage track adds 10 + 20 + 30 = 60.
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit1DamageBenifitP1 += 30;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (13, 30);
			}
			gameInfoController.control.playerGold -= unit1Up3_3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (69, 216, 255, 255);

			buttons [13].SetActive (false);

		} else if (currentlyDraggingName == "unit2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [1], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController>().P1U2.Add(spawn.gameObject);
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().p2BuiltABuildingSendPositions (spawn.transform.position.x, spawn.transform.position.y, 2);
			}
			gameInfoController.control.playerGold -= unit2BuildingPrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			if (!unit2UP1Built) {
				buttons [9].SetActive (true);
			}
			if (!unit2UP2Built) {
				buttons [21].SetActive (true);
			}
			if (!unit2UP3Built) {
				buttons [24].SetActive (true);
			}

			gameInfoController.control.builtAtLeastOneArtilleryFactory = true;
			gameInfoController.control.builtSomethingApartFromJeep = true;
		} else if (currentlyDraggingName == "unit2UP1") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2DistBenifitP1 += 2;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (21, 2);
			}
			gameInfoController.control.playerGold -= unit2Up1Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			buttons[9].SetActive(false);

			unit2UP1Built = true;
			tankIconUpgrade [2].SetActive (false);
			tankIconUpgrade [3].SetActive (true);
			// The second unit2 range tier appears only after the first. Two tiers together add 4
			// to unit2DistBenifitP1.
			buttons [20].SetActive (true);

		} else if (currentlyDraggingName == "unit2UP1_2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2DistBenifitP1 += 2;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (21, 2);
			}
			gameInfoController.control.playerGold -= unit2Up1_2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
			buttons [20].SetActive (false);


		} else if (currentlyDraggingName == "unit2UP2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2DamageBenifitP1 += 20;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (22, 20);
			}
			gameInfoController.control.playerGold -= unit2Up2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			buttons[21].SetActive(false);
			unit2UP2Built = true;

			buttons [22].SetActive (true);
		} else if (currentlyDraggingName == "unit2UP2_2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2DamageBenifitP1 += 20;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (22, 20);
			}
			gameInfoController.control.playerGold -= unit2Up2_2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);
			buttons [22].SetActive (false);

			buttons [23].SetActive (true);

		} else if (currentlyDraggingName == "unit2UP2_3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				// The full unit2 damage track adds 20 + 20 + 50 = 90, and the unit2 health track
				// below adds 300.
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2DamageBenifitP1 += 50;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (22, 50);
			}
			gameInfoController.control.playerGold -= unit2Up2_3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			buttons [23].SetActive (false);

		} else if (currentlyDraggingName == "unit2UP3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2HPBenifitP1 += 100;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (23, 100);
			}
			gameInfoController.control.playerGold -= unit2Up3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			buttons [24].SetActive (false);
			unit2UP3Built = true;


			buttons [25].SetActive (true);


		} else if (currentlyDraggingName == "unit2UP3_2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2HPBenifitP1 += 100;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (23, 100);
			}
			gameInfoController.control.playerGold -= unit2Up3_2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			buttons [25].SetActive (false);
			buttons [26].SetActive (true);

		} else if (currentlyDraggingName == "unit2UP3_3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit2HPBenifitP1 += 100;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (23, 100);
			}
			gameInfoController.control.playerGold -= unit2Up3_3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (85, 187, 85, 255);

			buttons [26].SetActive (false);

		} else if (currentlyDraggingName == "unit3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [1], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController>().P1U3.Add(spawn.gameObject);
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().p2BuiltABuildingSendPositions (spawn.transform.position.x, spawn.transform.position.y, 3);
			}
			gameInfoController.control.playerGold -= unit3BuildingPrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);

			// unit3 has two upgrade tracks, revealed by buttons 5 and 17.
			if (!unit3UP1Built) {
				buttons [5].SetActive (true);
			}
			if (!unit3UP2Built) {
				buttons [17].SetActive (true);
			}
			gameInfoController.control.builtSomethingApartFromArtillery = true;
			gameInfoController.control.builtAtLeastOneJeepFactory = true;
		} else if (currentlyDraggingName == "unit3UP1") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit3HPBenifitP1 += 50;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (31, 50);
			}
			gameInfoController.control.playerGold -= unit3Up1Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);

			buttons[5].SetActive(false);

			unit3UP1Built = true;

			buttons [16].SetActive (true);

		} else if (currentlyDraggingName == "unit3UP1_2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit3HPBenifitP1 += 40;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (31, 40);
			}
			gameInfoController.control.playerGold -= unit3Up1_2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);

			buttons[16].SetActive(false);

			buttons [18].SetActive (true);
		} else if (currentlyDraggingName == "unit3UP1_3") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit3HPBenifitP1 += 50;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (31, 50);
			}
			gameInfoController.control.playerGold -= unit3Up1_3Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);

			buttons [18].SetActive (false);

			buttons [19].SetActive (true);

		} else if (currentlyDraggingName == "unit3UP1_4") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				// The full unit3 health track adds 50 + 40 + 50 + 60 = 200.
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit3HPBenifitP1 += 60;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (31, 60);
			}
			gameInfoController.control.playerGold -= unit3Up1_4Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);

			buttons [19].SetActive (false);
		} else if (currentlyDraggingName == "unit3UP2") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit3DamageBenifitP1 += 20;
			}
			// This upgrade trades health for damage: +20 damage and −20 health. On the non-host
			// both changes are sent as separate calls with codes 32 and 31. With the full health
			// track as well, unit3 health stands at 180.
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().unit3HPBenifitP1 -= 20;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (32, 20);
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuiltUnitFactory (31, -20);
			}
			gameInfoController.control.playerGold -= unit3Up2Price;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (70, 255, 189, 255);

			buttons[17].SetActive(false);
			unit3UP2Built = true;

		} else if (currentlyDraggingName == "unit4") {

			playBuildSound ();
			// No building list is updated for unit4. Its only lasting effect is the health bonus
			// below, and it still uses up the tile.
			GameObject spawn = (GameObject)Instantiate (cards [2], hit2d.transform.position, Quaternion.identity);

			gameInfoController.control.playerGold -= unit4BuildingPrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().benifitHPFromMedicCarsP1 += hpbenifitPerBuild;
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerBuildMedicSoAddHealthBenifitToHitUnits (hpbenifitPerBuild);
			}

			spawn.GetComponent<SpriteRenderer> ().color = hexColor (152, 152, 152, 255);

			gameInfoController.control.builtSomethingApartFromArtillery = true;
			gameInfoController.control.builtSomethingApartFromJeep = true;

			numberOfMedicsBuilt++; //To give medics acheivement

			// The condition is checked on each medic build, so from the tenth build onward every
			// further build reports the achievement again.
			if (numberOfMedicsBuilt >= 10) {
				Social.ReportProgress ("ACHIEVEMENT_ID_MEDICS", 100.0f, (bool success) => {});
			}
		} else if (currentlyDraggingName == "unit5") {

			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [1], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController>().P1U5.Add(spawn.gameObject);
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().p2BuiltABuildingSendPositions (spawn.transform.position.x, spawn.transform.position.y, 5);
			}
			gameInfoController.control.playerGold -= unit5BuildingPrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (209, 0, 255, 255);

			gameInfoController.control.builtSomethingApartFromArtillery = true;
			gameInfoController.control.builtSomethingApartFromJeep = true;
		} else if (currentlyDraggingName == "nuke") {
			
			playBuildSound ();
			GameObject spawn = (GameObject)Instantiate (cards [1], hit2d.transform.position, Quaternion.identity);
			if (gameInfoController.control.imHost) {
				// The nuke effect is delegated entirely to gamePlayController: usedNukeP1 on the
				// host, secondPlayerUsedNuke otherwise.
				gamePlayControllerRef.GetComponent<gamePlayController> ().usedNukeP1 ();
			}
			if (!gameInfoController.control.imHost) {
				gamePlayControllerRef.GetComponent<gamePlayController> ().secondPlayerUsedNuke ();
			}
			gameInfoController.control.playerGold -= nukePrice;
			gamePlayControllerRef.GetComponent<gamePlayController> ().updateGold ();
			checkPriceAvailability ();
			spawn.GetComponent<SpriteRenderer> ().color = hexColor (0, 0, 0, 255);

			// Nothing in this class shows the nuke button again after it is used.
			buttons[11].SetActive(false);
		}

		// Runs for every branch. The ghost is removed, and the tile object is destroyed so its
		// freeBuildSpace collider is gone and that spot cannot take another build, upgrade or not.
		Destroy (draggingObject);
		Destroy (hit2d.transform.gameObject);


		// Clearing the reference at once, rather than waiting for Destroy to take effect, keeps
		// Update from resolving this drop a second time later in the same frame.
		draggingObject = null;

		if (selector.activeSelf) {
			selector.SetActive (false);
		}
	}
}
