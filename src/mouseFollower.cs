using UnityEngine;

/// <summary>
/// Places this object where the mouse ray meets the plane, flattened to height 0.
/// </summary>
public class mouseFollower : MonoBehaviour
{
    //Plane for mouse to hit
    public Collider plane;
    //Where mouseFollower will be
    Vector3 planeHitPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Shoot out a raycast that ends on the plane
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hitPlane;


        // Only the given plane collider is tested, so other geometry can't block the ray; off the
        // plane the object keeps its last position.
        if (plane.Raycast(mouseRay, out hitPlane, 99999.0f))
        {
            //Position in worldspace that the mouse was on the plane
            planeHitPoint = hitPlane.point;

            //Move this object to that position
            this.transform.position = new Vector3(planeHitPoint.x, 0, planeHitPoint.z);
        }
    }

}
