/*
 * Blows up obstacles this object touches: it plays the main script's bomb sound, destroys both
 * objects and spawns the main script's explosion effect there.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;

public class BombActionDestroyer : MonoBehaviour 
{
    private HappyParrotMainScript Main;
	// Use this for initialization
	void Start () 
    {
        transform.gameObject.AddComponent<ColliderEventSystem> ().ColliderEntered += Explode;
        this.Main = GameObject.Find ("SCRIPT").GetComponent<HappyParrotMainScript> ();
	}

    private void Explode (ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag == "obstacle") 
        {
            this.Main.sManager.Play (this.Main.bombFXClip);
            Destroy (other.gameObject);
            Destroy (eventTarget.gameObject);
            // Unity defers Destroy to the end of the frame, so the obstacle's position can still
            // be read here.
            Instantiate (this.Main.explodeFX, other.transform.position, Quaternion.identity);
        }
    }
}
