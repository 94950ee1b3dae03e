using UnityEngine;

/// <summary>
/// Puts trolls to sleep while the flashlight cone, named lightcone001, touches the prism
/// unobstructed.
/// </summary>
public class prismScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {   
    }

    void OnTriggerEnter(Collider col)
    {
        //When hit by player flashlight
        if (col.gameObject.name == "lightcone001" && !trollScript.lightBlocked)
        {
            //Shine light
            gameObject.GetComponent<Light>().enabled = true;
            //Doors open
            trollScript.prismActivated = true;
        }
    }

    void OnTriggerStay(Collider col)
    {
        //When hit by player flashlight
        if (col.gameObject.name == "lightcone001" && !trollScript.lightBlocked)
        {
            // Keeps the flag set each physics step, since a wall exit or troll start may clear it.
            trollScript.prismActivated = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        //When no longer hit by player flashlight
        if (col.gameObject.name == "lightcone001")
        {
            //Stop shining light
            gameObject.GetComponent<Light>().enabled = false;
            //Door are allowed to close
            trollScript.prismActivated = false;
        }
    }
}
