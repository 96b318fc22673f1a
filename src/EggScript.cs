/*
 * Runs the hatching finale. Start keeps references to the event objects, hides them, disables the
 * neck script, stands the goose up, zooms the camera on the egg, hides the countdown and silences
 * music. Each frame two timers run down. When eggCrackingTimer expires, the result flags on
 * GooseScript pick which hatch plays, and foxWon is handled apart from the rest. When eventTimer
 * expires, the camera zooms out and GMScript is told to start the end event.
 */
using UnityEngine;

public class EggScript : MonoBehaviour
{
    public Animator cameraAnim;

    private GameObject Jackie;
    private GooseScript gooseScript;
    private GooseNeckScript gooseNeckScript;
    private MusicPlayerScript musicScript;

    private GameObject HotEvent;
    private GameObject ColdEvent;
    private GameObject FoxEvent;
    private GameObject BabyGooseEvent;
    private GameObject EndEvent;

    private GameObject EggGO;
    private GameObject Countdown;
    private GameObject MusicPlayer;

    private Animator anim;
    private Animator eggAnim;

    public float eggCrackingTimer;
    public float foxSpitTimer;
    public float eventTimer;

    bool doThisOnce;


    // Start is called before the first frame update
    void Start()
    {
        Jackie = GameObject.Find("Jackie");
        gooseScript = Jackie.GetComponent<GooseScript>();
        gooseNeckScript = Jackie.GetComponent<GooseNeckScript>();

        HotEvent = GameObject.Find("HotEvent");
        ColdEvent = GameObject.Find("ColdEvent");
        FoxEvent = GameObject.Find("FoxEvent");
        BabyGooseEvent = GameObject.Find("BabyGooseEvent");

        EggGO = GameObject.Find("Egg");

        Countdown = GameObject.Find("Countdown");

        MusicPlayer = GameObject.Find("MusicPlayer");
        musicScript = MusicPlayer.GetComponent<MusicPlayerScript>();

        anim = Jackie.GetComponent<Animator>();
        cameraAnim = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Animator>();

        eggAnim = EggGO.GetComponent<Animator>();





        // GameObject.Find returns only active objects, so the references above are gathered before
        // these objects are hidden. The later SetActive(true) calls rely on them.
        HotEvent.SetActive(false);
        ColdEvent.SetActive(false);
        FoxEvent.SetActive(false);
        BabyGooseEvent.SetActive(false);

        gooseNeckScript.enabled = false;

        anim.SetBool("Standing", true);

        cameraAnim.SetBool("EggZoomMain", true);

        Countdown.SetActive(false);

        musicScript.noMusic = true;

    }

    // Update is called once per frame
    void Update()
    {
        eggCrackingTimer -= Time.deltaTime;
        eventTimer -= Time.deltaTime;

        // Among the remaining flags, coldWon is checked first, then heatWon, then gooseWon. If
        // none is set, the egg only plays its cracking animation.
        if (eggCrackingTimer < 0 && gooseScript.foxWon == false)
        {
            eggAnim.SetBool("isCracking", true);
            if (gooseScript.coldWon == true)
            {
                // doThisOnce limits the music request to the first expired frame.
                // MusicPlayerScript starts its clip each time the flag is raised, so setting it
                // every frame would restart the track every frame.
                if (doThisOnce == false)
                {
                    musicScript.noMusic = false;
                    musicScript.lizardMusic = true;
                    doThisOnce = true;
                }
                ColdEvent.SetActive(true);
                eggAnim.SetBool("ColdWon", true);
            }
            else if (gooseScript.heatWon == true)
            {

                // No music request is made here, so the silence set in Start continues through the
                // hot hatch.
                HotEvent.SetActive(true);
                eggAnim.SetBool("HotWon", true);
            }
            else if (gooseScript.gooseWon == true)
            {
                if (doThisOnce == false)
                {
                    musicScript.noMusic = false;
                    musicScript.babyMusic = true;
                    doThisOnce = true;
                }
                BabyGooseEvent.SetActive(true);
                eggAnim.SetBool("GooseWon", true);
            }
        }

        if (eggCrackingTimer < 0 && gooseScript.foxWon == true)
        {
            if (doThisOnce == false)
            {
                // noMusic need not be cleared here: MusicPlayerScript clears it for foxHatches.
                musicScript.foxHatches = true;
                doThisOnce = true;
            }
            FoxEvent.SetActive(true);

            cameraAnim.SetBool("MoveToFox", true);

            // foxSpitTimer only counts once the egg has cracked with the fox winning.
            foxSpitTimer -= Time.deltaTime;

            if(foxSpitTimer < 0)
            {
                FoxEvent.GetComponentInChildren<Animator>().SetBool("FoxSpit", true);
            }
        }

        if (eventTimer < 0)
        {
            cameraAnim.SetBool("EndZoom", true);
            // Set on every frame after expiry; GMScript activates the end event only the first
            // time.
            GameObject.Find("GM").GetComponent<GMScript>().EndEventBool = true;

        }


    }
}
