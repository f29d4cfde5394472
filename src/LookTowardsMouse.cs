/*
 * While the mouse is held or a touch drags, turns this object toward the point under the pointer
 * on a horizontal plane through its own position.
 */
using UnityEngine;

public class LookTowardsMouse :  MonoBehaviour
{
    public float speed = 5f;
    private Vector3 targetPoint;
    Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
        ChangeRotationTarget();
    }

    // Update is called once per frame
    void Update()
    {
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            ChangeRotationTarget();
        }
    }

    private void ChangeRotationTarget()
    {
        var camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        var virtualPlane = new Plane(Vector3.up, transform.position);

        float rayLength = 0f;
        // If the ray misses the plane, targetPoint keeps its previous value, which starts out as
        // the zero vector.
        if (virtualPlane.Raycast(camRay, out rayLength))
        {
            targetPoint = camRay.GetPoint(rayLength);
        }

        var rot = Quaternion.LookRotation(targetPoint - transform.position);
        // The target lies at the object's own height, so only the yaw changes. With speed 5 at 60
        // fps, each frame covers about 8% of the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, speed * Time.deltaTime);
    }
}
