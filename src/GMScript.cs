/*
 * Drives the game's schedule. countdownTimer runs down each frame. timers() raises an event flag
 * whenever the countdown is inside a three-second window just below FoxTime, DoorTime or zero.
 * eventTriggers() then activates the matching event object once. EndEventBool is raised from
 * outside, by EggScript.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GMScript : MonoBehaviour
{

    public float countdownTimer;
    GameObject JackieGO;

    bool FoxEventHasTriggered;
    bool DoorEventHasTriggered;
    bool EggEventHasTriggered;
    bool EndEventHasTriggered;

    public bool FoxEventBool;
    public bool DoorEventBool;
    public bool EndEventBool;
    public bool EggEventBool;

    public float FoxTime;
    public float DoorTime;
    public float EggTime;

    public GameObject FoxEventGO;
    public GameObject DoorEventGO;
    public GameObject EggEventGO;
    public GameObject EndEventGO;

    // Start is called before the first frame update
    void Start()
    {
        JackieGO = GameObject.Find("Jackie");
    }

    // Update is called once per frame
    void Update()
    {
        countdownTimer -= Time.deltaTime;

        timers();
        // Runs after timers(), so a flag raised this frame activates its event on the same frame.
        eventTriggers();
    }

    void eventTriggers()
    {
        if (FoxEventBool == true && FoxEventHasTriggered == false)
        {
            FoxEventGO.SetActive(true);
            // The HasTriggered guard matters because events deactivate themselves when done while
            // their flag stays true; without it they would be switched straight back on.
            FoxEventHasTriggered = true;
        }
        if (DoorEventBool == true && DoorEventHasTriggered == false)
        {
            DoorEventGO.SetActive(true);
            DoorEventHasTriggered = true;
        }
        if (EggEventBool == true && EggEventHasTriggered == false)
        {
            EggEventGO.SetActive(true);
            EggEventHasTriggered = true;
        }
        if (EndEventBool == true && EndEventHasTriggered == false)
        {
            EndEventGO.SetActive(true);
            EndEventHasTriggered = true;
        }
    }

    void timers()
    {
        // With FoxTime 60, the flag is raised while the countdown is strictly between 57 and 60.
        if (countdownTimer < FoxTime && countdownTimer > FoxTime-3)
        {
            FoxEventBool = true;
        }
        if (countdownTimer < DoorTime && countdownTimer > DoorTime-3)
        {
            DoorEventBool = true;
        }
        if (countdownTimer < 0 && countdownTimer > -3)
        {
            EggEventBool = true;
        }
    }


}
