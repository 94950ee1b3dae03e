using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Wanders until the player is noticed, then chases; while prismActivated is set every troll stands
/// still.
/// </summary>
public class trollScript : MonoBehaviour
{
    //Used to notice if player has entered area
    public bool playerNoticed = false;
    //Used to set target for monster to walk towards
    public static Vector3 goalPosition;
    //Used to sleep monsters when prism is shone
    public static bool prismActivated = false;
    //Used to determine if there is a wall between player and monster
    public static bool lightBlocked = true;
    //Used to get player 
    public GameObject player;
    //Used to gain access to NavMesh controls
    NavMeshAgent agent;
    //Used to gain access to NavMesh original speeds
    float origSpeed;
    public AudioSource audioSrc;
    public AudioClip[] trollSounds;

    private bool hasSeenPlayer = false;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Saved so speed can be restored after the freezes that set it to 0.
        origSpeed = agent.speed;

        // Resets the static flag, which otherwise keeps its value across scene loads.
        prismActivated = false;
    }

    // Update is called once per frame
    void Update()
    {
        //If prism hasnt been activated and player hasnt been noticed yet
        if (playerNoticed == false && prismActivated == false)
        {
            NavMeshHit navHit;
            //Make the monster wander to a random location
            Vector3 randomPos = Random.insideUnitSphere * 100;
            randomPos += transform.position;
            // The sampled point in navHit is never used; the raw random point becomes the
            // destination.
            NavMesh.SamplePosition(randomPos, out navHit, 1.0f, NavMesh.AllAreas);

            // A new random destination is chosen every frame, within 100 units of the troll.
            agent.destination = randomPos;
        }

        //If player has been noticed, but prism hasnt been activated
        if (playerNoticed == true && prismActivated == false)
        {
            if(hasSeenPlayer == false)
            {
                // Range with an int upper bound excludes it, so any clip may play; an empty array
                // throws.
                audioSrc.clip = trollSounds[Random.Range(0, trollSounds.Length)];
                audioSrc.Play();
                hasSeenPlayer = true;
            }

            ChasePlayer();
        }

        //If prism has been activated, go to sleep
        if (prismActivated == true)
        {
            // A new Stop coroutine starts every frame while the prism is lit.
            agent.speed = 0;
            StartCoroutine(Stop(1f));
        }
    }

    void ChasePlayer()
    {   
        //Set destination to the current location of player
        agent.destination = player.transform.position;
    }

    void OnTriggerStay(Collider col)
    {
        //When hit by player flashlight
        if (col.name == "lightcone001" && !lightBlocked)
        {
            // Being lit also marks the player as noticed, so the troll chases once the freeze
            // ends.
            playerNoticed = true;
            //Make monster "freeze"
            agent.speed = 0;
            //Await .25 seconds before playing walk animation again                
            StartCoroutine(Stop(0.25f));
        }
    }

    //Used to make the monster freeze for a small amount of time
    IEnumerator Stop(float time)
    {      
        //Make monster idle
        GetComponentInChildren<Animation>().Stop();

        yield return new WaitForSeconds(time);

        // Speed is only restored when the prism is off after the first wait, making the full pause
        // twice the given time.
        if (prismActivated == false)
        {
            yield return new WaitForSeconds(time);
            agent.speed = origSpeed;

            //Resume animation
            GetComponentInChildren<Animation>().Play();
        }
    }
}
