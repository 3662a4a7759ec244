/*
 * Touch hooks that do nothing until a subclass overrides them.
 */
using UnityEngine;

public class Touchable : MonoBehaviour {

    public virtual void OnTouchDown() {
    }

    public virtual void OnTouchDrag() {
    }

    public virtual void OnTouchUp() {
    }
}
