/*
 * Declares mouse and keyboard event kinds, and the interface a handler implements to track hover
 * state and receive dispatched mouse events.
 */
using UnityEngine;

namespace EduUtils.Events {
    public enum MouseEventType {

        CLICK = 0, DOUBLE_CLICK = 1, OVER = 2, ENTER = 3, DOWN = 4, PRESSED = 5, UP = 6, EXIT = 7

    }

    public enum KeyboardEventType {

        UP = 0, DOWN = 1, PRESSED = 2

    }


    public interface IMouseEventSystem {
        bool entered { get; set; }

        bool canProces { get; }

        void dispatchMouse(MouseEventType type);
    }
}
