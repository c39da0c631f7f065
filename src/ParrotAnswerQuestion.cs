/*
 * Holds one variant's feather, answer selector and per-answer sequences.
 */
using UnityEngine;
using EduUtils.Visual;

public class ParrotAnswerQuestion : MonoBehaviour 
{
    public ObjectSequence feather;
    public ObjectSequence answerSequence;

    public ObjectSequence[] answers;
}
