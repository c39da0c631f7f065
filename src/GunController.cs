/*
 * Each frame aims the gun at the mouse and, on a left click, spawns a bullet at origin with a
 * random sprite and launches it at speed vel.
 */
using UnityEngine;
using EduUtils.Visual;

public class GunController : MonoBehaviour {

	public ObjectSequence Bullet;
	public Transform origin;

	public float vel;

	public float maxTop;
	public float minBottom;

	public bool canShoot = true;

	void Update () {
		//this will rotate gun
		Vector3 objPos = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 targetPos = Input.mousePosition - objPos;
		//calculate the angle of movement
		float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
		// Atan2 gives degrees in -180..180, and outside [minBottom, maxTop] the gun neither turns
		// nor fires.
		if(angle >= minBottom && angle <= maxTop){
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
			if(Input.GetMouseButtonDown(0) && canShoot){
				SpawnBullet(targetPos);
			}
		}
	}

	//bullet use
	void SpawnBullet(Vector3 point){
		ObjectSequence bullet = Instantiate(Bullet, origin.position, Quaternion.identity);
		bullet.setRandomCurrentChildIndex();
		Geom.launchObj(bullet.gameObject, origin.position, point, vel);
	}

}
