/*
 * Spins the object about its Y axis by speed_rotation degrees each frame.
 */
using UnityEngine;

public class auto_rotate : MonoBehaviour
{
    public float speed_rotation = 1f;
    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(0f, speed_rotation, 0f);
    }
}
