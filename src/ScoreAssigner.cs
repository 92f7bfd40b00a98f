/*
 * Reports this object's score to GameManager whenever a ball touches it, by collision or by
 * trigger. GameManager keeps only the highest value per ball, so touching several zones counts the
 * best one.
 */
using UnityEngine;

public class ScoreAssigner : MonoBehaviour {
    public int score = 1;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<KickableBall>() != null)
        {
            FindObjectOfType<GameManager>().TryAssignScore(score);
            Debug.Log("Assign of score " + score);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<KickableBall>() != null)
        {
            FindObjectOfType<GameManager>().TryAssignScore(score);
            Debug.Log("Assign of score " + score);
        }
    }
}
