/*
 * Runs the penalty cycle. It waits for the tracked player's feet. Then each frame it either counts
 * down a kicked ball's lifetime, watches a resting ball for a kick, or spawns a new ball at
 * PenaltyPosition once both feet are behind the line. The current ball is child 0 of this object,
 * which all three branches read. GameManager starts a match by setting NumOfPenalties and is told
 * through PenaltyFinished when each ball expires.
 */
using ValriTo.BeldaRix.LittleBoots.Avateering.Collisions;
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BallGenerator : MonoBehaviour
{
    public GameObject GameBall;
    public Vector3 PenaltyPosition;
    public string[] FeetObjNames;
    public float BallLifeTimeSeconds;
    public float BallLifeTimeInZmeters;
    private GameObject[] m_feetObjects;
    /// <summary>
    /// Set before the search coroutine's first yield, so Update starts only one search and skips
    /// the penalty logic until the feet are found.
    /// </summary>
    private bool m_searchingFeet;
    private float m_currentBallLifeTime;

    /// <summary>
    /// Spawning only happens while this is above zero, so GameManager's -1 keeps the generator
    /// idle.
    /// </summary>
    public int NumOfPenalties = 10;

    // Use this for initialization
    void Start()
    {
        m_feetObjects = new GameObject[0];
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_searchingFeet) //Forse brutto perché non conosco ancora il giocatore
            if (m_feetObjects.Length == 0 || m_feetObjects[0] == null)
            {
                StartCoroutine("WaitForPlayerCreation");
            }
        if (!m_searchingFeet) //Lo stesso discorso di sopra (l'if potrebbe essere evitato a patto di mettere in sequenza le coroutine)
        {

            if (m_currentBallLifeTime > 0)
            {
                m_currentBallLifeTime -= Time.deltaTime;
                // Passing BallLifeTimeInZmeters in local z ends the penalty at once instead of
                // waiting out the timer.
                if (transform.GetChild(0).localPosition.z > BallLifeTimeInZmeters) // Se è stata molto colpita
                    m_currentBallLifeTime = -1;

                if (m_currentBallLifeTime <= 0)
                {
                    // Destroy completes at the end of the frame, so the next Update finds no child
                    // and reaches the spawning branch.
                    Destroy(transform.GetChild(0).gameObject);
                    FindObjectOfType<GameManager>().PenaltyFinished();
                }
            }
            else if (transform.childCount > 0)
            {
                // Moving more than 0.3 units from the spot counts as a kick even without a foot
                // contact.
                if ((transform.GetChild(0).transform.position - PenaltyPosition).magnitude > 0.3f)
                    transform.GetChild(0).GetComponent<KickableBall>().Kicked = true;
                if (transform.GetChild(0).GetComponent<KickableBall>().Kicked)
                    m_currentBallLifeTime = BallLifeTimeSeconds;
            }
            else
            {
                bool footOverLine = false;
                foreach (GameObject foot in m_feetObjects)
                {
                    // For example, with the spot at z = 11, a foot at z = 10.7 is over the line
                    // and blocks the next ball.
                    if (foot.transform.position.z > PenaltyPosition.z - 0.4f)
                        footOverLine = true;
                }
                if (footOverLine && NumOfPenalties > 0)
                    FindObjectOfType<ScoreboardManager>().SetErrorString();
                if (!footOverLine && NumOfPenalties > 0)
                {
                    FindObjectOfType<GameManager>().ClearScoreBoardErrorString();
                    GenerateBall();
                }
            }
        }

        // Debug key: this ball is not parented here, so the penalty cycle ignores it.
        if (Input.GetKeyDown(KeyCode.B))
            Instantiate(GameBall);
    }

    /// <summary>
    /// Spawns the ball at the spot as child 0, hands it the foot names, plays the spawn sound, uses
    /// up one penalty and resets the goalkeeper's pose if one exists.
    /// </summary>
    private void GenerateBall()
    {
        GameObject newBall = Instantiate(GameBall);

        newBall.transform.SetParent(this.transform, false);
        newBall.transform.position = PenaltyPosition;
        newBall.GetComponent<KickableBall>().FeetObjNames = FeetObjNames;
        GetComponent<AudioSource>().Play();

        NumOfPenalties--;

        GoalKeeper2 goalKeeper = FindObjectOfType<GoalKeeper2>();
        if (goalKeeper != null)
            goalKeeper.ResetPose();
    }

    /// <summary>
    /// Waits for VR to be ready, then removes the rigidbodies from the character controller and the
    /// hands and freezes the foot rigidbodies, so only the feet take part in ball physics and they
    /// are not pushed themselves.
    /// </summary>
    IEnumerator WaitForPlayerCreation()
    {
        m_searchingFeet = true;
        List<GameObject> foundFeets = new List<GameObject>();
        IroomPlayerController player = FindObjectOfType<IroomPlayerController>();
        while (!player.IsVrReady)
        {
            yield return new WaitForSeconds(0.22f);
        }
        yield return new WaitForSeconds(0.1f);// Remove physic for feets, hands and other parts that are not relevant for playing

        Destroy(player.CharController.GetComponent<Rigidbody>());

        Destroy(player.MainAvatar.BodyRootJoint.GetAvatarLeftHandCollider().GetComponent<Rigidbody>());
        Destroy(player.MainAvatar.BodyRootJoint.GetAvatarRightHandCollider().GetComponent<Rigidbody>());
        player.MainAvatar.BodyRootJoint.GetAvatarLeftFootCollider().GetComponent<Rigidbody>().constraints =
            RigidbodyConstraints.FreezeAll;
        player.MainAvatar.BodyRootJoint.GetAvatarRightFootCollider().GetComponent<Rigidbody>().constraints =
            RigidbodyConstraints.FreezeAll;

        yield return new WaitForSeconds(0.1f);
        player.MainAvatar.BodyRootJoint.GetAvatarLeftFootCollider().isTrigger = false; // We don't want to have triggers in foots
        player.MainAvatar.BodyRootJoint.GetAvatarRightFootCollider().isTrigger = false;

        foundFeets.Add(player.MainAvatar.BodyRootJoint.GetAvatarLeftFootCollider().gameObject);
        foundFeets.Add(player.MainAvatar.BodyRootJoint.GetAvatarRightFootCollider().gameObject);

        m_feetObjects = foundFeets.ToArray();
        m_searchingFeet = false;
        yield break;
    }

    internal void ResetBall()
    {
        // Epsilon keeps the countdown branch active, so the next Update subtracts deltaTime,
        // destroys the ball and reports PenaltyFinished as for an expired ball.
        if (m_currentBallLifeTime > 0)
            m_currentBallLifeTime = float.Epsilon; // when approaching this parameter the ball will be automatically destroyed
        else if (transform.childCount > 0)
        {
            transform.GetChild(0).transform.position = PenaltyPosition;
            transform.GetChild(0).GetComponent<KickableBall>().Kicked = false;
        }
    }
}
