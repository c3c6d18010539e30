/*
 * Runs a picker for base icons numbered 1 to 29. Each icon has a check mark in ticks and, except
 * icon 1, a lock overlay in locks, while the owned flags and the current choice live on the shared
 * gameInfoController.control object. Start hides both windows, clears every tick, hides the locks
 * of owned icons, then replays the clickedBase method for the stored choice so its tick shows.
 * Each clickedBase method either marks its icon as chosen and writes basePicked, or opens the buy
 * panel when the icon is not owned. unlockARandomIcon and buyAllIconsWithRealCash set owned flags,
 * save, and then check whether every flag is set so an achievement can be reported.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Icon numbers map to three indexes: boughtBaseIcon[k], ticks[k - 1] and locks[k - 2]. For icon 20
/// that is flag 20, tick 19 and lock 18, so any edit to one icon's handler must keep all three
/// offsets in step.
/// </summary>
public class basePicker : MonoBehaviour
{
    /// <summary>
    /// Indexed by icon number minus one, so icons 1 to 29 need at least 29 entries. The clearing
    /// loops skip null slots, but each clickedBase method reads its own slot with no null check.
    /// </summary>
    public GameObject[] ticks;//array of check marks
    /// <summary>
    /// Indexed by icon number minus two, because icon 1 has no lock. locks[27] belongs to icon 29,
    /// so at least 28 entries are read.
    /// </summary>
    public GameObject[] locks;//array of locks
    /// <summary>
    /// Opened whenever a click lands on an icon whose owned flag is false. It is hidden at Start
    /// and by closeBuyWindow.
    /// </summary>
    public GameObject buyIconsPanel;//panel for buying the icon

    /// <summary>
    /// Hidden at Start and by closeRandomlyWonItemWindow. Only unlockARandomIcon shows it, and only
    /// when it finds an icon still unowned.
    /// </summary>
    public GameObject randomlyWonItemWindowRef;//window that shows up when random win
    /// <summary>
    /// Must carry an Image component, because unlockARandomIcon sets both its sprite and its tint
    /// through GetComponent&lt;Image&gt;().
    /// </summary>
    public GameObject uWonThisIconObj;//random item won icon
    /// <summary>
    /// Read at index 0 for icons 2 to 4 and at the icon's own number for all the others, up to 29,
    /// so it needs at least 30 entries.
    /// </summary>
    public Sprite[] uWonThisIcon;//random item won icons array

    /// <summary>
    /// Hides the buy panel and plays the click sound. It does not touch any owned flag, tick or the
    /// stored choice.
    /// </summary>
    public void closeBuyWindow()
    {
        buyIconsPanel.SetActive(false);
        playClickSound();
    }

    /// <summary>
    /// Reuses the single AudioSource on the audioController.control object. Swapping the clip and
    /// calling Play restarts that source with the click, which cuts off any clip it was already
    /// playing, such as the unlock sound.
    /// </summary>
    void playClickSound()
    {
        audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
        audioController.control.GetComponent<AudioSource>().Play();
    }

	// Use this for initialization
    void Start()
    {
        // Both windows start hidden, whatever active state the scene gave them.
        buyIconsPanel.SetActive(false);
        randomlyWonItemWindowRef.SetActive(false);

        // Clears every tick first, so that at most one tick is visible once the stored choice is
        // replayed below.
        for (int n = 0; n < ticks.Length; n++)
        {
            if (ticks[n] != null)
            {
                ticks[n].SetActive(false);
            }
        }

        // Hides the lock of each owned icon using lock index = flag index minus two: flag 2 maps
        // to locks[0] and flag 29 to locks[27]. Flags 0 and 1 are not read here. A lock whose flag
        // is false keeps whatever active state the scene gave it.
        if (gameInfoController.control.boughtBaseIcon[2] == true)
        {
            locks[0].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[3] == true)
        {
            locks[1].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[4] == true)
        {
            locks[2].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[5] == true)
        {
            locks[3].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[6] == true)
        {
            locks[4].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[7] == true)
        {
            locks[5].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[8] == true)
        {
            locks[6].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[9] == true)
        {
            locks[7].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[10] == true)
        {
            locks[8].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[11] == true)
        {
            locks[9].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[12] == true)
        {
            locks[10].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[13] == true)
        {
            locks[11].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[14] == true)
        {
            locks[12].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[15] == true)
        {
            locks[13].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[16] == true)
        {
            locks[14].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[17] == true)
        {
            locks[15].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[18] == true)
        {
            locks[16].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[19] == true)
        {
            locks[17].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[20] == true)
        {
            locks[18].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[21] == true)
        {
            locks[19].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[22] == true)
        {
            locks[20].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[23] == true)
        {
            locks[21].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[24] == true)
        {
            locks[22].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[25] == true)
        {
            locks[23].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[26] == true)
        {
            locks[24].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[27] == true)
        {
            locks[25].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[28] == true)
        {
            locks[26].SetActive(false);
        }
        if (gameInfoController.control.boughtBaseIcon[29] == true)
        {
            locks[27].SetActive(false);
        }

        // Restores the stored choice by calling the same handler a click would, so its tick is
        // drawn. A value outside 1 to 29 matches no branch and leaves every tick hidden. Most
        // handlers also play the click sound here. If the stored icon's flag is false, the handler
        // opens the buy panel instead of showing a tick.
        if (gameInfoController.control.basePicked == 1)
        {
            clickedBase1();
        }
        else if (gameInfoController.control.basePicked == 2)
        {
            clickedBase2();
        }
        else if (gameInfoController.control.basePicked == 3)
        {
            clickedBase3();
        }
        else if (gameInfoController.control.basePicked == 4)
        {
            clickedBase4();
        }
        else if (gameInfoController.control.basePicked == 5)
        {
            clickedBase5();
        }
        else if (gameInfoController.control.basePicked == 6)
        {
            clickedBase6();
        }
        else if (gameInfoController.control.basePicked == 7)
        {
            clickedBase7();
        }
        else if (gameInfoController.control.basePicked == 8)
        {
            clickedBase8();
        }
        else if (gameInfoController.control.basePicked == 9)
        {
            clickedBase9();
        }
        else if (gameInfoController.control.basePicked == 10)
        {
            clickedBase10();
        }
        else if (gameInfoController.control.basePicked == 11)
        {
            clickedBase11();
        }
        else if (gameInfoController.control.basePicked == 12)
        {
            clickedBase12();
        }
        else if (gameInfoController.control.basePicked == 13)
        {
            clickedBase13();
        }
        else if (gameInfoController.control.basePicked == 14)
        {
            clickedBase14();
        }
        else if (gameInfoController.control.basePicked == 15)
        {
            clickedBase15();
        }
        else if (gameInfoController.control.basePicked == 16)
        {
            clickedBase16();
        }
        else if (gameInfoController.control.basePicked == 17)
        {
            clickedBase17();
        }
        else if (gameInfoController.control.basePicked == 18)
        {
            clickedBase18();
        }
        else if (gameInfoController.control.basePicked == 19)
        {
            clickedBase19();
        }
        else if (gameInfoController.control.basePicked == 20)
        {
            clickedBase20();
        }
        else if (gameInfoController.control.basePicked == 21)
        {
            clickedBase21();
        }
        else if (gameInfoController.control.basePicked == 22)
        {
            clickedBase22();
        }
        else if (gameInfoController.control.basePicked == 23)
        {
            clickedBase23();
        }
        else if (gameInfoController.control.basePicked == 24)
        {
            clickedBase24();
        }
        else if (gameInfoController.control.basePicked == 25)
        {
            clickedBase25();
        }
        else if (gameInfoController.control.basePicked == 26)
        {
            clickedBase26();
        }
        else if (gameInfoController.control.basePicked == 27)
        {
            clickedBase27();
        }
        else if (gameInfoController.control.basePicked == 28)
        {
            clickedBase28();
        }
        else if (gameInfoController.control.basePicked == 29)
        {
            clickedBase29();
        }
    }

    /// <summary>
    /// Icon 1 is chosen without any owned check and has no lock. This handler therefore always
    /// moves the tick to ticks[0] and sets basePicked to 1.
    /// </summary>
    public void clickedBase1()
    {
        for (int n = 0; n < ticks.Length; n++)
        {
            if (ticks[n] != null)
            {
                ticks[n].SetActive(false);
            }
        }
        // Unlike the clearing loop, this line does not check for null, so slot 0 must be assigned
        // in the scene.
        ticks[0].SetActive(true);

        // basePicked is the value Start reads to decide which handler to replay the next time this
        // component starts.
        gameInfoController.control.basePicked = 1;

        playClickSound();
    }

    /// <summary>
    /// This is the pattern for icons 2 to 29. When the owned flag is set, the tick moves to this
    /// icon, basePicked is written and the lock is hidden. Otherwise only the buy panel opens, and
    /// the previous choice and tick stay as they were.
    /// </summary>
    public void clickedBase2()
    {
        // For icons 2 to 19, apart from 13, the click sound plays on both paths because it comes
        // before the owned check.
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[2] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            // Icon 2 maps to ticks[1] here and to locks[0] below.
            ticks[1].SetActive(true);

            gameInfoController.control.basePicked = 2;

            // Hiding the lock here also covers flags set after Start ran. unlockARandomIcon sets
            // the flag and then calls this handler.
            locks[0].SetActive(false);
        }
        else
        {
            // Opens the shared buy panel. Nothing here records which icon triggered it.
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 3, ticks[2] and locks[1].
    /// </summary>
    public void clickedBase3()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[3] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[2].SetActive(true);

            gameInfoController.control.basePicked = 3;

            locks[1].SetActive(false);
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 4, ticks[3] and locks[2].
    /// </summary>
    public void clickedBase4()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[4] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[3].SetActive(true);

            gameInfoController.control.basePicked = 4;

            locks[2].SetActive(false);
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 5, ticks[4] and locks[3].
    /// </summary>
    public void clickedBase5()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[5] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[4].SetActive(true);

            gameInfoController.control.basePicked = 5;

            locks[3].SetActive(false);
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 6, ticks[5] and locks[4].
    /// </summary>
    public void clickedBase6()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[6] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[5].SetActive(true);

            gameInfoController.control.basePicked = 6;

            locks[4].SetActive(false);
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 7, ticks[6] and locks[5].
    /// </summary>
    public void clickedBase7()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[7] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[6].SetActive(true);

            gameInfoController.control.basePicked = 7;

            locks[5].SetActive(false);
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 8, ticks[7] and locks[6].
    /// </summary>
    public void clickedBase8()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[8] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[7].SetActive(true);

            gameInfoController.control.basePicked = 8;

            locks[6].SetActive(false);
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 9, ticks[8] and locks[7]. From here on the lock is hidden before
    /// basePicked is written, and swapping those two steps does not change the result.
    /// </summary>
    public void clickedBase9()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[9] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[8].SetActive(true);
            locks[7].SetActive(false);

            gameInfoController.control.basePicked = 9;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 10, ticks[9] and locks[8].
    /// </summary>
    public void clickedBase10()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[10] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[9].SetActive(true);
            locks[8].SetActive(false);

            gameInfoController.control.basePicked = 10;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 11, ticks[10] and locks[9].
    /// </summary>
    public void clickedBase11()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[11] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[10].SetActive(true);
            locks[9].SetActive(false);

            gameInfoController.control.basePicked = 11;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 12, ticks[11] and locks[10].
    /// </summary>
    public void clickedBase12()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[12] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[11].SetActive(true);
            locks[10].SetActive(false);

            gameInfoController.control.basePicked = 12;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 13, ticks[12] and locks[11], but no click sound is played on either
    /// path.
    /// </summary>
    public void clickedBase13()
    {
        if (gameInfoController.control.boughtBaseIcon[13] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[12].SetActive(true);
            locks[11].SetActive(false);

            gameInfoController.control.basePicked = 13;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 14, ticks[13] and locks[12], with the click sound before the owned
    /// check.
    /// </summary>
    public void clickedBase14()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[14] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[13].SetActive(true);
            locks[12].SetActive(false);

            gameInfoController.control.basePicked = 14;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 15, ticks[14] and locks[13].
    /// </summary>
    public void clickedBase15()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[15] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[14].SetActive(true);
            locks[13].SetActive(false);

            gameInfoController.control.basePicked = 15;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 16, ticks[15] and locks[14].
    /// </summary>
    public void clickedBase16()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[16] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[15].SetActive(true);
            locks[14].SetActive(false);

            gameInfoController.control.basePicked = 16;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 17, ticks[16] and locks[15].
    /// </summary>
    public void clickedBase17()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[17] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[16].SetActive(true);
            locks[15].SetActive(false);

            gameInfoController.control.basePicked = 17;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 18, ticks[17] and locks[16].
    /// </summary>
    public void clickedBase18()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[18] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[17].SetActive(true);
            locks[16].SetActive(false);

            gameInfoController.control.basePicked = 18;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern with flag 19, ticks[18] and locks[17].
    /// </summary>
    public void clickedBase19()
    {
        playClickSound();

        if (gameInfoController.control.boughtBaseIcon[19] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[18].SetActive(true);
            locks[17].SetActive(false);

            gameInfoController.control.basePicked = 19;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// From icon 20 onward, the click sound plays only inside the owned branch, after the lock is
    /// hidden. Opening the buy panel from these icons is therefore silent. The mapping here is flag
    /// 20, ticks[19] and locks[18].
    /// </summary>
    public void clickedBase20()
    {
        if (gameInfoController.control.boughtBaseIcon[20] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[19].SetActive(true);
            locks[18].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 20;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 21, ticks[20] and locks[19], and sound only on the owned path.
    /// </summary>
    public void clickedBase21()
    {
        if (gameInfoController.control.boughtBaseIcon[21] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[20].SetActive(true);
            locks[19].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 21;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 22, ticks[21] and locks[20].
    /// </summary>
    public void clickedBase22()
    {
        if (gameInfoController.control.boughtBaseIcon[22] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[21].SetActive(true);
            locks[20].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 22;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 23, ticks[22] and locks[21].
    /// </summary>
    public void clickedBase23()
    {
        if (gameInfoController.control.boughtBaseIcon[23] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[22].SetActive(true);
            locks[21].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 23;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 24, ticks[23] and locks[22].
    /// </summary>
    public void clickedBase24()
    {
        if (gameInfoController.control.boughtBaseIcon[24] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[23].SetActive(true);
            locks[22].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 24;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 25, ticks[24] and locks[23].
    /// </summary>
    public void clickedBase25()
    {
        if (gameInfoController.control.boughtBaseIcon[25] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[24].SetActive(true);
            locks[23].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 25;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 26, ticks[25] and locks[24].
    /// </summary>
    public void clickedBase26()
    {
        if (gameInfoController.control.boughtBaseIcon[26] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[25].SetActive(true);
            locks[24].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 26;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 27, ticks[26] and locks[25].
    /// </summary>
    public void clickedBase27()
    {
        if (gameInfoController.control.boughtBaseIcon[27] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[26].SetActive(true);
            locks[25].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 27;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Same as icon 20, with flag 28, ticks[27] and locks[26].
    /// </summary>
    public void clickedBase28()
    {
        if (gameInfoController.control.boughtBaseIcon[28] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[27].SetActive(true);
            locks[26].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 28;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Last handler: flag 29, ticks[28] and locks[27], which are the highest tick and lock indexes
    /// this class reads.
    /// </summary>
    public void clickedBase29()
    {
        if (gameInfoController.control.boughtBaseIcon[29] == true)
        {
            for (int n = 0; n < ticks.Length; n++)
            {
                if (ticks[n] != null)
                {
                    ticks[n].SetActive(false);
                }
            }
            ticks[28].SetActive(true);
            locks[27].SetActive(false);
            playClickSound();

            gameInfoController.control.basePicked = 29;
        }
        else
        {
            buyIconsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Scales 0 to 255 channel values into the 0 to 1 range Unity colours use. The result is
    /// assigned to Image.color through Unity's implicit Vector4 to Color conversion. For example,
    /// hexColor(255, 255, 255, 255) gives (1, 1, 1, 1), which is white, and a channel of 70 becomes
    /// 70 / 255, about 0.2745. Inputs are not clamped.
    /// </summary>
    public static Vector4 hexColor(float r, float g, float b, float a)
    {
        return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// The icon granted is not chosen at random. The method walks a fixed order of flags, 2, 3, 4,
    /// 7, 16, 27, 24, 20, 21, 22, 23, 26, 29, 18, 25, 19, 17, 13, 28, 14, 15, 11, 5, 6, 8, 9, 10,
    /// 12, and grants only the first one that is false. Each branch then sets the flag, hides the
    /// lock, selects the icon through its handler, saves, and shows the win window with that icon's
    /// sprite.
    /// </summary>
    public void unlockARandomIcon()
    {

        if (gameInfoController.control.boughtBaseIcon[2] == false)
        {
            // The flag must be set before clickedBase2 runs. If it were not, the handler would
            // take its unowned path and open the buy panel instead of selecting the new icon.
            gameInfoController.control.boughtBaseIcon[2] = true;
            locks[0].SetActive(false);
            clickedBase2();//select

            // Save is called after the handler, so the new basePicked value is already on the
            // controller when saving happens.
            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            // Icons 2 to 4 share sprite 0 and differ only by the tint passed to hexColor. The
            // later branches use their own sprite index with a white tint, which leaves the
            // sprite's colours unchanged.
            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[0];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(70, 121, 189, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[3] == false)
        {
            gameInfoController.control.boughtBaseIcon[3] = true;
            locks[1].SetActive(false);
            clickedBase3();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[0];
            // Same shared sprite 0 as icon 2, with a different tint of hexColor(85, 187, 85, 255).
            uWonThisIconObj.GetComponent<Image>().color = hexColor(85, 187, 85, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[4] == false)
        {
            gameInfoController.control.boughtBaseIcon[4] = true;
            locks[2].SetActive(false);
            clickedBase4();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[0];
            // Same shared sprite 0, with a tint of hexColor(236, 34, 39, 255).
            uWonThisIconObj.GetComponent<Image>().color = hexColor(236, 34, 39, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[7] == false)
        {
            // Icon 7 is fourth in the fixed order, so it is granted only after 2, 3 and 4 are
            // owned. For example, with flags 2 to 6 already true, the next call lands here,
            // because 5 and 6 sit near the end of the order.
            gameInfoController.control.boughtBaseIcon[7] = true;
            locks[5].SetActive(false);
            clickedBase7();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[7];
            // Icon 7 uses its own sprite index, uWonThisIcon[7], with white: hexColor(255, 255,
            // 255, 255) = (1, 1, 1, 1).
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[16] == false)
        {
            gameInfoController.control.boughtBaseIcon[16] = true;
            // The lock index is two below the flag (locks[14] for flag 16), while the sprite index
            // below equals the flag (uWonThisIcon[16]).
            locks[14].SetActive(false);
            clickedBase16();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[16];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[27] == false)
        {
            gameInfoController.control.boughtBaseIcon[27] = true;
            // Flag 27 pairs with locks[25] and uWonThisIcon[27].
            locks[25].SetActive(false);
            clickedBase27();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[27];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[24] == false)
        {
            gameInfoController.control.boughtBaseIcon[24] = true;
            // Flag 24 is granted before 20 to 23, following the fixed order rather than numeric
            // order.
            locks[22].SetActive(false);
            clickedBase24();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[24];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[20] == false)
        {
            gameInfoController.control.boughtBaseIcon[20] = true;
            locks[18].SetActive(false);
            clickedBase20();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[20];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[21] == false)
        {
            gameInfoController.control.boughtBaseIcon[21] = true;
            locks[19].SetActive(false);
            clickedBase21();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[21];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[22] == false)
        {
            gameInfoController.control.boughtBaseIcon[22] = true;
            locks[20].SetActive(false);
            clickedBase22();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[22];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[23] == false)
        {
            gameInfoController.control.boughtBaseIcon[23] = true;
            locks[21].SetActive(false);
            clickedBase23();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[23];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[26] == false)
        {
            gameInfoController.control.boughtBaseIcon[26] = true;
            locks[24].SetActive(false);
            clickedBase26();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[26];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[29] == false)
        {
            gameInfoController.control.boughtBaseIcon[29] = true;
            // Flag 29 pairs with locks[27] and uWonThisIcon[29], the highest sprite index read.
            locks[27].SetActive(false);
            clickedBase29();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[29];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[18] == false)
        {
            gameInfoController.control.boughtBaseIcon[18] = true;
            locks[16].SetActive(false);
            clickedBase18();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[18];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[25] == false)
        {
            gameInfoController.control.boughtBaseIcon[25] = true;
            locks[23].SetActive(false);
            clickedBase25();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[25];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[19] == false)
        {
            gameInfoController.control.boughtBaseIcon[19] = true;
            locks[17].SetActive(false);
            clickedBase19();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[19];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[17] == false)
        {
            gameInfoController.control.boughtBaseIcon[17] = true;
            locks[15].SetActive(false);
            clickedBase17();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[17];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[13] == false)
        {
            gameInfoController.control.boughtBaseIcon[13] = true;
            locks[11].SetActive(false);
            // This branch selects through clickedBase13, which plays no click sound.
            clickedBase13();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[13];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[28] == false)
        {
            gameInfoController.control.boughtBaseIcon[28] = true;
            locks[26].SetActive(false);
            clickedBase28();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[28];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[14] == false)
        {
            gameInfoController.control.boughtBaseIcon[14] = true;
            locks[12].SetActive(false);
            clickedBase14();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[14];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[15] == false)
        {
            gameInfoController.control.boughtBaseIcon[15] = true;
            locks[13].SetActive(false);
            clickedBase15();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[15];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[11] == false)
        {
            gameInfoController.control.boughtBaseIcon[11] = true;
            locks[9].SetActive(false);
            clickedBase11();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[11];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[5] == false)
        {
            gameInfoController.control.boughtBaseIcon[5] = true;
            locks[3].SetActive(false);
            // Flags 5 and 6 come late in the order even though their handlers are among the lowest
            // numbers.
            clickedBase5();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[5];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[6] == false)
        {
            gameInfoController.control.boughtBaseIcon[6] = true;
            locks[4].SetActive(false);
            clickedBase6();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[6];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[8] == false)
        {
            gameInfoController.control.boughtBaseIcon[8] = true;
            locks[6].SetActive(false);
            clickedBase8();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[8];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[9] == false)
        {
            gameInfoController.control.boughtBaseIcon[9] = true;
            locks[7].SetActive(false);
            clickedBase9();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[9];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[10] == false)
        {
            gameInfoController.control.boughtBaseIcon[10] = true;
            locks[8].SetActive(false);
            clickedBase10();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[10];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }
        else if (gameInfoController.control.boughtBaseIcon[12] == false)
        {
            // Last in the fixed order. Once flag 12 is owned, all flags from 2 to 29 are true, and
            // later calls fall through every branch: no window opens and nothing changes before
            // the achievement check.
            gameInfoController.control.boughtBaseIcon[12] = true;
            locks[10].SetActive(false);
            clickedBase12();//select

            gameInfoController.control.Save();

            randomlyWonItemWindowRef.SetActive(true);

            uWonThisIconObj.GetComponent<Image>().sprite = uWonThisIcon[12];
            uWonThisIconObj.GetComponent<Image>().color = hexColor(255, 255, 255, 255);
        }

        // Runs on every call, even when no branch matched. The report also needs flags 0 and 1,
        // which this class sets only in buyAllIconsWithRealCash.
        checkIfAllIconsAchivGot();
    }

    /// <summary>
    /// Only hides the window. The granted icon stays owned and selected.
    /// </summary>
    public void closeRandomlyWonItemWindow()
    {
        randomlyWonItemWindowRef.SetActive(false);
    }

    /// <summary>
    /// Grants every icon at once, then saves, checks the achievement and plays the unlock sound.
    /// The current choice and ticks are left as they were, so no icon becomes selected as a result.
    /// </summary>
    public void buyAllIconsWithRealCash()
    {
        Debug.Log("bought all icons with real cash");
        // Loops over the flag array's own length rather than 2 to 29. This is why flags 0 and 1
        // become true and the achievement count can reach the full length.
        for (int n = 0; n < gameInfoController.control.boughtBaseIcon.Length; n++)
        {
            gameInfoController.control.boughtBaseIcon[n] = true;
        }
        // Null slots are skipped here, so gaps in locks are tolerated in this loop, unlike in the
        // per-icon handlers.
        for (int n = 0; n < locks.Length; n++)
        {
            if (locks[n] != null)
            {
                locks[n].SetActive(false);
            }
        }
        // Flags are saved before the achievement check and the sound.
        gameInfoController.control.Save();
        checkIfAllIconsAchivGot();
        // Plays through the same AudioSource as playClickSound, replacing its clip with the unlock
        // sound.
        audioController.control.GetComponent<AudioSource>().clip = audioController.control.unlockBaseSound;
        audioController.control.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Scratch counter used only by checkIfAllIconsAchivGot. It is reset to zero at the start of
    /// each call, so it carries nothing between calls.
    /// </summary>
    int ownedIcons;
    /// <summary>
    /// Counts the true flags across the whole boughtBaseIcon array, including 0 and 1. When the
    /// count equals the array length, it reports the achievement through Unity's Social API. The
    /// report is sent again on every later call while all flags stay true.
    /// </summary>
    void checkIfAllIconsAchivGot()
    {
        ownedIcons = 0;
        for (int n = 0; n < gameInfoController.control.boughtBaseIcon.Length; n++)
        {
            if (gameInfoController.control.boughtBaseIcon[n] == true)
            {
                ownedIcons += 1;
            }
            // ownedIcons can only reach Length on the last pass, so the report fires at most once
            // per call. With 30 entries all true, ownedIcons becomes 30 at n = 29.
            if (ownedIcons >= gameInfoController.control.boughtBaseIcon.Length)
            {
                // Progress 100.0 marks the achievement as complete. The empty callback discards
                // the success flag, so a failed report is neither retried nor logged.
                Social.ReportProgress("CgkInaK_wbMeEAIQBQ", 100.0, (bool success) =>
                {
                });
                // Logged right after the report request is made, whether or not the report later
                // succeeds.
                Debug.Log("all icons achiv got!");
            }
        }
    }
}
