using UnityEngine;

/// <summary>
/// The goalkeeper. ResetPose puts it back in the pose it had at the start, before each new ball.
/// </summary>
public class GoalKeeper2 : MonoBehaviour
{
    private Vector3 m_startPosition;
    private Quaternion m_startRotation;

    void Awake()
    {
        m_startPosition = transform.localPosition;
        m_startRotation = transform.localRotation;
    }

    public void ResetPose()
    {
        transform.localPosition = m_startPosition;
        transform.localRotation = m_startRotation;
    }
}
