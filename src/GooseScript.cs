using UnityEngine;

/// <summary>
/// Jackie on her egg: holds the egg's temperature, decides each frame which hatch outcome it gives,
/// and shows the honk.
/// </summary>
public class GooseScript : MonoBehaviour
{
    public float eggTemp;
    public float idealTemp;
    // How far eggTemp may drift from idealTemp and still hatch a gosling.
    public float tempTolerance;

    public bool isHonking;

    // foxWon is set by FoxScript; the other three follow eggTemp.
    public bool foxWon;
    public bool coldWon;
    public bool heatWon;
    public bool gooseWon;

    Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        coldWon = eggTemp < idealTemp - tempTolerance;
        heatWon = eggTemp > idealTemp + tempTolerance;
        gooseWon = coldWon == false && heatWon == false;

        anim.SetBool("isHonking", isHonking);
    }
}
