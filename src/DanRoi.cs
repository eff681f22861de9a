/*
 * Turns the object each frame so its x axis points along its Rigidbody2D velocity, rotating about
 * z by the velocity's angle.
 */
using UnityEngine;

public class DanRoi : MonoBehaviour
{
    public float a, b;
    void Start()
    {
        
    }

    void Update()
    {
        a = GetComponent<Rigidbody2D>().velocity.x;
        b = GetComponent<Rigidbody2D>().velocity.y;
        Vector3 f = new Vector3(a, b, 1);
        f.Normalize();
        float angle = Mathf.Atan2(f.y, f.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
