using System.Collections;
using UnityEngine;

namespace EduUtils.Visual.FadeScreen
{
	/// <summary>
	/// A full-screen sprite in front of the game that covers the screen and uncovers it again,
	/// so a level can be changed out of sight.
	/// </summary>
	public class FadeScreen : MonoBehaviour
	{
		public delegate void FadeDelegate(FadeScreen target, FadeState state);

		/// <summary>
		/// Raised with VISIBLE when the screen is covered and INVISIBLE when it is clear again.
		/// </summary>
		public event FadeDelegate FadeEvent;

		public FadeState CurrentState { get; private set; }

		private SpriteRenderer screen;

		/// <summary>
		/// Makes a white screen over the camera's view on the given sorting layer, covering or
		/// clear as start says.
		/// </summary>
		public static FadeScreen CreateFadeScreen(FadeState start, string sortingLayer)
		{
			GameObject go = new GameObject("FadeScreen");
			SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
			renderer.sortingLayerName = sortingLayer;
			renderer.sortingOrder = short.MaxValue;
			Camera cam = Camera.main;
			if (cam != null)
			{
				float height = cam.orthographicSize * 2f;
				go.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, 0f);
				go.transform.localScale = new Vector3(height * cam.aspect, height, 1f);
			}
			FadeScreen fade = go.AddComponent<FadeScreen>();
			fade.screen = renderer;
			fade.CurrentState = start;
			fade.setAlpha(start == FadeState.VISIBLE ? 1f : 0f);
			return fade;
		}

		/// <summary>
		/// Covers the screen over inTime, raises VISIBLE, uncovers it over outTime and raises
		/// INVISIBLE. The state is IN_TRANSITION while it fades.
		/// </summary>
		public void FadeInOut(float inTime, float outTime)
		{
			StopAllCoroutines();
			StartCoroutine(fadeInOut(inTime, outTime));
		}

		private IEnumerator fadeInOut(float inTime, float outTime)
		{
			CurrentState = FadeState.IN_TRANSITION;
			yield return fade(1f, inTime);
			raise(FadeState.VISIBLE);
			CurrentState = FadeState.IN_TRANSITION;
			yield return fade(0f, outTime);
			raise(FadeState.INVISIBLE);
		}

		private IEnumerator fade(float to, float time)
		{
			float from = screen.color.a;
			for (float t = 0f; t < time; t += Time.deltaTime)
			{
				setAlpha(Mathf.Lerp(from, to, t / time));
				yield return null;
			}
			setAlpha(to);
		}

		private void raise(FadeState state)
		{
			CurrentState = state;
			if (FadeEvent != null)
			{
				FadeEvent(this, state);
			}
		}

		private void setAlpha(float alpha)
		{
			screen.color = new Color(1f, 1f, 1f, alpha);
		}
	}
}
