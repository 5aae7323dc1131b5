using UnityEngine;

/// <summary>
/// Reports hits on the truck to PlayerCar_Script.
/// </summary>
public class truck_back : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        // Only an impact above 160 sets the truck flag; weaker hits add to the collision count.
        if (collision.relativeVelocity.magnitude > 160)
        {
            PlayerCar_Script.truck = true;
            print("colllllllllllll");
        }
        else
            PlayerCar_Script.total_collision++;
    }
}
