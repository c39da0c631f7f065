/*
 * Assigns podium ranks by score. ShowStage fills the order list, then repeatedly picks the highest
 * remaining score. Each pick sets the next rank slot to that character's characterIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils;
using EduUtils.Visual;

[System.Serializable]
public class MellalioCharacters
{
    public int characterIndex;
    public int score;
}

public class MellalioStage : MonoBehaviour {

    public ObjectSequence[] ranks;
    public MellalioCharacters[] characters = new MellalioCharacters[3];

    private List<int> charactersOrder = new List<int>();

    private int rankPos;

    public void ShowStage()
    {
        for (int i=0;i< characters.Length;i++)
            charactersOrder.Add(i);    

        for (int j = 0; j < characters.Length; j++)
            PutCharacterOnStage(characters.Length - j);

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Scans the first lenght remaining entries and, because the test is strict, lets ties go to
    /// the earlier entry, then removes the winner so the next call sees one fewer. Example: scores
    /// 5, 9, 9 pick characters 1, then 2, then 0.
    /// </summary>
    private void PutCharacterOnStage(int lenght)
    {
        int characterIndex = 0,
            score = int.MinValue,
            index = 0;

        for (int i=0;i< lenght;i++)
        {
            if(characters[charactersOrder[i]].score > score)
            {
                score = characters[charactersOrder[i]].score;
                characterIndex = characters[charactersOrder[i]].characterIndex;
                index = i;
            }
        }
        
        ranks[rankPos].setCurrentChildIndex(characterIndex);
        rankPos++;
        charactersOrder.RemoveAt(index);
    }
}
