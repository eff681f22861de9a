using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile launched after a delay and removed after a lifetime.
/// </summary>
public class RoiLand : MonoBehaviour
{
    public float speed;
    public float jump;
    public float de;
    public float die;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Phong());
    }

    // Update is called once per frame
    void Update()
    {
        // Removes the object die seconds after it is scheduled.
        Destroy(this.gameObject,die);
    }

    IEnumerator Phong()
    {
        // The launch velocity replaces whatever velocity the object had during the delay.
        yield return new WaitForSeconds(de);
        GetComponent<Rigidbody2D>().velocity=new Vector2(speed,jump);
    }
}
