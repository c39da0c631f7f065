/*
 * Destroys its object once it reaches ±7 on y or ±12 on x in world space.
 */
using UnityEngine;
using EduUtils.Events;

public class BulletEventSystem: MonoBehaviour {

	void Update(){
		if(this.transform.position.y >= 7F || this.transform.position.y <= -7F || 
			this.transform.position.x >= 12F || this.transform.position.x <= -12F){
			Destroy(this.gameObject);
		}
	}
}
