/*
 * Quits the application when the mouse is released over this object.
 */
using UnityEngine;

public class GameExit : MonoBehaviour {
    private void OnMouseUp() {
        Application.Quit();
    }
}
