/*
 * Component exposing two inspector-assigned transforms, InstancePoint and Hand, with no behaviour.
 */
using UnityEngine;

public class CharacterAnimController : MonoBehaviour {

    public Transform InstancePoint, Hand;
}
