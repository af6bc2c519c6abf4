/*
 * After wait_time seconds, calls dobreak on every breakable-tagged collider within radius, then
 * destroys the bomb itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bomb_script : MonoBehaviour
{
    public float wait_time = 3f;
    public float radius = 5f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(wait_before_xplosion());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator wait_before_xplosion()
    {
        yield return new WaitForSeconds(wait_time);
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
        int i = 0;
        while (i < hitColliders.Length)
        {
            // Only colliders tagged breakable are affected; anything else caught by the sphere is
            // skipped.
            if (hitColliders[i].tag == "breakable")
            {
                // The tagged collider must sit under a parent that carries break_me, since the
                // call goes through transform.parent.
                hitColliders[i].transform.parent.gameObject.GetComponent<break_me>().dobreak();
            }
            i++;
        }
        Destroy(this.gameObject);
    }
}
