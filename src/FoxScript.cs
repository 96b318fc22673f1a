/*
 * Runs the fox-at-the-window event as a race between two timers. Holding the button honks at the
 * fox and drains foxHealthTimer. Letting go while the fox is still there warms the egg by heatUp
 * per frame and drains foxEatTimer. If foxHealthTimer reaches zero the fox leaves; if foxEatTimer
 * does, the fox jumps, foxWon is set on GooseScript and the egg is hidden. Once the fox has left,
 * endTimer runs down, then idle music is requested and the event deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoxScript : MonoBehaviour
{
    public bool gooseSquaking;
    public float foxHealthTimer;
    public bool foxLeft;
    public float heatUp;
    public float foxEatTimer;
    public float endTimer;
    public float honkDuration;
    public List <AudioClip> honks;

    //Gos 
    public GameObject fox;
    public GameObject jackie;
    public GameObject eggGo;

    private GameObject MusicPlayer;
    private GameObject HonkSound;
    private AudioSource HonkSoundSource;
    GooseScript jackieScript;

    //animations
    Animator anim;
    /// <summary>
    /// Starts at zero, so the first press honks at once.
    /// </summary>
    float honkTimer;
    // Start is called before the first frame update
    void Start()
    {
        fox = GameObject.Find("windowfox");
        jackie = GameObject.Find("Jackie");
        eggGo = GameObject.Find("Egg");
        MusicPlayer = GameObject.Find("MusicPlayer");
        HonkSound = GameObject.Find("HonkSound");
        HonkSoundSource = HonkSound.GetComponent<AudioSource>();

        jackieScript = jackie.GetComponent<GooseScript>();
        anim = fox.GetComponent<Animator>();

        MusicPlayer.GetComponent<MusicPlayerScript>().foxAppears = true;
    }

    // Update is called once per frame
    void Update()
    {
        honkTimer -= Time.deltaTime;

        if (Input.GetButton("thebutton"))
        {
            foxHealthTimer -= Time.deltaTime;
            jackieScript.isHonking = true;

            gooseSquaking = true;

            if (honkTimer < 0)
            {
                // The integer overload excludes the upper bound and picks 0 to 3, so honks must
                // hold at least four clips.
                var honkClip = Random.Range(0, 4);

                HonkSoundSource.clip = honks[honkClip];
                HonkSoundSource.Play();

                // Later honks wait honkDuration seconds while the button stays held.
                honkTimer = honkDuration;
            }


        }
        else if (foxLeft == false)
        {
            jackieScript.eggTemp += heatUp;
            foxEatTimer -= Time.deltaTime;
            jackieScript.isHonking = false;
            

            gooseSquaking = false;
        }

        if(foxHealthTimer <= 0)
        {
            anim.SetBool("FoxLeaves", true);
            foxLeft = true;
        }

        if(foxEatTimer <= 0)
        {
            anim.SetBool("FoxJump", true);
            jackieScript.foxWon = true;

            eggGo.GetComponent<SpriteRenderer>().enabled = false;

            foxLeft = true;
        }

        if(foxLeft == true)
        {
            endTimer -= Time.deltaTime;
            // Runs after the button branch, so the honk flag ends up false even if the button is
            // still held after the fox is gone.
            jackieScript.isHonking = false;

            if (endTimer <= 0){ MusicPlayer.GetComponent<MusicPlayerScript>().idleMusic = true; gameObject.SetActive(false); }
        }
    }
}
