/*
 * Classifies interface elements as either a lesson or a game.
 */
using UnityEngine;

namespace EduUtils.Interface.CapitolInterface {
    public enum CapElementType {

        LESSON = 0, GAME = 1

    }
}
