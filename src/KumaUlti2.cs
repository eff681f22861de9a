/*
 * Same as KumaUlti, except that it ignores objects tagged "ene" instead of "pla". Any other
 * contact or trigger freezes it, fires the Animator trigger "no" and destroys it after die
 * seconds.
 */
using UnityEngine;

public class KumaUlti2 : MonoBehaviour
{
    public float die;
    public bool k;
    void OnCollisionEnter2D(Collision2D col)
    {

        if (col.gameObject.tag != "ene" && col.gameObject.tag != "ground")
        {
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Animator>().SetTrigger("no");
            Destroy(gameObject, die);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != "ene" && col.gameObject.tag != "ground")
        {
            k = true;
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Animator>().SetTrigger("no");
            Destroy(gameObject, die);
        }

    }
}
