/*
 * Turns a foot contact into a kick. Once VR is ready, it records each foot's position with a
 * timestamp every physics step. The first foot collision on an unkicked ball starts KickTheBall,
 * which estimates the foot's velocity from that history and applies six impulses 0.02 s apart,
 * shaped by where the foot struck. A sideways effect force set during the kick is then applied and
 * damped each physics step.
 */
using ValriTo.BeldaRix.LittleBoots.Avateering.Collisions;
using ValriTo.BeldaRix.LittleBoots.VR.PlayerController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(SphereCollider))]
public class KickableBall : MonoBehaviour
{
    /// <summary>
    /// Lowest z force a kick can have, so every kick impulse pushes the ball forward along z.
    /// </summary>
    private const float MinZforce = 1.533f;

    public string[] FeetObjNames;
    public float FootSpeedDeterminationTime = 0.3f; // in seconds
    public float KickStrengthDeterminationConstant = 2.0f;
    public float EffectStrenghtDeterminationConstant = 1.0f;
    public float EffectForceDamp = 0.98f;
    public float RaiseBallDeterminationConstant = 1.0f;
    public float RaiseBallAdditionalConstant = 0.1f;
    public AudioClip BouncingSound;

    private GameObject[] m_feetObjects;
    private Rigidbody m_rigidBody;
    /// <summary>
    /// For each foot, samples of position in xyz and Time.time in w; KickTheBall treats index 0 as
    /// the newest sample.
    /// </summary>
    private DataHistoryList<Vector4>[] m_feetHistoricalPositions;
    /// <summary>
    /// Impulse reapplied every physics step and multiplied by EffectForceDamp each time; for
    /// example, 0.98 leaves about 82% after 10 steps.
    /// </summary>
    private Vector3 m_actualEffectForce;

    private bool m_searchingFeet;

    public bool Kicked { get; internal set; }

    void Awake()
    {
        m_feetObjects = new GameObject[0];
        m_rigidBody = GetComponent<Rigidbody>();
        GetComponent<AudioSource>().clip = BouncingSound;
        Kicked = false;
    }



    // Use this for initialization
    void Start()
    {
    }


    void OnDestroy()
    {
        StopAllCoroutines();
    }


