using UnityEngine;

/// <summary>
/// Aims the flashlight at the mouse follower every frame.
/// </summary>
public class flashLightLook : MonoBehaviour
{
    //Objects that point in whatever direction the mouse is
    public GameObject flashLight;
    public Transform mouseFollower;
    
    void Update()
    {
        //Always make the flashlight look at where the mouse is on the plane
        flashLight.transform.LookAt(mouseFollower);
    }
}
