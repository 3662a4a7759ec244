/*
 * Runs one challenge level. Init records start positions, builds the UI, subscribes to
 * GameTrigger.BallHit and enables input. Shoot launches the ball, starts the keeper's animation
 * and counts the shot, then AfterShot waits shotTime and either resets for the next shot or calls
 * EndLevel. EndLevel unsubscribes, turns the score into cups, grants rewards only for cups above
 * the stored best, saves and shows the results. OnHit adds each target's points to score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControllerChallenge : LevelController {
	/// <summary>
	/// Set in Awake; GamePlayController reads it once level 7 has loaded.
	/// </summary>
	public static LevelControllerChallenge instance;

	//scene objects, set in the scene
	public SwipeCatcher swipeCatcher;
	public ChallengeUI challengeUI;
	public GameObject ballMenuIcon;
	public GameObject results;

	//first id of the level's UI items
	const int uiID = 90000;
	//seconds from a shot until the ball has settled
	const float shotTime = 3f;

	public int score;
	public int singleHitAims;

	/// <summary>
	/// Instance IDs of the targets already counted, so each one counts once.
	/// </summary>
	private HashSet<int> aimsHit = new HashSet<int>();
	private KeeperControl2 keeperControl;
	private Vector3 keeperParentStartPosition;
	private Transform topBar;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// thisLevel and mainLoader must be set first: ResetStats reads thisLevel.maxShots, and
	/// GamePlayController assigns both before calling.
	/// </summary>
	public override void Init() {
		ResetStats();

		ballStartPosition = ball.position;
		shooterStartPosition = shooter.position;
		shooterStartRotation = shooter.rotation;
		keeperStartPosition = keeper.localPosition;
		keeperParentStartPosition = keeper.parent.localPosition;
		keeperControl = keeper.GetComponent<KeeperControl2>();

		swipeCatcher.Init(this);

		challengeUI.Init(this);
		challengeUI.MakeTopBar(uiID);
		challengeUI.MakeEndGamePopUp(uiID);
		challengeUI.MakeSwipeCatcher();
		topBar = UIItemsController.Instance.GetUIItem(challengeUI.mainUIHolderID).GetTransform();
		ShotsHelper.UpdateShotsLeft(shotsLeft);

		// Removed again in EndLevel and OnDestroy, whichever comes first.
		GameTrigger.BallHit += OnHit;

		SwipeCatcher.inputEnabled = true;
		PauseButton.pauseEnabled = true;
		canShoot = true;

		SoundControler.Instance.PlaySound("msc_stadiumCrowdIdle_01", true);

		Debug.Log("[LevelControllerChallenge] level " + thisLevel.ID + " started, shots: " + shotsLeft);
	}

	protected override void ResetStats() {
		shotsLeft = thisLevel.maxShots;
		score = 0;
		singleHitAims = 0;
		aimsHit.Clear();
	}

	public override void Shoot(CurveParams c) {
		// Ignores a new shot while the previous one is still in flight or when no shots are left.
		if (!canShoot || shotsLeft <= 0) {
			return;
		}
		canShoot = false;

		endPos = c.strainghtEndPoint;
		Vector3 velocity = GlobalHelper.GetTrajectoryVelocity(ball.position, endPos, 1f, Physics.gravity);
		ball.rigidbody.velocity = velocity;
		Debug.Log("[LevelControllerChallenge] shot to " + endPos + ", ball velocity: " + velocity);

		Debug.Log("[LevelControllerChallenge] keeper dives to " + endPos);
		keeperControl.StartCoroutine(keeperControl.StartAnimation(c));

		// Counted after the launch, and both shot displays show the new count.
		shotsLeft--;
		challengeUI.ChangeShots(shotsLeft);
		ShotsHelper.UpdateShotsLeft(shotsLeft);

		StartCoroutine(AfterShot());
	}

	public override void ShowBallMenu(Vector3 touchPoint) {
		BallMenu.Open();
	}

	//a tap on the ball menu's icon opens the menu
	void Update() {
		RaycastHit hit;
		// Only a press on the ball menu icon, seen through the main camera, opens the menu.
		if (SwipeCatcher.inputEnabled && Input.GetMouseButtonDown(0)
		    && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == ballMenuIcon) {
			ShowBallMenu(Input.mousePosition);
		}
	}

	public void BoxCounterIncrease(int instanceID) {
		// HashSet.Add returns false for an ID already seen, so the count does not change on a
		// repeat.
		if (aimsHit.Add(instanceID)) {
			singleHitAims++;
		}
	}

	public void TNTCounterIncrease(int instanceID) {
		if (aimsHit.Add(instanceID)) {
			singleHitAims++;
		}
	}

	void OnHit(Blocker blocker) {
		score += blocker.points;
		Debug.Log("[LevelControllerChallenge] hit " + blocker.blockerType + ": +" + blocker.points + ", score: " + score);
	}

	IEnumerator AfterShot() {
		yield return new WaitForSeconds(shotTime);

		// With maxShots 3, the third shot leaves 0, so the level ends instead of resetting.
		if (shotsLeft > 0) {
			ResetShot();
			canShoot = true;
		} else {
			EndLevel();
		}
	}

	void ResetShot() {
		ball.gameObject.SetActive(true);
		ball.rigidbody.velocity = Vector3.zero;
		ball.position = ballStartPosition;

		// The keeper's coroutines are stopped before his position is restored so that a running
		// dive can't move him again.
		keeperControl.StopAllCoroutines();
		keeper.parent.localPosition = keeperParentStartPosition;
		keeper.localPosition = keeperStartPosition;

		shooter.position = shooterStartPosition;
		shooter.rotation = shooterStartRotation;
	}

	void EndLevel() {
		GameTrigger.BallHit -= OnHit;
		SwipeCatcher.inputEnabled = false;
		PauseButton.pauseEnabled = false;

		// Thresholds are checked from lowest to highest, each overriding the last. With bronze 10,
		// silver 20, gold 30 and a score of 25, the result is 2.
		int cups = 0;
		if (score >= thisLevel.pointsForBronze) {
			cups = 1;
		}
		if (score >= thisLevel.pointsForSilver) {
			cups = 2;
		}
		if (score >= thisLevel.pointsForGold) {
			cups = 3;
		}
		int oldCups = thisLevel.scoreTrophies;

		LevelResults res = new LevelResults();
		res.won = cups > 0;
		res.score = score;
		res.aims = singleHitAims;
		res.shots = thisLevel.maxShots - shotsLeft;
		res.levelID = thisLevel.ID;

		//rewards only for the cups above the previous best
		if (cups > 0 && oldCups < 1) {
			// With a previous best of 1 and 3 cups now, only the silver and gold rewards are
			// given.
			res.rewardBronzeType = thisLevel.challengeBronzeRewardID;
			res.rewardBronzeNum = thisLevel.challengeBronzeRewardCount;
			GiveReward(res.rewardBronzeType, res.rewardBronzeNum);
		}
		if (cups > 1 && oldCups < 2) {
			res.rewardSilverType = thisLevel.challengeSilverRewardID;
			res.rewardSilverNum = thisLevel.challengeSilverRewardCount;
			GiveReward(res.rewardSilverType, res.rewardSilverNum);
		}
		if (cups > 2 && oldCups < 3) {
			res.rewardGoldType = thisLevel.challengeGoldRewardID;
			res.rewardGoldNum = thisLevel.challengeGoldRewardCount;
			GiveReward(res.rewardGoldType, res.rewardGoldNum);
		}
		// The global score grows by the cups gained: from 1 to 3 adds 2. A worse result leaves the
		// stored best alone.
		if (cups > oldCups) {
			mainLoader.playerDataHolder.ChangeGlobalScores(cups - oldCups);
			thisLevel.scoreTrophies = cups;
		}
		res.bestScore = thisLevel.scoreTrophies;

		Debug.Log("[LevelControllerChallenge] level " + thisLevel.ID + " ended, score: " + score + ", aims: " + singleHitAims + ", cups: " + cups + " (best before: " + oldCups + ")");

		mainLoader.gameDataHolder.lastResults = res;
		if (cups == 3) {
			GameDataHolder.sessionPerfectScores++;
		}
		// Run on gameDataHolder, so the save does not depend on this object staying alive.
		mainLoader.gameDataHolder.StartCoroutine(mainLoader.gameDataHolder.SaveData());
		results.SetActive(true);

		challengeUI.ShowRewards(oldCups, res.won ? EGamePlayWinState.won : EGamePlayWinState.lost);
	}

	void GiveReward(ERewardType type, int count) {
		// Water goes to the second count and VIP cards to the third. Any other type except none is
		// passed as a ball type by its numeric value.
		if (type == ERewardType.water) {
			mainLoader.playerDataHolder.ChangeGlobalScores(0, count, 0);
		} else if (type == ERewardType.vipCard) {
			mainLoader.playerDataHolder.ChangeGlobalScores(0, 0, count);
		} else if (type != ERewardType.none) {
			mainLoader.playerDataHolder.ChangeBalls((BallType)type, count);
		}
	}

	/// <summary>
	/// Also unsubscribes when the level is destroyed before it ends, and removes the top bar that
	/// Init looked up.
	/// </summary>
	void OnDestroy() {
		GameTrigger.BallHit -= OnHit;
		if (topBar != null) {
			Destroy(topBar.gameObject);
		}
	}
}
