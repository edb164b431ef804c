/*
 * Rotates the object by how far the device gyroscope has turned since Start, applied on top of the
 * object's starting rotation.
 */
using UnityEngine;

public class Script_test_cam : MonoBehaviour
{
    private Quaternion initialRotation_test;
    private Quaternion gyroInitialRotation;

    void Awake()
    {
        Input.gyro.enabled = true;
    }

    void Start()
    {
        initialRotation_test = Quaternion.Inverse(transform.rotation);
        gyroInitialRotation = Input.gyro.attitude;
    }

    void Update()
    {
        Quaternion rotationDelta = Quaternion.Inverse(gyroInitialRotation) * Input.gyro.attitude;

        // Zeroing y drops that component of the device turn, and x and w change sign.
        rotationDelta = new Quaternion(-rotationDelta.x, 0, rotationDelta.z, -rotationDelta.w);

        transform.rotation = initialRotation_test * Quaternion.Inverse(rotationDelta);
    }
}
