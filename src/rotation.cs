using UnityEngine;

/// <summary>
/// Spins the object around its local X axis.
/// </summary>
public class rotation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Three degrees per frame, so the speed follows the frame rate.
        transform.Rotate(3f, 0, 0);
    }
}
