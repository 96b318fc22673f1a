using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ending screen: a fade chosen at Start from heatWon, then the scene reloads after endTimer or on
/// a button press.
/// </summary>
public class EndScript : MonoBehaviour
{
    public bool normalEnd;
    public bool bombEnd;

    public GameObject GratzGO;
    GameObject Jackie;
    GooseScript gooseScript;

    Animator anim;

    bool doThisOnce;

    public float endTimer = 3;


    // Start is called before the first frame update
    void Start()
    {
        Jackie = GameObject.Find("Jackie");
        GratzGO = GameObject.Find("Congradulations");

        gooseScript = Jackie.GetComponent<GooseScript>();

        anim = GetComponent<Animator>();

        // heatWon gives the blast ending; every other outcome gets the normal one.
        if (gooseScript.heatWon == false)
        {
            normalEnd = true;
        }
        else
        {
            bombEnd = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (doThisOnce == false)
        {
            GratzGO.GetComponent<AudioSource>().Play();
            doThisOnce = true;
        }

        if (normalEnd == true)
        {
            anim.SetBool("FadeInNormal", true);
            endTimer -= Time.deltaTime;
        }
        if(bombEnd == true)
        {
            endTimer -= Time.deltaTime;
            anim.SetBool("FadeInBlastZone", true);
        }
        // Reloading the active scene restarts the whole game. A press is needed, so a button still
        // held from before does not skip the ending.
        if (endTimer < 0 || Input.GetButtonDown("thebutton")) { SceneManager.LoadScene(SceneManager.GetActiveScene().name); }
    }
}
