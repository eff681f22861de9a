/*
 * Spawns a copy of ice at this object's x, keeping ice's own y and z, on entering a
 * "ground"-tagged trigger.
 */
using UnityEngine;
public class ChamDat : MonoBehaviour
{
    public GameObject ice;
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ground")
        {
            Instantiate(ice, new Vector3(transform.position.x, ice.transform.position.y, ice.transform.position.z), Quaternion.identity);
        }
    }
}
