/*
 * Slides a character picker in, lets one character be chosen, and raises PlayerSelected with its
 * index. It then slides out, raises CanClick and snaps back off-screen with picked characters
 * greyed. Init must be called to show it. Start puts the picker at x -25 and stores that spot for
 * DOReset. Selected keeps every index picked so far.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using UnityEngine;
using UnityEngine.Events;

public class CharacterSelectorContent : MonoBehaviour 
{
 
	public event UnityAction<int>PlayerSelected;
	public event UnityAction CanClick;
	List<int> Selected=new List<int>();
	public SpriteRenderer overlay;
	public GameObject[] buttons;

	bool canClick;
	Vector3 initPosition;
	Vector3 [] ButtonsInitPositions;
	int selectedCharacter;
	void Start () 
	{
		gameObject.SetActive (true);
		canClick = false;
		transform.setX(-25);
		initPosition = transform.position;
		// Dim overlay behind the picker; doHide fades it to clear and DOReset sets it back.
		overlay.color = new Color (0, 0, 0, 0.3019608f);
		ButtonsInitPositions = new Vector3[buttons.Length];
		for (int i = 0; i < buttons.Length; i++) 
		{
			ButtonsInitPositions [i] = buttons [i].transform.position;
			buttons [i].AddComponent<MouseEventSystem> ().MouseEvent += doCharClick;
		}
	}

	public void Init()
	{
		// Clicks open only after the slide-in tween completes.
		transform.DOMove (Vector3.zero, 1).OnComplete(()=>
			{
				canClick=true;
			});
	}

	void doCharClick(GameObject target,MouseEventType type)
	{
		if (type == MouseEventType.DOWN && canClick) 
		{
			canClick = false;
			selectedCharacter = System.Array.IndexOf (buttons, target);
			// Turns off the chosen button's BoxCollider2D; DOReset leaves it off, and Selected
			// keeps the button greyed in later turns.
			target.GetComponent<BoxCollider2D> ().enabled = false;
			Vector3 scaleAmount=new Vector3(1.1f,1.1f,1.1f);
			Color alphaColor=new Color(1,1,1,0);
			Selected.Add (selectedCharacter);
			for (int i = 0; i < buttons.Length; i++) 
			{
				if (i != selectedCharacter) 
				{
					SpriteRenderer[]rends=buttons [i].GetComponentsInChildren<SpriteRenderer> (true);
					foreach (SpriteRenderer item in rends) 
					{
						item.DOColor (alphaColor, 0.5f);
					}
				} 
				else 
				{
					target.transform.DOMove (Vector3.zero, 0.5f);
				    target.transform.DOScale (scaleAmount, 0.5f);
				}
			}
			StartCoroutine (doHide (target.transform));
		}
	}

	IEnumerator doHide(Transform target)
	{
		// Timeline: listeners get PlayerSelected after 1.5s, then CanClick 0.7s later, after the
		// slide-out and the overlay fade have run.
		yield return new WaitForSeconds (1.5f);
		if (PlayerSelected != null) 
		{
			PlayerSelected (selectedCharacter);
		}
		transform.DOMoveX (25, 0.7f);
		yield return new WaitForSeconds (0.35f);
		overlay.DOColor (Color.clear, 0.35f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (0.35f);
		if (CanClick != null) 
		{
			CanClick ();
		}
		target.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		target.transform.GetChild (0).GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		DOReset ();
	}

	void DOReset()
	{
		transform.position = initPosition;
		overlay.color = new Color (0, 0, 0, 0.3019608f);
		for (int i = 0; i < buttons.Length; i++) 
		{
			buttons [i].transform.position = ButtonsInitPositions [i];
			SpriteRenderer[]rends=buttons [i].GetComponentsInChildren<SpriteRenderer> (true);
			foreach (SpriteRenderer item in rends) 
			{
				// Zero-duration tweens: unpicked buttons go back to white, and picked ones stay
				// half grey.
				item.DOColor (Selected.Contains(i)?new Color(0.5f, 0.5f, 0.5f, 0.5f):Color.white, 0);
			}
		}
	}
}
