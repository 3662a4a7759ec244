/*
 * Plays the keeper's save animation and returns the keeper afterwards. StartAnimation waits, picks
 * a "katchUp" code and a delay from where the shot ends, and may slide the parent sideways with
 * MoveToPosition. It waits for the clip to nearly finish, clears the code and raises the reset
 * flag. LateUpdate sees that flag and starts the Reset coroutine, which restores the parent and
 * keeper transforms captured in Start. While ikActive is set, OnAnimatorIK pulls both hands toward
 * the ball point.
 */
using UnityEngine;
using System.Collections;

public class KeeperControl2 : MonoBehaviour {


	private Animator anim;
	public Vector3 startPos;
	private Vector3 parentStartPos;
	private Quaternion keeperStartRotation;

	private Vector3 rightHandObj;
	private Vector3 leftHandObj;

	public Transform rightHand;
	public Transform leftHand;

	public Vector3 endPos;

	private Vector3 ballEndPos;

	public bool  applyForce = false;
	private bool reset = false;

	public float distanceToBall = 0;

	public bool ikActive = false;


	void Start () {
        
		anim = GetComponent<Animator>();
		startPos = transform.localPosition;
		keeperStartRotation = transform.localRotation;
		parentStartPos = transform.parent.localPosition;

    }



	public IEnumerator StartAnimation(CurveParams c, float sec = 0) {
        
	    ballEndPos = c.strainghtEndPoint;

		Vector3 invDirection = (c.strainghtEndPoint - c.ballStartPosition);
		invDirection.Normalize ();


		// The hand target sits one unit back from the end point along the shot, toward the ball's
		// start.
		ballEndPos -= (invDirection * 1);

		endPos = c.strainghtEndPoint;



		int movePosition = 0;
		bool keeprMove = false;

		float waitPeriod = 0;

		yield return new WaitForSeconds (sec);

		ikActive = true;

		//THIS IS A HACK AS SOMETIMES THE KEEP MOVED FIRST ANIMATION WIT if and second is wrong

		if (endPos.y < 0.4f) {
			// Later checks override earlier ones. Example: x −3 at y 0.2 first matches 6, then
			// ends as 10 with a 0.5 s delay.
			if (endPos.x < 0.0f && endPos.x > -0.5f) {   
				movePosition = 1;
			}

			if (endPos.x < -0.5f) {
				movePosition = 6;
			}

			if (endPos.x > 0.5f) {
				movePosition = 7;
			}

			if (endPos.x < -2f) {
				movePosition = 10;
				waitPeriod = 0.5f;

			}	

			if (endPos.x > 2f) {
                movePosition = 11;
                waitPeriod = 0.5f;
			}
		}
		
		// A y of exactly 0.4 or 1.0 matches no branch, so movePosition stays 0.
		if (endPos.y > 0.4f && endPos.y < 1.0f) {

			if (endPos.x > -2f && endPos.x < -1f) {
                movePosition = 10;
				waitPeriod = 0.5f;
			}

			if (endPos.x < 2f && endPos.x > 1f) {
                movePosition = 11;
				waitPeriod = 0.5f;
			}
				
				
		}

		if (endPos.y > 1.0f) {
			if (endPos.x > -1f && endPos.x < 1f) {
				movePosition = 3;
				waitPeriod = 0.2f;
				keeprMove = true;

			}

			if (endPos.x < -1f) {
				movePosition = 4;
			}

			if (endPos.x > 1f) {
				movePosition = 5;
			}


		}

		Debug.Log ("0- Starting animations. Setting katchUp parameter to " + movePosition);
		yield return new WaitForSeconds (waitPeriod);
		// The chosen code is sent only after waitPeriod, which delays the dive for the far and
		// high cases.
		anim.SetInteger ("katchUp", movePosition);

		yield return null;


        if (keeprMove) {
			Debug.Log ("0.5 - moving michael parent container to position ");
			StartCoroutine (MoveToPosition (transform.parent.localPosition,endPos));

		}

		// Waits until the layer-0 state's normalized time reaches 0.99, i.e. the clip has nearly
		// finished.
		while (anim.GetCurrentAnimatorStateInfo (0).normalizedTime < 0.99f) {
			yield return null;
		}


        anim.SetInteger("katchUp", 0);

		while (anim.IsInTransition (0)) {
			yield return null;
		}

		keeprMove = false;
		applyForce = false;
		// The flag is consumed in LateUpdate, which starts Reset.
		reset = true;
		
	
	}

	void LateUpdate() {

		if (reset) {
			StartReset ();

			reset = false;
		}
			

	}
		
	void StartReset() {
		StartCoroutine (Reset());
	}

	void OnAnimatorIK() {

		if (ikActive) {

			//getting distance to ball 

			distanceToBall = Mathf.Clamp01 (Vector3.Distance (ballEndPos, leftHand.position));
			// The distance is clamped to 0..1, so the weight is 1 when the left hand is at the
			// target and 0 at one unit or farther. Both hands use the left hand's distance.
			anim.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1.0f - distanceToBall);
			anim.SetIKPosition (AvatarIKGoal.LeftHand, ballEndPos);

			anim.SetIKPositionWeight (AvatarIKGoal.RightHand, 1.0f - distanceToBall);
			anim.SetIKPosition (AvatarIKGoal.RightHand, ballEndPos);

        } else {
			anim.SetIKPositionWeight (AvatarIKGoal.RightHand, 0.0f);

			anim.SetIKRotationWeight (AvatarIKGoal.RightHand, 0.0f);

		}


	}

	 IEnumerator Reset() {

		Debug.Log ("resetting player controller: current position:" + transform.localPosition + ", will be set to: " + startPos);
		while (anim.IsInTransition (0)) {
			Debug.Log ("   ... animation in second transition...");
			yield return null;
		}
			

		// Root motion is turned off while the transforms are restored and turned back on
		// afterwards.
		anim.applyRootMotion = false;
		transform.parent.localPosition = parentStartPos;
		anim.animatePhysics = true;
		anim.animatePhysics = false;
		transform.localPosition = startPos;
		transform.localRotation = keeperStartRotation;
		anim.applyRootMotion = true;
	}



	IEnumerator MoveToPosition(Vector3 startPoint, Vector3 endPoint) {

		float time = 0.8f;
		float rate = 1.0f / time;
		float i = 0.0f;

		Vector3 pos = transform.parent.localPosition;

		// The slide starts 0.4 s after the coroutine begins. The loop then runs for about 0.8 s
		// and changes only the parent's x.
		yield return new WaitForSeconds (0.4f);

		while (i < 1.0f) {



			i += Time.deltaTime * rate;
            pos.x = GlobalHelper.QuadEaseInOut (i, startPoint.x, endPoint.x, rate);
            
            transform.parent.localPosition = pos;
			yield return null;

		}

	}

	IEnumerator MatchToTarget (Vector3 endPos) {



		yield return null;

	}
					



}