    void FixedUpdate()
    {
        if (!m_searchingFeet) //Forse brutto perché non conosco ancora il giocatore
            if (m_feetObjects.Length == 0 || m_feetObjects[0] == null)
            {
                StartCoroutine("WaitForPlayerCreation");
                return;
            }

        if (!m_searchingFeet) //Lo stesso discorso di sopra (l'if potrebbe essere evitato a patto di mettere in sequenza le coroutine)
        {
            for (int i = 0; i < m_feetObjects.Length; i++)
                m_feetHistoricalPositions[i].PushNewValue(new Vector4(m_feetObjects[i].transform.position.x,
                                                                      m_feetObjects[i].transform.position.y,
                                                                      m_feetObjects[i].transform.position.z, 
                                                                      Time.time));


            //Se c'è una forza residua dal kick - ovvero la racchettata - la dobbiamo applicare
            if (m_actualEffectForce.magnitude > 0)
            {
                m_rigidBody.AddForce(m_actualEffectForce, ForceMode.Impulse);
                m_actualEffectForce *= EffectForceDamp;
            }
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (!Kicked)
        {
            foreach (GameObject foot in m_feetObjects)
            {
                if (collision.collider.gameObject.GetInstanceID() == foot.GetInstanceID())
                {
                    // Kicked is set before KickTheBall's first yield, so later foot contacts
                    // during the kick do not start another one.
                    StartCoroutine(KickTheBall(collision));
                }
            }
        }
        // The bounce sound plays for any contact above 0.01 relative speed, whether from a foot or
        // not.
        if (collision.relativeVelocity.magnitude > 0.01f)
            GetComponent<AudioSource>().Play();
    }

    IEnumerator WaitForPlayerCreation()
    {
        m_searchingFeet = true;
        IroomPlayerController player = FindObjectOfType<IroomPlayerController>();
        while (!player.IsVrReady)
        {
            yield return new WaitForSeconds(0.22f);
        }
        List<GameObject> foundFeets = new List<GameObject>();
        foundFeets.Add(player.MainAvatar.BodyRootJoint.GetAvatarLeftFootCollider().gameObject);
        foundFeets.Add(player.MainAvatar.BodyRootJoint.GetAvatarRightFootCollider().gameObject);

        m_feetObjects = foundFeets.ToArray();
        m_feetHistoricalPositions = new DataHistoryList<Vector4>[foundFeets.Count];
        for (int i = 0; i < foundFeets.Count; i++)
            m_feetHistoricalPositions[i] = new DataHistoryList<Vector4>(Mathf.CeilToInt(FootSpeedDeterminationTime / 0.008333334f)); //We receive data at 120Hz
        m_searchingFeet = false;
        yield break;
    }

    private IEnumerator KickTheBall(Collision collision)
    {
        Kicked = true;

        //Identificazione del piede e del piede-index-per-il-buffer
        GameObject footGameObject = null;
        int footGameObjectIdx = 0;
        foreach (GameObject foot in m_feetObjects)
        {
            if (foot.GetInstanceID() == collision.collider.gameObject.GetInstanceID())
            {
                footGameObject = foot;
                break;
            }
            footGameObjectIdx++;
        }

        //Determiniamo il punto d'impatto (un punto di contatto sarebbe troppo aleatorio e non ha senso)
        Vector3 impactPoint = Vector3.zero;
        foreach (ContactPoint contactPoint in collision.contacts)
            impactPoint += contactPoint.point;
        impactPoint /= collision.contacts.Length;

        // The lowest contact point shows how low on the ball the foot struck.
        Vector3 lowestImpactPoint = new Vector3(0, 100000, 0);
        foreach (ContactPoint contactPoint in collision.contacts)
        {
            if (contactPoint.point.y < lowestImpactPoint.y)
                lowestImpactPoint = contactPoint.point;
        }

        //Traduzione nello spazio logico della palla per poter "ragionare" senza considerare mondo esterno e dimensioni della palla
        Vector3 lowestBallLocalImpactPoint = transform.InverseTransformPoint(lowestImpactPoint);

        Vector3 footLocalImpactPoint = footGameObject.transform.InverseTransformPoint(impactPoint);
        BoxCollider footCollider = footGameObject.GetComponent<BoxCollider>();

        for (int i = 0; i < 6; i++) //Loop di avvenuto impatto, forza il piede
        {
            int rightIndex = 0;
            // Finds the first sample more than FootSpeedDeterminationTime older than the newest;
            // if there is none, the oldest stored sample is used.
            for (; rightIndex < m_feetHistoricalPositions[footGameObjectIdx].Count; rightIndex++)
                if (m_feetHistoricalPositions[footGameObjectIdx][0].w - m_feetHistoricalPositions[footGameObjectIdx][rightIndex].w > FootSpeedDeterminationTime)
                    break;
            //Questo evita il caso che la collisione arrivi mentre i dati sono ancora in popolamento
            if (rightIndex >= m_feetHistoricalPositions[footGameObjectIdx].Count) //Tipicamente per la prima kickata
                rightIndex = m_feetHistoricalPositions[footGameObjectIdx].Count - 1;

            Vector4 footSpeedCond = m_feetHistoricalPositions[footGameObjectIdx][0] - m_feetHistoricalPositions[footGameObjectIdx][rightIndex];

            // Displacement divided by elapsed time; for example, 0.6 units in z over 0.3 s gives 2
            // per second.
            Vector3 footSpeed = new Vector3(footSpeedCond.x, footSpeedCond.y, footSpeedCond.z) / footSpeedCond.w;
            // Equals KickStrengthDeterminationConstant times footSpeed, scaled by the cosine
            // between the foot's direction and the direction from the impact point to the ball
            // centre, so a glancing hit transfers less.
            Vector3 finalForce = footSpeed.magnitude * KickStrengthDeterminationConstant * Vector3.Dot(footSpeed.normalized, (transform.position - impactPoint).normalized) * footSpeed.normalized;

            // Clamps z from below at MinZforce and y at zero, so each impulse pushes forward and
            // never down.
            if (finalForce.z < MinZforce)
                finalForce.z = MinZforce;

            if (finalForce.y < 0)
                finalForce.y = 0;

            // A hit within 30% of the foot's half-width from its centre line lifts less, because y
            // is divided by 7 instead of 1.7493; for example, 1.4 becomes 0.2 rather than 0.8.
            if (Mathf.Abs(footLocalImpactPoint.x / footCollider.bounds.extents.x) < 0.3f)
            {
                finalForce.y /= 7;
            }
            else
            {
                finalForce.y /= 1.7493f;
            }

            // When the foot moves more than 1.1 times as fast vertically as forward, extra lift is
            // added. The lift is proportional to foot speed and to how low the contact was,
            // relative to the ball's scaled radius.
            if (Mathf.Abs(footSpeed.y / footSpeed.z) > 1.1f)
            {
                finalForce.y = finalForce.y + (Mathf.Abs(lowestBallLocalImpactPoint.y / (GetComponent<SphereCollider>().radius * transform.localScale.y)) * RaiseBallDeterminationConstant * footSpeed.magnitude);
            }
            finalForce.y += RaiseBallAdditionalConstant;

            // Existing motion is cut to a fifth before each impulse, so the impulse outweighs the
            // ball's prior motion.
            m_rigidBody.velocity /= 5;
            m_rigidBody.angularVelocity /= 5;
            m_rigidBody.AddForceAtPosition(finalForce, impactPoint, ForceMode.Impulse);

            Vector2 footSpeedNormalized = new Vector2(footSpeed.x, footSpeed.z).normalized;
            Vector2 ballImpactVectorNormalized = new Vector2((transform.position - impactPoint).x, (transform.position - impactPoint).z).normalized;
            // Set only on the third pass. Its strength is the kick strength times the sine of the
            // angle between foot direction and impact direction on the ground plane. It points
            // along the impact direction, with its z part cut to a third.
            if (i == 2)
                m_actualEffectForce = (footSpeed * KickStrengthDeterminationConstant).magnitude * EffectStrenghtDeterminationConstant * Vector3.Cross(new Vector3(footSpeedNormalized.x, 0, footSpeedNormalized.y), new Vector3(ballImpactVectorNormalized.x, 0, ballImpactVectorNormalized.y)).magnitude * new Vector3(ballImpactVectorNormalized.x, 0, ballImpactVectorNormalized.y / 3f);
            // Passes run 0.02 s apart, and each uses a fresh foot-speed estimate from the growing
            // history.
            yield return new WaitForSeconds(0.02f);
        }
        yield break;
    }
}
