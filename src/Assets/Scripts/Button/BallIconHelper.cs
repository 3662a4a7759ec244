/*
 * Shows one ball type as a menu icon with the player's count of it; a click stores that type in
 * the shared selectedBall and closes the ball menu.
 */
using UnityEngine;

public class BallIconHelper : MonoBehaviour
{
	public static BallType selectedBall = BallType.Basic;

	BallType ball;

	public void Setup (BallType t)
	{
		ball = t;
		renderer.material.mainTexture = TextureHelper.GetBallIcon (t);

		int count = 0;
		PlayerDataHolder.instance.player.myBalls.TryGetValue (t, out count);
		// A type the player doesn't own shows 0, and the Basic ball shows no count.
		GetComponentInChildren<TextMesh> ().text = t == BallType.Basic ? string.Empty : count.ToString ();
	}

	void OnMouseDown ()
	{
		selectedBall = ball;
		BallMenu.Close ();
	}
}
