/*
 * Breaks an object apart once: each direct child gets a Rigidbody and an auto_destroy component,
 * and is_broken makes later calls do nothing.
 */
using UnityEngine;

public class break_me : MonoBehaviour
{
    bool is_broken;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void dobreak()
    {
        if (!is_broken)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.AddComponent<Rigidbody>();
                child.gameObject.AddComponent<auto_destroy>();
            }
            is_broken = true;
        }
    }
}
