using UnityEngine;

/// <summary>
/// Puts its Rigidbody to sleep at start so the node stays still until something wakes it.
/// </summary>
public class Safetynode : MonoBehaviour
{
    Rigidbody _rigidbody;
    // Use this for initialization
    void Start()
    {
        _rigidbody = transform.GetComponent<Rigidbody>();
        _rigidbody.Sleep();
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
