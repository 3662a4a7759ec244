/*
 * Drives the keeper with an Animator and a sideways slide. JumpToPosition picks a movePosition
 * code from the target's height and x, then starts JumpHorizontal. JumpHorizontal raises v by
 * Time.deltaTime each frame, sets x to 2v and feeds v to "Direction" until |v| reaches pos.x /
 * 2.5, then triggers "jumpAfterMove". Reset clears these and returns to the position stored in
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class KeeperControl : MonoBehaviour {
	private Animator anim;
	public Transform hips;
	private Vector3 startPos;
	public bool hipsManualControl = false;
	private Vector3 hipsPos;
	private bool isAI;

	public int movePosition = -1;

	public float v;

	void Awake () {
		anim = GetComponent<Animator>();
		startPos = transform.position;
	}

	public void Reset() {
		hipsManualControl = false;
		v = 0;
		transform.position = startPos;
		movePosition = -1;
		anim.SetBool ("jumpAfterMove", false);
	}


	void Update () {
	
	}

	void LateUpdate() {

	}

	void FixedUpdate() {
		
	}



	public void JumpToPosition(Vector3 pos) {

		if (pos.y <= 0.4f) {
			//stays down
			movePosition = 1;
		} 
		// The checks run in order, and a later match overwrites an earlier one. A target with y
		// between 0.4 and 0.7 and x of 7 or more leaves movePosition unchanged.
		if (pos.y > 0.4f && pos.x < 7f) {
			//jumps left
			movePosition = 2;
		}

		if (pos.y >= 0.7f && pos.x >= 7f) {
			//jumps right
			movePosition = 3;
		}


		Debug.Log ("Kicker control: pos: "+ pos + ", set int: "+ movePosition + ", v:" + v);


		float maxVal = 2.5f;	
		float div = pos.x / maxVal;
		// Example: pos.x 5 gives a limit of 2, reached after about 2 s.
		StartCoroutine (JumpHorizontal (div, pos));


	}
		

	IEnumerator JumpHorizontal(float maxVal, Vector3 endPos) {


		v = 0;

		float marker = 1;
		if (maxVal < 0) {
			marker = -1;
		}

		Vector3 pos = transform.position;

		while (Mathf.Abs(v) < Mathf.Abs(maxVal)) {


			v += marker * Time.deltaTime;

			// x is twice v, so a limit of 2 ends near x = 4.
			pos.x = v + v;
			transform.position = pos;
			anim.SetFloat ("Direction", v);


			yield return null;

		}

		anim.SetFloat ("Direction", 0);
		anim.SetBool ("jumpAfterMove", true);

		v = 0;
				

	}
	                

}
