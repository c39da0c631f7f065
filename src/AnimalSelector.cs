/*
 * Turns each button into a one-time choice. A click reports the button's slot in Buttons through
 * selectedDone, dims and disables that button, then shows Main and hides this selector.
 */
using UnityEngine;
using EduUtils.Events;

public class AnimalSelector : MonoBehaviour
{
    public Transform Main;
    public Transform[] Buttons;
    public UnityEngine.Events.UnityAction<int> selectedDone;
    void Start()
    {
        foreach (Transform t in Buttons)
        {
            t.gameObject.AddComponent<MouseEventSystem>().MouseEvent += ButtonClickEvent;
        }
    }

    private void ButtonClickEvent(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK)
        {
            // The index is the clicked transform's slot in Buttons, so the third button reports 2.
            int index = System.Array.IndexOf(Buttons,target.transform);
            if(selectedDone!= null)
            {
                selectedDone(index);
            }

            // Turning off the collider keeps a chosen button from being picked again when the
            // selector is shown later. Half alpha on it and on its first child marks it as used.
            Buttons[index].GetComponent<BoxCollider2D>().enabled = false;
            Buttons[index].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .5f);
            Buttons[index].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .5f);

            Main.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
}
