using UnityEngine;

/// <summary>
/// The open door: once DoorScript sets doorFlying it flies off, moving away each frame.
/// </summary>
public class doorOpenScript : MonoBehaviour
{
    public bool doorFlying;
    public float flySpeed;

    // Update is called once per frame
    void Update()
    {
        if (doorFlying == true)
        {
            transform.position = new Vector3(transform.position.x + flySpeed * Time.deltaTime, transform.position.y, transform.position.z);
        }
    }
}
