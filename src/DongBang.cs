/*
 * Spawns a copy of ice when a collider tagged for the chosen side enters this trigger, at that
 * collider's x and the prefab's own y and z.
 */
using UnityEngine;
using UnityEngine.UI;

public class DongBang : MonoBehaviour
{
    public int k;
    string ten;
    public GameObject ice;
    // Start is called before the first frame update
    void Start()
    {
        // k of 0 targets "ene"; any other value targets "pla".
        if (k == 0)
        {
            ten = "ene";
        }
        else
        {
            ten = "pla";
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == ten)
        {
            Instantiate(ice, new Vector3(col.gameObject.transform.position.x, ice.transform.position.y, ice.transform.position.z), Quaternion.identity);
        }
    }
}
