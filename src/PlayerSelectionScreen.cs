using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Character picker for ArrowGame. A picked button's click handler is turned off, so it can't be
/// picked again.
/// </summary>
public class PlayerSelectionScreen : MonoBehaviour 
{
	public event UnityAction<int>PlayerSelected;
	public GameObject[] buttons;

	bool canClick;
	int selectedCharacter;

	public void Init()
	{
		gameObject.SetActive (true);
		canClick = false;
		foreach (GameObject item in buttons) 
		{
			// Init runs once per character, so a handler is added only where it is missing. Picked
			// buttons keep theirs, turned off.
			if (item.GetComponent<MouseEventSystem> () == null) 
			{
				item.AddComponent<MouseEventSystem> ().MouseEvent += doCharClick;
			}
		}
		gameObject.transform.DOMove (Vector3.zero, 0.7f).OnComplete(()=>
			{
				canClick=true;
			});
	}

	void doCharClick(GameObject target,MouseEventType type)
	{
		if (type == MouseEventType.DOWN && canClick) 
		{
			canClick = false;
			selectedCharacter = Array.IndexOf (buttons, target);
			SpriteRenderer characterRenderer = target.GetComponent<SpriteRenderer> ();
			characterRenderer.DOFade (0.66f, 0.5f).SetEase(Ease.Linear);
			SpriteRenderer motifRenderer = target.transform.GetChild(0).GetComponent<SpriteRenderer> ();
			motifRenderer.DOFade (0.66f, 0.5f).SetEase (Ease.Linear);
			// Turning the handler off stops the button from being picked again; Init won't add one
			// back because the component is still there.
			target.GetComponent<MouseEventSystem> ().enabled = false;
			StartCoroutine (doHide ());
		}
	}

	IEnumerator doHide()
	{
		yield return new WaitForSeconds (0.5f);
		// The panel slides left off-screen before listeners hear the pick, so the game unlocks
		// only once it is out of view.
		gameObject.transform.DOMoveX (-25, 0.7f).SetEase(Ease.Linear); 
		yield return new WaitForSeconds (0.7f);
		if (PlayerSelected != null) 
		{
			PlayerSelected (selectedCharacter);
		}
	}
}
