/*
 * Plays one of two named animation clips on this object unless a cancel flag has been set.
 */
using UnityEngine;

public class animation_test : MonoBehaviour {

    private bool cancelAnim = false;
	
    private void CancelAnim()
    {
        // The flag is never cleared, so once this runs, AnimTest and AnimTest2 do nothing for the
        // rest of the component's life.
        cancelAnim = true;
        gameObject.animation.Stop();
    }

    private void AnimTest()
    {
        if (cancelAnim == false)
        {
            gameObject.animation.Play("camera_anim2");
        }
    }

    private void AnimTest2()
    {
        if (cancelAnim == false)
        {
            gameObject.animation.Play("camera_anim3");
        }
    }
}
