/*
 * Callback contract for receiving a single key press as a Unity KeyCode.
 */
namespace Valrito.ToachMove
{
    using UnityEngine;

    public interface IGazeInputKeyboardGetter
    {
        void OnKeyPressed(KeyCode key);
    }
}
