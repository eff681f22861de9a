/*
 * On its first solid contact or trigger with anything not tagged "pla" or "ground", it turns
 * kinematic, fires the Animator trigger "no" and is destroyed die seconds later. Only the trigger
 * path sets k.
 */
using UnityEngine;

public class KumaUlti : MonoBehaviour
{
    public float die;
    public bool k;
    void OnCollisionEnter2D(Collision2D col)
    {
       
        if (col.gameObject.tag != "pla" && col.gameObject.tag != "ground")
        {
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Animator>().SetTrigger("no");
            Destroy(gameObject, die);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != "pla" && col.gameObject.tag != "ground")
        {
            k = true;
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Animator>().SetTrigger("no");
            Destroy(gameObject, die);
        }

    }
}
