/*
 * On entering a trigger tagged ground or tagged with the name Start picks (ene when k is 0,
 * otherwise pla), spawns ice at this object's x and y, keeping the ice prefab's own z.
 */
using UnityEngine;

public class DapDatt : MonoBehaviour
{
    public int k;

    string ten;

    public GameObject ice;

    // Start is called before the first frame update
    void Start()
    {
     if(k==0)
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
      if(col.tag==ten || col.tag=="ground")
        {
            Instantiate(ice, new Vector3(transform.position.x, transform.position.y, ice.transform.position.z),Quaternion.identity);
        }
    }
}
