/*
 * Spawns a copy of Birds every spawnRate seconds unless stop is set. Each bird starts at x -12 or
 * 12 at a random height and is flipped when it starts on the left. It crosses to the opposite side
 * over 10 to 15 seconds and is destroyed once that time has passed.
 */
using System.Collections;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class BirdSpawner : MonoBehaviour
{
	public ObjectSequence Birds;

	[ReadOnly]
	public float moveDuration;
	public Transform sky;
	public float increasedVector;
	public float spawnRate;
	public bool stop;
	
	
	
	
	 void Start () {
		StartCoroutine(SpawnBirds());
	 }

	 IEnumerator SpawnBirds()
	 {
		 while (true)
		 {
			 if (!stop)
			 {
				 // The integer Random.Range excludes its upper bound, so init is 0 or 1.
				 int init = Random.Range(0,2);
				 moveDuration = Random.Range(10f, 15f);

				 Vector3 sp = new Vector3(init==0?-12:12,Random.Range(4f,15f));

				 Transform b = Instantiate(Birds.transform, sp,Quaternion.identity);
				 b.transform.SetParent(sky);
				 if (init == 0) b.transform.Rotate(new Vector3(0,180,0));
				
				 b.DOMoveX(init == 0 ? 12 : -12, moveDuration)
					 .SetEase(Ease.Linear);
				 Destroy(b.gameObject, moveDuration);
			 }

			 yield return new WaitForSeconds(spawnRate);
		 }
	 }
	
}
