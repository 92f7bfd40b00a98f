/*
 * Plays this object's sound when a ball hits it or enters its trigger, so it works with a solid
 * collider or a trigger collider.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CrowdReactioner : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
		
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<KickableBall>() != null)
        {
            PlaySound();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<KickableBall>() != null)
        {
            PlaySound();
        }
    }

    private void PlaySound()
    {
        AudioSource ownedSource = GetComponent<AudioSource>();
        // Skips playing while the clip is still running, so repeated contacts do not restart it.
        if (!ownedSource.isPlaying)
            ownedSource.Play();
    }
}
