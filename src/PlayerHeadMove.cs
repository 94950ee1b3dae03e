using UnityEngine;


/// <summary>
/// Sets the head rig's facing each physics step from the held movement keys, leaving it unchanged
/// when no key is held.
/// </summary>
public class PlayerHeadMove : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        //Rotating head 45 degrees left
        if (Input.GetKey(KeyCode.W))
        {
            // A and D together with W picks A, since the else-if never reaches D.
            if (Input.GetKey(KeyCode.A))
            {
                transform.localEulerAngles = new Vector3(-135f, 90f, -90f);
            }
            //Rotating head 45 degrees right
            else if (Input.GetKey(KeyCode.D))
            {
                transform.localEulerAngles = new Vector3(-45f, 90f, -90f);
            }
            //Rotating head upwards
            else
            {
                transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            }
        }

        //Rotating head 45 degrees left
        if (Input.GetKey(KeyCode.S))
        {
            // When W and S are both held, this block runs second and its angle wins.
            if (Input.GetKey(KeyCode.A))
            {
                transform.localEulerAngles = new Vector3(135f, 90f, -90f);
            }
            //Rotating head 45 degrees right
            else if (Input.GetKey(KeyCode.D))
            {
                transform.localEulerAngles = new Vector3(45f, 90f, -90f);
            }
            //Rotating head downwards
            else
            {
                transform.localEulerAngles = new Vector3(90f, 90f, -90f);
            }
        }

        //Rotating head left
        if (Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
        {
            // These two run only without W or S, so with A and D both held the right-facing angle
            // is set last and wins.
            transform.localEulerAngles = new Vector3(180f, 90f, -90f);
        }

        //Rotating head right
        if (Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
        {
            transform.localEulerAngles = new Vector3(0f, 90f, -90f);
        }
    }
}
