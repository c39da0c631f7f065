/*
 * Runs one physics puzzle level whose characters are told apart by ObjectSequence child index: 0
 * rhino, 1 squirrel, 2 zebra. Start counts rhinos, stores starting positions and hooks collider
 * events on each character's active child. The collision and trigger handlers set per-kind success
 * flags, and CheckLevel raises NextLevel once all three are set. A squirrel or zebra landing in
 * mud raises WrongCharacterFall instead. ResetLevel restores positions, flags and ghinda, and
 * EndGame hides every character.
 */
using System;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public class SquirrelPuzzleLevel : MonoBehaviour {
    public Animator mudSplash;
    public ObjectSequence[] characters;
    public Transform ghinda;

    public bool squirrel, zebra, rhino;

    private Vector3 ghindPosition;

    private int rhinoInMud;
    [ReadOnly] public int rhinoNumber;

    List<Vector3> characterPositionsList = new List<Vector3>();

    public event UnityAction<SquirrelPuzzleLevel> WrongCharacterFall;
    public event UnityAction<SquirrelPuzzleLevel> NextLevel;


    void Start () {
        rhinoNumber = 0;
        ghindPosition = ghinda.position;

        foreach (ObjectSequence os in characters) {

            if (os.CurrentChildIndex == 0) {
                rhinoNumber++;
            }

            // Every character gets a collision listener, but only index-1 characters also get a
            // trigger listener, so ghinda is picked up only through them.
            os.CurrentChild.AddComponent<ColliderEventSystem>().ColliderEntered += doCollision;
            if (os.CurrentChildIndex == 1) {
                os.CurrentChild.GetComponent<ColliderEventSystem>().TriggerEntered += doTrigger;
            }

            // Positions are stored in characters order; ResetLevel restores them by that same
            // index.
            characterPositionsList.Add(os.CurrentChild.transform.position);
        }
    }

    private void doTrigger(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (eventTarget.tag == "squirrel" && other.tag == "ghinda")
        {
            other.gameObject.SetActive(false);
            Debug.Log("Squirrel GOOD");
            squirrel = true;

            CheckLevel();
        }
    }

    private void doCollision(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Zebra succeeds when a zebra-tagged character collides with another zebra-tagged object.
        if (eventTarget.tag == "zebra" && other.tag == "zebra")
        {
            Debug.Log("Zebra GOOD");
            zebra = true;
            CheckLevel();
        }

        if (other.tag == "mud") {

            // Any character touching mud spawns a splash at its position and is hidden, whatever
            // its tag.
            GameObject splash = Instantiate(mudSplash.gameObject, eventTarget.transform.position, Quaternion.identity);
            eventTarget.gameObject.SetActive(false); //hide caracter

            if (eventTarget.tag == "rhino") {
                rhinoInMud++;
                // The flag is set only once every rhino counted in Start is in mud. With two
                // rhinos, the first one in mud leaves rhino false, so CheckLevel does nothing yet.
                if (rhinoInMud == rhinoNumber) {
                    rhino = true;
                }
                
                Debug.Log("Rhino GOOD");
                CheckLevel();
            }

            if (eventTarget.tag == "squirrel") {
                Debug.Log("Fall out squirrel");
                // A lost squirrel or zebra clears its flag before the failure event, so a later
                // CheckLevel cannot succeed with it.
                squirrel = false;
                DispachCompleteWrongCharacterFall();
            }

            if (eventTarget.tag == "zebra") {
                Debug.Log("Fall out zebra");
                zebra = false;
                DispachCompleteWrongCharacterFall();
            }

            Destroy(splash, 0.917f);
        }    
    }

    /// <summary>
    /// rhinoInMud is zeroed before dispatching, so a repeated level starts counting rhinos from
    /// zero.
    /// </summary>
    private void CheckLevel() {
        if (squirrel && zebra && rhino) {
            rhinoInMud = 0;
            DispachCompleteNextLevelComplete();
        }
    }

    /// <summary>
    /// Flags are cleared only for kinds actually present in characters. Every character is
    /// reactivated, moved back, unrotated and frozen in place.
    /// </summary>
    public void ResetLevel() {

        ghinda.gameObject.SetActive(true);
        ghinda.position = ghindPosition;
        rhinoInMud = 0;

        for (int i = 0; i < characters.Length; i++) {
            characters[i].CurrentChild.SetActive(true);

            if (characters[i].CurrentChildIndex == 0) { //rhino
                rhino = false;
            }

            if (characters[i].CurrentChildIndex == 1) { //squirrel
                squirrel = false;
            }

            if (characters[i].CurrentChildIndex == 2) { //zebra
                zebra = false;
            }

            characters[i].CurrentChild.transform.position = characterPositionsList[i];
            characters[i].CurrentChild.transform.localRotation = Quaternion.identity;

            ResetCharcterRigidBody(characters[i].CurrentChild.GetComponent<Rigidbody2D>());
        }
    }

    /// <summary>
    /// Zeroes velocity and freezes position. SquirrelPuzzleManager's start handler sets constraints
    /// to None to let the physics run again.
    /// </summary>
    private void ResetCharcterRigidBody(Rigidbody2D rb) {
        rb.velocity = Vector3.zero;

        rb.freezeRotation = true;
        rb.freezeRotation = false;

        rb.constraints = RigidbodyConstraints2D.FreezePosition;
    }

    private void DispachCompleteNextLevelComplete()
    {
        if (NextLevel != null) NextLevel(this);
    }

    private void DispachCompleteWrongCharacterFall()
    {
        if (WrongCharacterFall != null) WrongCharacterFall(this);
    }

    /// <summary>
    /// Hides the active child of every character at game end.
    /// </summary>
    public void EndGame() {
        for (int i = 0; i < characters.Length; i++) {
            characters[i].CurrentChild.SetActive(false);
        }
    }
}
