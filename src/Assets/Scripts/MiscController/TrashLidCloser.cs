/*
 * When an object named Ball enters this trigger, the assigned lid's rigidbody is made
 * non-kinematic and woken so physics moves it, and the ball is deactivated.
 */
using UnityEngine;
using System.Collections;

public class TrashLidCloser : MonoBehaviour {
    public Transform lid;

    private void CloseLid()
    {
        Debug.Log("Close lid fiered!");
        // The lid is optional; with none assigned, only the ball is disabled.
        if (lid != null)
        {
            lid.rigidbody.isKinematic = false;
            lid.rigidbody.WakeUp();
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        Debug.LogError("LID");
        if (collider.gameObject.name == "Ball")
        {
            CloseLid();
            StartCoroutine(DisableBall(collider.transform));
        }
    }

    IEnumerator DisableBall(Transform ball)
    {
        while (true)
        {
            ball.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            break;
        }

        
    }
}
