/*
 * Builds a row of ball icons under ballSelection in Start and switches between the collapsed icon
 * and the open selection through the static Open and Close. Open and Close go through the instance
 * stored in Start, so calling them before Start has run throws a NullReferenceException.
 */
using UnityEngine;

public class BallMenu : MonoBehaviour {

	public GameObject ballSelection;
	public GameObject ballMenuIcon;

	public GameObject ballIconPrefab;

	static BallMenu _instance;

	// Use this for initialization
	void Start () {
		ballMenuIcon.SetActive (true);
		ballSelection.SetActive (false);

		// Stored for the static Open and Close; a later BallMenu's Start replaces it.
		_instance = this;

		// Icons are placed 150 units apart to the right: Basic at +150, then each owned type at
		// +300, +450 and so on.
		Vector3 offset = new Vector3 (150f, 0, 0);

		GameObject x = Instantiate (ballIconPrefab, transform.position + offset, Quaternion.identity) as GameObject;
		offset.x += 150f;
		
		// Basic is always listed first, whatever the player owns.
		x.GetComponentInChildren<BallIconHelper>().Setup(BallType.Basic);
		x.transform.parent = ballSelection.transform;
		
		foreach (BallType t in PlayerDataHolder.instance.player.myBalls.Keys){
			// Only ball types with a count above zero get an icon; entries at zero are skipped and
			// leave no gap.
			if(PlayerDataHolder.instance.player.myBalls[t] > 0){
				x = Instantiate (ballIconPrefab, transform.position + offset, Quaternion.identity) as GameObject;
				offset.x += 150f;
				
				x.GetComponentInChildren<BallIconHelper>().Setup(t);
				x.transform.parent = ballSelection.transform;
			}
		}

	}

	public static void Open(){
		// Swipe input stays off while the selection is open; Close turns it back on.
		SwipeCatcher.inputEnabled = false;

		_instance.ballSelection.SetActive (true);
		_instance.ballMenuIcon.SetActive (false);
	}

	public static void Close(){
		SwipeCatcher.inputEnabled = true;

		_instance.ballSelection.SetActive (false);
		_instance.ballMenuIcon.SetActive (true);
	}
}
