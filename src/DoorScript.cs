/*
 * Runs the door event: holding the button pushes a foot to shut a door, then holding on grips it
 * while the egg warms, and letting go slides the foot back. doorShutValue is the progress counter
 * for the whole event. It rises by one per held frame and never falls, so its thresholds of 150,
 * 170, 200 and 400 mark the stages in frames. While the door is open the egg loses windChill each
 * frame, and past 400 the door breaks and flies off. The event switches off its own GameObject and
 * requests idle music when the foot returns to its starting x, or when endTimer runs out after the
 * break.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorScript : MonoBehaviour
{
    public float doorShutValue;
    public float windChill;

    private GooseScript gooseScript;
    private MusicPlayerScript musicScript;
    private float initEggTemp;

    public bool doorClosed;
    public bool doorGone;
    //GOs
    private GameObject doorOpenedGo;
    private GameObject doorClosedGo;
    private GameObject footGo;
    private GameObject handleGo;
    private GameObject windGo;
    private GameObject musicPlayer;
    private GameObject windSound;
    private GameObject doorOpenSound;
    private GameObject doorSlamSound;
    private GameObject doorBreakSound;
    //Animations
    public bool isGripping;
    private Animator anim;
    public float heatModifier = 0.05f;
    public float footSpeed = 0.002f;
    public float endTimer = 5;
    private float footMinPos;
    private const float maxFootValue = 150;
    // Start is called before the first frame update
    void Start()
    {
        gooseScript = GameObject.Find("Jackie").GetComponent<GooseScript>();
        // Baseline for the heat formula below, read once so that warming is measured from the egg
        // temperature at the start of the event.
        initEggTemp = gooseScript.eggTemp;

        doorOpenedGo = GameObject.Find("doorOpened");
        doorClosedGo = GameObject.Find("doorClosed");
        footGo = GameObject.Find("Foot");
        handleGo = GameObject.Find("doorHandle");
        windGo = GameObject.Find("Wind");
        musicPlayer = GameObject.Find("MusicPlayer");
        musicScript = musicPlayer.GetComponent<MusicPlayerScript>();


        windSound = GameObject.Find("WindSound");
        windSound.GetComponent<AudioSource>().Play();

        doorOpenSound = GameObject.Find("DoorOpenSound");
        doorOpenSound.GetComponent<AudioSource>().Play();

        doorSlamSound = GameObject.Find("DoorSlamSound");

        doorBreakSound = GameObject.Find("DoorBreakSound");

        // The foot's starting x, which the return-to-start and post-break slide-back checks
        // compare against.
        footMinPos = footGo.transform.position.x;

        anim = footGo.gameObject.GetComponent<Animator>();

        // Silences music for the event; MusicPlayerScript stops playback every frame while this
        // flag is set.
        musicScript.noMusic = true;

    }

    // Update is called once per frame
    void Update()
    {
        //If door gets closed
        if (Input.GetButton("thebutton") && doorClosed == false && doorGone == false)
        {
            doorShutValue++;

            if(doorShutValue < maxFootValue)
            {
                // The step grows with the counter, so the foot speeds up: with footSpeed 0.002 it
                // moves 0.2 units on the frame the counter reaches 100. At exactly 150 neither
                // branch runs.
                footGo.transform.position = new Vector3(footGo.transform.position.x + doorShutValue * footSpeed, footGo.transform.position.y, footGo.transform.position.z);
            }
            else if(doorShutValue > maxFootValue)
            {
                isGripping = true;
                footGo.transform.position = new Vector3(footGo.transform.position.x, footGo.transform.position.y, footGo.transform.position.z);
            }


            if (doorShutValue > 170)
            {
                isGripping = true;
                doorClosed = true;

                doorSlamSound.GetComponent<AudioSource>().Play();

                // Runs only on the frame the door shuts, because doorClosed blocks this branch
                // afterwards. At 171 with footSpeed 0.002 the foot jumps back by 7.342 units.
                footGo.transform.position = new Vector3(footGo.transform.position.x + -7 + doorShutValue * footSpeed * -1, footGo.transform.position.y, footGo.transform.position.z);
            }
        }
        else if (doorClosed == false)
        {
            // Runs every frame the button is up while the door is open, and after it is blown away.
            gooseScript.eggTemp -= windChill;
        }

        //if door has been closed
        if (doorClosed == true && doorGone == false)
        {
            windSound.GetComponent<AudioSource>().Stop();

            // The foot is back at or left of its start, so the closing is over: idle music is
            // requested and the whole event switches itself off.
            if (footGo.transform.position.x <= footMinPos)
            {
                musicScript.idleMusic = true;
                gameObject.SetActive(false);
            }
            else if (Input.GetButton("thebutton") == false)
            {
                isGripping = false;
                // Releasing the button slides the foot back by doorShutValue * footSpeed per
                // frame. The step stays fixed while released, because the counter only rises while
                // the button is held.
                footGo.transform.position = new Vector3(footGo.transform.position.x + doorShutValue * footSpeed * -1, footGo.transform.position.y, footGo.transform.position.z);
            }

            if (Input.GetButton("thebutton") == true)
            {
                doorShutValue++;
                isGripping = true;
            }
        }

        if (doorShutValue> 200 && doorGone == false)
        {
            // Overwrites rather than adds: at 250 with heatModifier 0.05 the egg sits 2.5 above
            // its starting temperature, and each further held frame adds 0.05.
            gooseScript.eggTemp = initEggTemp + ((doorShutValue-200) * heatModifier);
        }
        //Animations
        if (doorClosed == false)
        {
            doorOpenedGo.GetComponent<SpriteRenderer>().enabled = true;
            doorClosedGo.GetComponent<SpriteRenderer>().enabled = false;

            handleGo.GetComponent<SpriteRenderer>().enabled = true;

            windGo.GetComponent<Animator>().SetBool("doorOpen", true);

        }
        else
        {
            doorOpenedGo.GetComponent<SpriteRenderer>().enabled = false;
            doorClosedGo.GetComponent<SpriteRenderer>().enabled = true;

            handleGo.GetComponent<SpriteRenderer>().enabled = false;

            windGo.GetComponent<Animator>().SetBool("doorOpen", false);
        }

        // The counter never falls, so this block repeats on every frame after the break. Together
        // with the open-door branch above, it removes windChill twice per frame from then on.
        if(doorShutValue > 400)
        {
            // Checked before doorGone is set, so the break sound plays only on the first frame.
            if (doorGone == false) { doorBreakSound.GetComponent<AudioSource>().Play(); }
            doorGone = true;
            doorClosed = false;

            doorOpenedGo.GetComponent<doorOpenScript>().doorFlying = true;

            endTimer -= Time.deltaTime;

            gooseScript.eggTemp -= windChill;

            if(footGo.transform.position.x > footMinPos)
            {
                isGripping = false;
                footGo.transform.position = new Vector3(footGo.transform.position.x + doorShutValue * footSpeed * -1, footGo.transform.position.y, footGo.transform.position.z);
            }
        }
        anim.SetBool("isGripping", isGripping);
        // With endTimer starting at 5, about five seconds after the break the event hands back to
        // idle music and deactivates itself.
        if (endTimer < 0) { musicScript.idleMusic = true; gameObject.SetActive(false); }
    }
}
