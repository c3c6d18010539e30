/*
 * Holds the player's persistent profile and shared match flags in one scene-surviving singleton
 * that other code reaches through the static control field. Awake keeps the first instance,
 * restores the profile from a binary save file and sets graphics quality; Start shows the privacy
 * dialog and configures Photon. The methods come in pairs: each public sync or set method sends an
 * RPC, and the matching RPC method updates fields or finds scene objects by name and changes their
 * text, tint or sprite. Save and Load copy a fixed subset of fields to and from a PlayerData
 * object, and a binder limits which types the save file may produce.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class gameInfoController : MonoBehaviour
{

    public bool soomlaActive;

    /// <summary>
    /// Set by the first instance's Awake; any later instance sees it is not control and destroys
    /// itself.
    /// </summary>
    public static gameInfoController control;
    /// <summary>
    /// Defaults to true; the name, base colour and game-over methods choose the player 1 or player
    /// 2 path from this flag.
    /// </summary>
    public bool imHost = true;
    public bool twoPlayersIn;
    /// <summary>
    /// Reset to timeToRespawn on every client by syncTimerRPC.
    /// </summary>
    public float timer;
    public bool gameOver;
    public float timeToRespawn = 10f;

    public GameObject nameInput;
    /// <summary>
    /// Found by the object name GAME in Start, and found again inside each name and base RPC before
    /// use.
    /// </summary>
    public GameObject gamePlayControllerRef;

    public float playerGold;
    /// <summary>
    /// Indexed by setBaseColors as whichColor minus 5, so base choices 5 to 29 need at least 25
    /// entries here.
    /// </summary>
    public Sprite[] baseImgSprite;

    /// <summary>
    /// Persisted by Save and replaced wholesale by the saved array in Load, so after loading its
    /// length is whatever length was saved.
    /// </summary>
    public bool[] boughtBaseIcon;

    //PLAYER SCORES
    public int scoreP1;
    public int scoreP2;

    public int scoreP1TEMP;
    public int scoreP2TEMP;

    //RECORDING OF HOW MANY ALIVE UNITS THROUGH THE GAME
    public List<int> aliveUnitsRecordingP1;
    public List<int> aliveUnitsRecordingP2;

    //ACHIEVEMENT STUFF, NOT ACHIEVEMENTS! just stuff for achievements!
    public bool iWonGame;

    public bool playerSignedIn;
    //HELPING UPDATE FOR ACHIEVEMENTS!!!
    public bool builtAtLeastOneArtilleryFactory;
    public bool builtSomethingApartFromArtillery;
    public bool builtAtLeastOneJeepFactory;
    public bool builtSomethingApartFromJeep;

    public int numberOfGamesWon;
    public int numberOfGamesTotalPlayed;
    public bool isPlayingWithBot;
    public int askToRateTimer;
    public bool askedNotToRate;
    public bool achiv1000resReceived;
    public bool acceptedPrivacy;

    //END ACHIEVEMENT STUF!!!

    //SKIN STUFF
    public string playerNameTemp = string.Empty;

    
    public string player1Name = string.Empty;
    public string player2Name = string.Empty;
    /// <summary>
    /// Sent to the other clients by setBasesColors; 1 to 4 pick a tint, 5 to 29 pick a sprite, and
    /// any other value changes nothing.
    /// </summary>
    public int basePicked = 1;
    public bool autoSignIn = true;


	/// <summary>
	/// Resets the name, base choice and purchases in memory only, without calling Save; basePicked
	/// 0 matches no branch in setBaseColors.
	/// </summary>
	void clearSavedInfo(){

        playerNameTemp = string.Empty;
        basePicked = 0;

        for (int i = 0; i < boughtBaseIcon.Length; i++)
        {
            boughtBaseIcon[i] = false;
        }

    }

    void Awake()
    {

        // Only the first instance takes this branch; it survives scene loads, and the environment
        // variable is set before Load runs the BinaryFormatter.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
            //system env to prevent crash
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            Load();
        }
        else if (control != this)
        {
            // A later copy removes itself both locally and through Photon, leaving control
            // pointing at the first instance.
            Destroy(gameObject);
            PhotonNetwork.Destroy(gameObject);
        }
        

        // These settings run on every Awake whichever branch was taken; vSyncCount 1 waits for
        // each vertical blank, and the true argument of SetQualityLevel also applies the expensive
        // changes.
        QualitySettings.antiAliasing = 0;
        QualitySettings.shadowCascades = 0;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        QualitySettings.vSyncCount = 1;
        QualitySettings.SetQualityLevel(2, true);



    }

    // Use this for initialization
    void Start()
    {
        CheckPrivacyPolicyMessage();

        // With automatic scene sync, scenes loaded by the master client are loaded by the other
        // clients in the room too.
        PhotonNetwork.automaticallySyncScene = true;

        gamePlayControllerRef = GameObject.Find("GAME");

        // Photon sends up to twenty packets per second and runs serialization ten times per
        // second.
        PhotonNetwork.sendRate = 20;
        PhotonNetwork.sendRateOnSerialize = 10;

    }

    /// <summary>
    /// Shows a two-button dialog only while the policy is not accepted; OnDialogClose handles the
    /// answer.
    /// </summary>
    void CheckPrivacyPolicyMessage()
    {
        if (!acceptedPrivacy)
        {
            MobileNativeDialog dialog = new MobileNativeDialog("Privacy Policy", "By using our app, you agree to our Privacy Policy", "Got it", "Read Privacy Policy");
            dialog.OnComplete += OnDialogClose;
        }


    }

    void OnDialogClose(MNDialogResult result)
    {

        // YES is the first button and NO the second; choosing to read opens the policy page and
        // calls CheckPrivacyPolicyMessage again, so the dialog keeps coming back until accepted,
        // while any other result leaves acceptedPrivacy false without reopening it.
        switch (result)
        {
            case MNDialogResult.YES:
                acceptedPrivacy = true;
                // Saving right away persists the acceptance, so Load sets acceptedPrivacy and the
                // dialog is skipped on later starts.
                Save();
                break;
            case MNDialogResult.NO:
                Application.OpenURL("https://studio-site.example/privacy-policy/");
                CheckPrivacyPolicyMessage();
                break;
        }



    }
    
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

        if (stream.isWriting)
        {

        }

    }

    public void syncTimer()
    {

        PhotonView photonView = PhotonView.Get(this);
        // Targets All, so the caller runs syncTimerRPC too and every client resets to the same
        // respawn time.
        photonView.RPC("syncTimerRPC", PhotonTargets.All);

    }

    [PunRPC]
    public void syncTimerRPC()
    {

        timer = timeToRespawn;


    }

    public void syncTwoPlayesIn()
    {

        PhotonView photonView = PhotonView.Get(this);
        // Sent to All, so the sender also marks twoPlayersIn.
        photonView.RPC("syncTwoPlayesInRPC", PhotonTargets.All);

    }

    [PunRPC]
    public void syncTwoPlayesInRPC()
    {

        twoPlayersIn = true;
    }

    public void syncGameOver()
    {

        PhotonView photonView = PhotonView.Get(this);
        photonView.RPC("syncGameOverRPC", PhotonTargets.All);

    }

    [PunRPC]
    public void syncGameOverRPC()
    {

        gameOver = true;
        // Each client picks its own winGame argument: the host passes 1 and any other client
        // passes 2, so one RPC leads to a different call on each side.
        if (imHost) { gamePlayControllerRef.GetComponent<gamePlayController>().winGame(1); }
        if (!imHost) { gamePlayControllerRef.GetComponent<gamePlayController>().winGame(2); }

        

    }

    public void MENUclickJoin()
    {

        // Swaps the shared audio source's clip to the click sound and plays it, replacing whatever
        // clip it held.
        audioController.control.GetComponent<AudioSource>().clip = audioController.control.clickSound;
        audioController.control.GetComponent<AudioSource>().Play();
        // Scene index 1 is requested before Save runs; this object persists across the load
        // because Awake marked it DontDestroyOnLoad.
        Application.LoadLevel(1);

        Save();
    }

    public void setNames()
    {

        // The host's name is sent AllBuffered, so Photon replays it to players who join later; the
        // other player's name goes with All only to those already in the room.
        if (imHost)
        {
            PhotonView photonView = PhotonView.Get(this);
            photonView.RPC("setNamesP1RPC", PhotonTargets.AllBuffered, playerNameTemp);

        }

        if (!imHost)
        {
            PhotonView photonView = PhotonView.Get(this);
            photonView.RPC("setNamesP2RPC", PhotonTargets.All, playerNameTemp);

        }

    }

    [PunRPC]
    public void setNamesP1RPC(string namep1)
    {
            // Refreshes the cached GAME reference, then finds the label by its exact object name;
            // if no object is named p1 name, Find returns null and the text assignment throws.
            gamePlayControllerRef = GameObject.Find("GAME");

            GameObject text_p1Name;
            text_p1Name = GameObject.Find("p1 name");

            text_p1Name.GetComponent<Text>().text = namep1;
    }

    [PunRPC]
    public void setNamesP2RPC(string namep2)
    {
            // Same as setNamesP1RPC but for the label named p2 name.
            gamePlayControllerRef = GameObject.Find("GAME");

            GameObject text_p2Name;
            text_p2Name = GameObject.Find("p2 name");

            text_p2Name.GetComponent<Text>().text = namep2;
    }

    public void setBasesColors()
    {

        // Same split as setNames: player 1's choice is buffered for late joiners, player 2's is
        // not.
        if (imHost)
        {
            PhotonView photonView = PhotonView.Get(this);
            photonView.RPC("setBasesColorsP1", PhotonTargets.AllBuffered, basePicked);
        }

        if (!imHost)
        {
            PhotonView photonView = PhotonView.Get(this);
            photonView.RPC("setBasesColorsP2", PhotonTargets.All, basePicked);
        }


    }

    [PunRPC]
    public void setBasesColorsP1(int whichColor)
    {

        // The base is looked up by name on each receiving client, so every client colours its own
        // copy of p1Base.
        gamePlayControllerRef = GameObject.Find("GAME");
        GameObject p1base;
        p1base = GameObject.Find("p1Base");

        setBaseColors(p1base, whichColor);


    }

    [PunRPC]
    public void setBasesColorsP2(int whichColor)
    {
        gamePlayControllerRef = GameObject.Find("GAME");
        GameObject p2base;
        p2base = GameObject.Find("p2Base");

        setBaseColors(p2base, whichColor);

    }

    /// <summary>
    /// Choices 1 to 4 only change the tint and keep the current sprite; 5 to 29 swap in
    /// baseImgSprite[whichColor - 5] and reset the tint to opaque white so the sprite shows its own
    /// colours, for example 7 picks baseImgSprite[2]. A value with no branch leaves the base as it
    /// was.
    /// </summary>
    void setBaseColors(GameObject playerBase, int whichColor)
    {

        // Each tint passes 0 to 255 channel values through hexColor.
        if (whichColor == 1) { playerBase.GetComponent<SpriteRenderer>().color = hexColor(35, 31, 32, 255); }

        else if (whichColor == 2) { playerBase.GetComponent<SpriteRenderer>().color = hexColor(70, 121, 189, 255); }

        else if (whichColor == 3) { playerBase.GetComponent<SpriteRenderer>().color = hexColor(85, 187, 85, 255); }

        else if (whichColor == 4) { playerBase.GetComponent<SpriteRenderer>().color = hexColor(236, 34, 39, 255); }

        else if (whichColor == 5)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[0];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 6)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[1];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 7)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[2];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 8)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[3];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 9)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[4];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 10)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[5];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 11)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[6];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 12)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[7];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 13)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[8];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 14)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[9];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 15)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[10];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 16)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[11];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 17)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[12];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 18)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[13];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 19)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[14];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 20)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[15];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 21)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[16];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 22)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[17];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 23)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[18];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 24)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[19];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 25)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[20];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 26)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[21];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 27)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[22];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 28)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[23];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }
        else if (whichColor == 29)
        {
            playerBase.GetComponent<SpriteRenderer>().sprite = baseImgSprite[24];
            playerBase.GetComponent<SpriteRenderer>().color = hexColor(255, 255, 255, 255);
        }

    }

    /// <summary>
    /// Scales 0 to 255 channel values to Unity's 0 to 1 range, for example 70 becomes 70 / 255,
    /// about 0.2745; the Vector4 converts implicitly to the Color assigned in setBaseColors. Values
    /// above 255 give channels above 1.
    /// </summary>
    public static Vector4 hexColor(float r, float g, float b, float a)
    {
        return new Vector4((r / 255), (g / 255), (b / 255), (a / 255));
    }

    /// <summary>
    /// Writes only the profile fields copied into PlayerData; scores, match flags and gold are not
    /// saved. File.Create truncates any existing file, and the using block closes it after
    /// serializing.
    /// </summary>
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");

        PlayerData data = new PlayerData();
        data.playerNameTemp = playerNameTemp;
        data.basePicked = basePicked;
        // The array is shared by reference, and its contents are written at the moment Serialize
        // runs.
        data.boughtBaseIcon = boughtBaseIcon;
        data.autoSignIn = autoSignIn;
        data.numberOfGamesWon = numberOfGamesWon;
        data.numberOfGamesTotalPlayed = numberOfGamesTotalPlayed;
        data.askedNotToRate = askedNotToRate;
        data.achiv1000resReceived = achiv1000resReceived;
        data.acceptedPrivacy = acceptedPrivacy;
        
        using (file)
            bf.Serialize(file, data);

    }

    /// <summary>
    /// Does nothing when no save file exists, leaving the inspector defaults in place. Because of
    /// the binder, any type other than PlayerData or bool[] in the file makes Deserialize throw
    /// SerializationException out of Load.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerDataBinder();
            PlayerData data;
            using (FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open))
                data = (PlayerData)bf.Deserialize(file);

            // Fields are assigned only after deserialization succeeds, so a failed read leaves
            // every one of them unchanged.
            playerNameTemp = data.playerNameTemp;
            basePicked = data.basePicked;
            boughtBaseIcon = data.boughtBaseIcon;
            autoSignIn = data.autoSignIn;
            numberOfGamesWon = data.numberOfGamesWon;
            numberOfGamesTotalPlayed = data.numberOfGamesTotalPlayed;
            askedNotToRate = data.askedNotToRate;
            achiv1000resReceived = data.achiv1000resReceived;
            acceptedPrivacy = data.acceptedPrivacy;
            Debug.Log("LOADED SAVES");

        }
    }
}

// Only lets the save file resolve to the player data types.
sealed class PlayerDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Matches on the full type name only and ignores assemblyName.
        if (typeName == typeof(PlayerData).FullName) { return typeof(PlayerData); }
        if (typeName == typeof(bool[]).FullName) { return typeof(bool[]); }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

/// <summary>
/// Its fields mirror those copied in Save and Load, so adding one means updating both methods.
/// BinaryFormatter does not run field initializers when deserializing, so after Load the value of
/// autoSignIn comes from the file.
/// </summary>
[Serializable]
class PlayerData
{
    public string playerNameTemp;
    public int basePicked;

    public bool[] boughtBaseIcon;
    public int numberOfGamesWon;
    public int numberOfGamesTotalPlayed;
    public bool askedNotToRate;
    public bool achiv1000resReceived;
    public bool acceptedPrivacy;
    public bool autoSignIn = true; //DEFAULT TRUE


}
