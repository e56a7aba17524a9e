using UnityEngine;

/// <summary>
/// Moves in a straight line toward the last tapped point on a horizontal plane at the character's
/// height. There is no pathfinding.
/// </summary>
public class MoveToClickPosition : MonoBehaviour
{
    private Transform myTransform;              // this transform
    private Vector3 destinationPosition;        // The destination Point
    private float destinationDistance;
    public float moveSpeed;                     // The speed at which the moves


    // Use this for initialization
    void Start()
    {
        myTransform = transform;                // cache transform
        destinationPosition = myTransform.position;    // set destination to current position, i.e not moving
    }

    // Update is called once per frame
    void Update()
    {
        // Find out the distance to the target
        destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);

        // we'll stop within 0.5 of the target position
        if (destinationDistance < 0.5f)
        {
            // moveSpeed is overwritten every frame, so the inspector value never applies. A
            // distance of exactly 0.5 keeps the previous speed.
            moveSpeed = 0;
        }
        else if(destinationDistance > 0.5f)
        {
           moveSpeed = 3f;
        }


        // ----- 클릭 했을때 
        if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0)        // if left button pressed (동시 터치 무시)
        {
            // The plane passes through the character, so targetPoint has the same y. LookRotation
            // therefore only turns the character around the vertical axis.
            Plane playerPlane = new Plane(Vector3.up, myTransform.position);     // Create a plane that faces up, and passes through the player's center
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        // Generate a ray from the cursor position
            float hitdist = 0.0f;                                           // Create a float to store the distance

            // If the ray is parallel to the plane, Raycast will return false.
            if (playerPlane.Raycast(ray, out hitdist))                      // if the ray cast hits the plane
            {
                Vector3 targetPoint = ray.GetPoint(hitdist);                    // get the coordinates of the point the ray used to find the plane
                
                destinationPosition = ray.GetPoint(hitdist);                // get a new position to move to

                Quaternion newRotation = Quaternion.LookRotation(targetPoint - transform.position);
                myTransform.rotation = newRotation;
            }
        }
        // ----- 클릭 하고 있으면 
        else if (Input.GetMouseButton(0) && GUIUtility.hotControl == 0)          // elseif left button held down
        {
            Plane playerPlane = new Plane(Vector3.up, myTransform.position);     // Create a plane that faces up, and passes through the player's center
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);        // Generate a ray from the cursor position
            float hitdist = 0.0f;                                           // Create a float to store the distance

            // If the ray is parallel to the plane, Raycast will return false.
            if (playerPlane.Raycast(ray, out hitdist))                      // if the ray cast hits the plane
            {
                Vector3 targetPoint = ray.GetPoint(hitdist);                    // get the coordinates of the point the ray used to find the plane

                destinationPosition = ray.GetPoint(hitdist);                // get a new position to move to

                Quaternion newRotation = Quaternion.LookRotation(targetPoint - transform.position);
                myTransform.rotation = newRotation;
            }
        }


        // ----- 움직이기
        if (destinationDistance > 0.5f)
        {
            // MoveTowards never overshoots, so the character cannot pass the destination in one
            // step.
            myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
        }
    }
}
