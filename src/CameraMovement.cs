/*
 * Each frame sets the camera rigidbody's velocity to world +Z at AutoMovementSpeed units per
 * second.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    Rigidbody rigidbodyCamera;
    public int AutoMovementSpeed = 3;

    public void Update()
    {
        rigidbodyCamera.velocity = Vector3.forward * AutoMovementSpeed;
    }
}
