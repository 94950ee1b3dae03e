using UnityEngine;

/// <summary>
/// Keeps the shared lightBlocked flag and the chest spotlight in step with what the light trigger
/// touches.
/// </summary>
public class flashlight : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        //Light is blocked when it hits a wall
        if (col.tag == "Wall")
        {
            // lightBlocked is static, so one wall contact blocks the light for every troll and
            // prism.
            trollScript.lightBlocked = true;
        }

        //Shine spotlight on the treasure chest when its pointed at it
        if (col.name == "treasureChest01")
        {
            col.GetComponent<Light>().enabled = true;
        }
    }

    void OnTriggerStay(Collider col)
    {
        //While light is still pointed at wall, it stays blocked
        if (col.tag == "Wall")
        {
            trollScript.lightBlocked = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        //Light is no longer blocked by the wall
        if (col.tag == "Wall")
        {
            // Leaving any one wall clears the flag even while another wall is still touched, until
            // the next stay event sets it again.
            trollScript.lightBlocked = false;
        }

        //Turn off treasure chest spotlight when pointed away from it
        if (col.name == "treasureChest01")
        {
            col.GetComponent<Light>().enabled = false;
        }
    }
}
