/*
 * Keeps one foot marker: destroys any previous one, spawns a new one at the target and parents it
 * to the board set.
 */
using UnityEngine;

public class BridgeBoardFoot : MonoBehaviour {

	public Transform footPrefab;

	Transform foot;

	public void CreateCharacterFoot(GameObject target, GameObject BoardSet){
		if(foot != null){
			Destroy(foot.gameObject);
		}
		foot = Instantiate(footPrefab, target.transform.position, Quaternion.identity);
		foot.transform.SetParent(BoardSet.transform);
	}
}
