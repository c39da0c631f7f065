/*
 * Destroys this object once it reaches y -7 or below.
 */
using UnityEngine;
using EduUtils.Visual;

public class ScreenOffsetObjectDestroyer : MonoBehaviour 
{
    void Update () 
    {
        if (transform.position.y <= -7f)
        {
            Destroy (gameObject);
        }
    }
}
