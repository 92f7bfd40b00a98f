/*
 * Cuts the velocity of any ball that hits this object to a third, for example from 9 to 3.
 */
using UnityEngine;

public class BallStopper : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<KickableBall>() != null)
        {
            collision.gameObject.GetComponent<Rigidbody>().velocity /= 3.0f;
        }
    }
}
