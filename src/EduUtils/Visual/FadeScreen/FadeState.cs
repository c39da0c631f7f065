/*
 * Visibility of a fade screen: fully shown, hidden, or mid-transition.
 */
using UnityEngine;

namespace EduUtils.Visual.FadeScreen {
    public enum FadeState {

        VISIBLE = 0, INVISIBLE = 1, IN_TRANSITION = 2

    }
}
