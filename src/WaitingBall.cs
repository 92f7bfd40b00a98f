using UnityEngine;

public class WaitingBall : MonoBehaviour
{
    public float RotationSpeed = 10.0f;

    // Update is called once per frame
    void Update()
    {
        // Degrees per second about local up, independent of frame rate.
        transform.localRotation *= Quaternion.AngleAxis(RotationSpeed * Time.deltaTime, Vector3.up);
    }
}
