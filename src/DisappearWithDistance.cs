using UnityEngine;

public class DisappearWithDistance : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Past z = 80 the velocity is zeroed every frame, which stops the object without removing
        // it.
        if (transform.position.z > 80.0f)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
