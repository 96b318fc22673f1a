/*
 * Runs the title screen. Start requests idle music. A button press activates the goose, game
 * manager and countdown, plays the start animation and starts startTimer; when that runs out, the
 * title object deactivates itself. Holding C shows the credits, and a button press dismisses them
 * without starting the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScript : MonoBehaviour
{

    public GameObject Jackie = null;
    public GameObject GM = null;
    public GameObject Countdown = null;
    public GameObject MusicPlayer = null;

    public float startTimer;

    Animator anim;

    bool starting;
    MusicPlayerScript MusicScript;

    public GameObject Credits;
    bool showingCredits;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();

        MusicPlayer = GameObject.Find("MusicPlayer");
        MusicScript = MusicPlayer.GetComponent<MusicPlayerScript>();
        MusicScript.idleMusic = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The credits check below runs after this one, so the press that closes the credits fails
        // this test and does not also start the game.
        if (Input.GetButtonDown("thebutton") && !showingCredits)
        {
            Jackie.SetActive(true);
            GM.SetActive(true);
            Countdown.SetActive(true);

            anim.SetBool("starting", true);

            starting = true;
        }

        if (Input.GetKey(KeyCode.C))
        {
            showingCredits = true;
            Credits.SetActive(true);
        }

        if(showingCredits && Input.GetButtonDown("thebutton"))
        {
            Credits.SetActive(false);
            showingCredits = false;
        }

        // startTimer counts down only after a start press.
        if (starting == true) { startTimer -= Time.deltaTime; }

        if (startTimer < 0)
        {
            gameObject.SetActive(false);
        }
    }
}
