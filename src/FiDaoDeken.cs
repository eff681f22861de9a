/*
 * Launches a projectile upward with a random sideways speed. It later switches off gravity and
 * flies straight at a target found by tag: "ene" when n is 1, "pla" when n is 2. Update re-finds
 * the target every frame and requests destruction after chet seconds.
 */
using UnityEngine;
using System.Collections;

public class FiDaoDeken : MonoBehaviour
{

    public float speed;
    public float ngang;
    public float jumpH;
    public GameObject oper;
    public int n;
    Vector3 lookPos;
    public float chet;
    // Start is called before the first frame update
    void Start()
    {
        ngang = UnityEngine.Random.Range(-3f,3f);
        jumpH = UnityEngine.Random.Range(8f,9f);
        GetComponent<Rigidbody2D>().velocity = new Vector2(ngang,jumpH);
        if( n == 1){
            oper = GameObject.FindGameObjectWithTag("ene");
        }if(n == 2){
        oper = GameObject.FindGameObjectWithTag("pla");}
       StartCoroutine(BayNao(UnityEngine.Random.Range(0.5f,1f)));
       // Integer Range(2,3) always returns 2. The projectile homes once after 0.5–1 s, then
       // re-aims at 2 s toward the target's new position.
       StartCoroutine(BayNao(UnityEngine.Random.Range(2,3)));
    }

    // Update is called once per frame
    void Update()
    {
        if( n == 1){
            oper = GameObject.FindGameObjectWithTag("ene");
        }if(n == 2){
        oper = GameObject.FindGameObjectWithTag("pla");}
        Destroy(this.gameObject,chet);
    }
    
    IEnumerator BayNao(float delay){
        yield return new WaitForSeconds(delay);
        // With no target found, the projectile keeps falling under gravity.
        if (oper == null) yield break;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        Vector3 mousePos = oper.transform.position;
          mousePos.z = 10.0f; 
        lookPos = oper.transform.position - this.transform.position;
        float angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        GetComponent<Rigidbody2D>().velocity = (lookPos.normalized * speed);
        
    }
}
