/*
 * An empty Unity behaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class TrainingLevelUI : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}
}
