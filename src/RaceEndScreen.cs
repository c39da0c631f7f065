/*
 * Builds a podium from characters' scores. ShowStage fills charactersOrder with every slot index.
 * It then places the highest-scoring remaining character into the next rank sequence, once per
 * character, removing each from charactersOrder, and finally activates the screen.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class ArrowCharacters
{
    public int characterIndex;
    public int score;
    public ArrowCharacters() { }
}
public class RaceEndScreen : MonoBehaviour {

    public ArrowCharacters[] characters = new ArrowCharacters[3];
    public SpriteRenderer overlay;
    public Transform content;
    private List<int> charactersOrder = new List<int>();
    private bool playerWon;

    EduUtils.Interface.MainGameScript gameMain;

    //rank
    public EduUtils.Visual.ObjectSequence[] ranks;
    private int rankPos;

    public void ShowStage()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            charactersOrder.Add(i);
        }

        for (int i = 0; i < characters.Length; i++)
        {
            // The length passed shrinks n, n-1 and so on, matching the entries left after each
            // removal.
            PutCharacterOnStage(characters.Length-i);
        }

        this.gameObject.SetActive(true);
    }

    private void PutCharacterOnStage(int lenght)
    {
        // Starting at int.MinValue lets any score win the first comparison. The strict > keeps the
        // earlier entry on ties.
        int tempIndex=0, tempScore=int.MinValue,tempPos=0;
        for (int i = 0; i < lenght; i++)
        {
            if (characters[charactersOrder[i]].score > tempScore)
            {
                tempScore = characters[charactersOrder[i]].score;
                tempIndex = characters[charactersOrder[i]].characterIndex;
                tempPos = i;
            }
        }

        // The rank shows the character's characterIndex, not its slot. For example, scores 5, 9
        // and 2 fill ranks 0, 1 and 2 with the characters scoring 9, 5 and 2.
        ranks[rankPos].setCurrentChildIndex(tempIndex);
        rankPos++;
        
        charactersOrder.RemoveAt(tempPos);
    }
}
