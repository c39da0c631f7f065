/*
 * Runs a bridge-crossing quiz in which each question builds a fresh set of boards in rows of two:
 * one board shows a word from the asked group and the other a word from its paired group.
 * doBoardClick accepts only boards in the current row (rowToAsk). A right pick moves the foot
 * marker, clears that row and lights the next one, and a wrong pick costs a life. After the last
 * row, PutQuestion builds the next set and the coroutines slide the old one away, until toAsk
 * questions are done.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using System.Collections.Generic;
using EduUtils.Interface;
using System.Collections;
using EduUtils.Sound;
using DG.Tweening;

public class BridgeWordsManager : MainGameScript {

	public AudioClip goodFX;
	public AudioClip badFX;

	public ObjectSequence boardPrefab;
	public ObjectSequence questionGroup;

	public Transform boardPozitions;

	public Transform mouse;
	public Transform[] mousePositions;

	public BridgeBoardFoot foot;

	public LifeHUD life;

	List<GameObject> wordClickBad = new List<GameObject>();

	GameObject oldTempBoardSet;
	GameObject newTempBoardSet;

	Randomizer randomQuestionGroup;
	Randomizer[] wordRandoms;

	List<ObjectSequence> boardsOnScreen;

	public int toAsk;
	[ReadOnly]
	public int asked = 0;

	int goodQuestionIndex;
	int badQuestionIndex;

	bool canClick = false;

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	
	Color semiTransparent = new Color(1F, 1F, 1F, 0.5F);
	Color normal = Color.white;

	int rowToAsk = 1;//first one is start pozition(foot)

	void Start () {

		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");

		ObjectSequence boardWords = boardPrefab.transform.GetChild(0).GetComponent<ObjectSequence>();
		wordRandoms = new  Randomizer[boardWords.children.Length];
		for(int i = 0; i < wordRandoms.Length; i++){
			wordRandoms[i] = new Randomizer(boardWords.GetSavedComponentAt<ObjectSequence>(i).children);
		}
		randomQuestionGroup = new Randomizer(questionGroup.children);

		PutQuestion();

	}

	void PutQuestion(){

		asked++;

		// asked is raised first, so the game ends with die(1) on the call after the toAsk-th
		// question.
		if(asked > toAsk){
			Debug.Log("End Game good");
			die(1);
			return;
		}

		if(!randomQuestionGroup.randomRule.hasNumbersLeft()){
			randomQuestionGroup.randomRule.Reset();
		}
		goodQuestionIndex = randomQuestionGroup.getRandom();
		// Groups come in pairs 0/1, 2/3 and so on, and the bad group is the other half of the
		// pair, e.g. 4 gives 5 and 5 gives 4.
		badQuestionIndex = (goodQuestionIndex%2 == 0) ? (goodQuestionIndex+1) : (goodQuestionIndex-1);

		CreateBoardsSet();
		PutWordsOnBoards();

	}

	void CreateBoardsSet(){

		// Keeps the previous set so MoveBoardSet can slide it out and destroy it.
		oldTempBoardSet = newTempBoardSet;

		newTempBoardSet = CreateBoards();

		StartCoroutine(MoveBoardSet());
		StartCoroutine(MoveMouse());
	}

	GameObject CreateBoards(){
		int row = 0;
		GameObject BoardParent = new GameObject("boardParent");
		BoardParent.transform.position = boardPozitions.position;
		boardsOnScreen = new List<ObjectSequence>();
		for(int i = 0; i < boardPozitions.childCount; i++){

			if(i%2 == 0){//two boards per row
				// Row numbers start at 1: children 0 and 1 are row 1, children 2 and 3 are row 2.
				row++;
			}

			Transform pozition = boardPozitions.GetChild(i);

			ObjectSequence board = Instantiate(boardPrefab, pozition.position, Quaternion.identity);
			board.gameObject.AddComponent<MouseEventSystem>().MouseEvent += doBoardClick;

			board.transform.parent = BoardParent.transform;
			SetBoardIndexes(board, row);

			boardsOnScreen.Add(board);
		}
		return(BoardParent);
	}

	void SetBoardIndexes(ObjectSequence board, int row){
		BridgeBoardWords bbw = board.GetComponent<BridgeBoardWords>();
		bbw.goodQuestionIndex = goodQuestionIndex;
		bbw.badQuestionIndex = badQuestionIndex;
		bbw.row = row;
	}

	void PutWordsOnBoards(){

		 float proc = 0F;
		 // The two boards of a row share one random value but flip sides, so one is good and one
		 // bad, e.g. 0.3 gives the first board 0.8 (bad) and the second, reusing 0.8, gets 0.3
		 // (good).
		 for(int i = 0; i < boardsOnScreen.Count; i++){
			
			proc = (i%2 == 0) ? Random.Range(0F, 1F) : proc;//randomize every second row

			proc = (proc < .5F) ? (proc + .5F) : (proc - .5F);//set the oposite

			BridgeBoardWords bbw = boardsOnScreen[i].GetComponent<BridgeBoardWords>();
			bbw.PutWordsOnBoards(boardsOnScreen[i], proc, wordRandoms);

			SetWordColor (boardsOnScreen [i], semiTransparent);
			// && binds before ||, so on the first question the first four boards stay opaque and
			// later only the first two; the rest start at half alpha.
			if(asked == 1 && i < 4 || i < 2){//highlight only the first rows
				SetWordColor (boardsOnScreen [i], normal);
			}
			if(asked == 1 && i < 2)//hide very first row on first level
			{
				SkipFirstRow(boardsOnScreen[i].gameObject);
				if(i < 1)
				{
					// Runs only on i == 0, so the first question starts asking row 2.
					rowToAsk++;//Skip 1st row for first question
				}
			}
		}
	}

	/*strating point in game*/
	void SkipFirstRow(GameObject board)
	{
		ClearCurrentRow(board);
		foot.CreateCharacterFoot(board, newTempBoardSet);
	}

	void SetWordColor(ObjectSequence board, Color color)
	{
		ObjectSequence words = board.transform.GetChild (0).GetComponent<ObjectSequence> ().GetCurrentSavedComponent<ObjectSequence> ();
		SpriteRenderer rend = words.CurrentChild.GetComponent<SpriteRenderer> ();
		rend.color = color;
	}

	void doBoardClick(GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK && canClick){
			
			// A board already clicked wrong is ignored and can't cost a second life.
			if(wordClickBad.Contains(target))
				return;

			BridgeBoardWords selectedWord = target.GetComponent<BridgeBoardWords>();
			
			// Clicks on boards outside the current row match neither branch and do nothing.
			if(selectedWord.goodQuestionIndex == goodQuestionIndex && selectedWord.row == rowToAsk){

				sManager.Play(goodFXClip);

				canClick = false;

				rowToAsk++;
				
				foot.CreateCharacterFoot(target, newTempBoardSet);
				ClearCurrentRow(target);
				wordClickBad.Clear();
				
				Debug.Log("good");
				
				// After row 5 the set is finished and the next question is built.
				if(rowToAsk > 5)
				{
					rowToAsk = 1;
					PutQuestion();
				}else{
					canClick = true;
				}
				
			}
			if(selectedWord.goodQuestionIndex != goodQuestionIndex && selectedWord.row == rowToAsk){

				sManager.Play(badFXClip);
				
				wordClickBad.Add(target);
				
				Debug.Log("bad");
				
				if(life.decreaseLifes() <= 0){
					canClick = false;
					Debug.Log ("End Game Bad");
					die (0);
				}
			}
		}
	}

	void ClearCurrentRow(GameObject target)
	{
		ObjectSequence board = target.GetComponent<ObjectSequence>();
		int index = boardsOnScreen.IndexOf(board);

		// Removes the word child of both boards in the row; the partner is index+1 for an even
		// index and index-1 for an odd one.
		Destroy(boardsOnScreen[(index%2 == 0)?(index + 1):(index - 1)].transform.GetChild(0).gameObject);
		Destroy(target.transform.GetChild(0).gameObject);

		// Lights the two boards of the next row: from index 2 that is 4 and 5, and from index 3
		// also 4 and 5. This is skipped once rowToAsk reaches 6.
		if(index%2 == 0 && (rowToAsk < 6)){
				SetWordColor(boardsOnScreen[index+2], normal);
				SetWordColor(boardsOnScreen[index+3], normal);
		}
		if(index%2 != 0 && (rowToAsk < 6)){
				SetWordColor(boardsOnScreen[index+1], normal);
				SetWordColor(boardsOnScreen[index+2], normal);
		}
	}

	IEnumerator MoveBoardSet(){
		// The first set appears at the origin at once; later sets tween in over 2 s while the old
		// one drops to y -10.85 and is then destroyed.
		if(asked == 1){
			newTempBoardSet.transform.position = Vector3.zero;
		}else{
			newTempBoardSet.transform.DOMoveY(0F, 2F).SetEase(Ease.Linear);
			oldTempBoardSet.transform.DOMoveY(-10.85F, 2F).SetEase(Ease.Linear);
			yield return new WaitForSeconds(2F);
			Destroy(oldTempBoardSet.gameObject);
		}
	}

	/// <summary>
	/// On later questions the mouse slides to mousePositions[0] and snaps to [1]; in every case the
	/// question is shown, the mouse drops to the height of [2], and clicks open after that 1 s
	/// move.
	/// </summary>
	IEnumerator MoveMouse(){
		if(asked != 1){
			mouse.DOMoveX(mousePositions[0].position.x, 2F).SetEase(Ease.Linear);
			yield return new WaitForSeconds(2F);
			mouse.position = mousePositions[1].position;
		}
		questionGroup.setCurrentChildIndex(goodQuestionIndex);//set current question
		mouse.DOMoveY(mousePositions[2].position.y, 1F).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1F);
		canClick = true;
	}

}
