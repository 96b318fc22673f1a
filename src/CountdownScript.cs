using UnityEngine;
using TMPro;

/// <summary>
/// Shows the remaining time as mm:ss, counting down from a copy of GMScript's countdownTimer taken
/// at Start.
/// </summary>
public class CountdownScript : MonoBehaviour
{
    float countdownTimer;
    TextMeshProUGUI TextPro;

    // Start is called before the first frame update
    void Start()
    {
        // The value is copied once; after this the two timers only stay in step because both
        // subtract deltaTime each frame.
        countdownTimer = GameObject.Find("GM").GetComponent<GMScript>().countdownTimer;
        TextPro = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        countdownTimer -= Time.deltaTime;

        string minutes, seconds;

        minutes = Mathf.Floor(countdownTimer / 60).ToString("00");
        // Below zero, % yields negative seconds, so 90.4 shows "01:30" but -5 shows "-01:-05".
        seconds = Mathf.Floor(countdownTimer % 60).ToString("00");

        TextPro.text = string.Format("{0}:{1}", minutes, seconds );

    }
}
