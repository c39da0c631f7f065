/*
 * Holds the label that a sign is matched against the song clip's name.
 */
using UnityEngine;

public class SignIndex : MonoBehaviour 
{
    public string sign;
}
