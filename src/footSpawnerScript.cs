using UnityEngine;

/// <summary>
/// Attaches one leg to this object once it passes x 3.69 and removes the object once it drops below
/// hackyXPos.
/// </summary>
public class footSpawnerScript : MonoBehaviour
{
    public GameObject legGO;
    public float hackyXValue;
    public float hackyYValue;
    public float hackyXPos;

    bool hasSpawned;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x > 3.69f && !hasSpawned)
        {
            // The leg is a child, so it moves with this object and is destroyed along with it.
            GameObject leg = Instantiate(legGO, transform);
            leg.transform.position = new Vector3(hackyXValue, transform.position.y + hackyYValue, transform.position.z);
            hasSpawned = true;
        }

        if(transform.position.x < hackyXPos)
        {
            Destroy(gameObject);
        }

    }
}
