using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the player with the keys, wakes nearby trolls and shows the win or death screen before
/// returning to the menu.
/// </summary>
public class PlayerMove : MonoBehaviour
{
    private float moveSpeed = 0.15f;
    private float originalMoveSpeed = 0.15f;
    private Transform playerTransform;

    public Canvas canvas;
    public Sprite victoryScreen;
    public Sprite deathScreen;

    public AudioSource audioSrc;
    public AudioClip[] playerSounds;

    private bool hasWon = false;
    private bool hasDied = false;

    // Start is called before the first frame update
    void Start()
    {
        playerTransform = transform;

        //Starts so the player has time to look around before monsters start chasing
        StartCoroutine(Delay("start"));
    }

    void Update()
    {
        
    }

    void FixedUpdate()
    {
        //Slows player down when walking diagonally
        if ((Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.W)) ||
            (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.S)) || 
            (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.W)) || 
            (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.S)))
        {
            // Three quarters of the normal speed, so a diagonal step of 0.1125 on each axis covers
            // about 0.159, close to the straight 0.15.
            moveSpeed = 0.1125f; 
        }
        else
        {
            moveSpeed = originalMoveSpeed;
        }

        //Moves player left
        if (Input.GetKey(KeyCode.A))
        {
            // Opposite keys cancel out, since both translations are applied in the same step.
            playerTransform.Translate(-moveSpeed, 0, 0);
        }
        //Moves player right
        if (Input.GetKey(KeyCode.D))
        {
            playerTransform.Translate(moveSpeed, 0, 0);
        }
        //Moves player forwards
        if (Input.GetKey(KeyCode.W))
        {
            playerTransform.Translate(0, moveSpeed, 0);
        }
        //Moves player backwards
        if (Input.GetKey(KeyCode.S))
        {
            playerTransform.Translate(0, -moveSpeed, 0);
        }

        //Aggro monsters if close
        RaycastHit hit;
        // The sphere of radius 2 is swept only along the world +X axis, so only the first collider
        // hit in that direction can be noticed.
        if (Physics.SphereCast(transform.position, 2.0f, Vector3.right, out hit))
        {
            // Anything tagged Troll must carry a trollScript, or this throws.
            if (hit.collider.tag == "Troll")
            {               
                hit.collider.gameObject.GetComponent<trollScript>().playerNoticed = true;
            }
        }

        //Quits game on escape key
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void OnCollisionEnter(Collision col)
    {
        //Changes scene if caught by monster
        if (col.collider.tag == "Troll")
        {
            // The flag keeps the sound from restarting on repeated contacts, but every contact
            // still starts another Delay coroutine.
            if (!hasDied)
            {
                // Index 1 must be the death clip and index 0 the win clip, so the array needs at
                // least two entries.
                audioSrc.clip = playerSounds[1]; //Death noise
                audioSrc.Play();
                hasDied = true;
            }

            StartCoroutine(Delay("death"));
        }

        //Changes scene if reached treasure chest
        if (col.collider.name == "treasureChest01")
        {
            if (!hasWon)
            {
                audioSrc.clip = playerSounds[0]; //Win noise
                audioSrc.Play();
                hasWon = true;
            }

            StartCoroutine(Delay("victory"));
        }
    }

    /// <summary>
    /// Runs one of three timed sequences picked by the status string; any other string does
    /// nothing.
    /// </summary>
    IEnumerator Delay(string status)
    {
        //Wait a couple of seconds before starting 
        if (status == "start")
        {
            //Only show this part of the gui while starting scene
            yield return new WaitForSeconds(3);
            // The same first Image under the canvas serves as intro overlay and as win or death
            // screen.
            canvas.GetComponentInChildren<Image>().enabled = false;
        }
        //Load to new scene when player wins
        else if (status == "victory")
        {
            //Turn on win screen
            canvas.GetComponentInChildren<Image>().enabled = true;
            canvas.GetComponentInChildren<Image>().sprite = victoryScreen;
            //Makes prism appear immediately
            trollScript.prismActivated = true;

            // Setting prismActivated above sleeps every troll during this wait, because the flag
            // is static.
            yield return new WaitForSeconds(3);

            //Reset to main menu
            SceneManager.LoadScene(0);
        }
        //Load to death scene when player is caught by monster
        else if (status == "death")
        {
            //Turn on death screen
            canvas.GetComponentInChildren<Image>().enabled = true;
            canvas.GetComponentInChildren<Image>().sprite = deathScreen;

            yield return new WaitForSeconds(3);

            //Reset to main menu
            SceneManager.LoadScene(0);
        }
    }
}
