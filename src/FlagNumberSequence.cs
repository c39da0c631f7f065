/*
 * Holds the flag's word sequence, whose child index BananaRaceGame compares with its target.
 */
using UnityEngine;

public class FlagNumberSequence : MonoBehaviour
{
	public EduUtils.Visual.ObjectSequence FlagWordSequence;

}
