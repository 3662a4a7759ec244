/*
 * Orbits the camera around a point for a set time, turning speed degrees per second about the
 * world up axis while keeping it aimed at the point.
 */
using UnityEngine;
using System.Collections;

public class MainCameraControl : MonoBehaviour {

	public void RotateAroundTarget(Vector3 target, float time, float speed) {
		StartCoroutine (RotateAround (target, time, speed));
	}

	IEnumerator RotateAround(Vector3 target, float time, float speed) {

		while (time > 0) {
			time -= Time.deltaTime;
			transform.RotateAround (target, Vector3.up, speed * Time.deltaTime);
			transform.LookAt (target);
			yield return null;
		}
	}
}
