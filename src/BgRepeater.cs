using UnityEngine;

/// <summary>
/// Scrolls the texture by elapsed time, giving an endless background.
/// </summary>
public class BgRepeater : MonoBehaviour {

	public float speed;
	private Vector2 offset;
	public bool stop;

	// Update is called once per frame
	void Update () {
		if (!stop)
		{
			// Time.time is used instead of an accumulated offset, so stopping and restarting jumps
			// ahead.
			offset = new Vector2(0, Time.time * -speed);
			GetComponent<Renderer> ().material.mainTextureOffset = offset;
		}
	}
}
