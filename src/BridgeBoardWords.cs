/*
 * Picks the word a board shows from its proc value: under .5 it uses the good group, otherwise the
 * bad group, then a random word inside that group.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class BridgeBoardWords : MonoBehaviour {

	[ReadOnly]
	public int goodQuestionIndex = 0;
	[ReadOnly]
	public int badQuestionIndex = 0;
	[ReadOnly]
	public int row = 0;

	public void PutWordsOnBoards(ObjectSequence board, float proc, Randomizer[] wordRandoms){
		
		ObjectSequence words = board.transform.GetChild(0).gameObject.GetComponent<ObjectSequence>();
		words.setCurrentChildIndex(proc < .5F ? goodQuestionIndex : badQuestionIndex);
		// -1 marks a bad board, so the manager's click check never matches it.
		goodQuestionIndex = proc >= .5F ? -1 : goodQuestionIndex;
		words.GetCurrentSavedComponent<ObjectSequence>().setCurrentChildIndex(wordRandoms[proc < .5F ? goodQuestionIndex : badQuestionIndex].getRandom());

	}

}
