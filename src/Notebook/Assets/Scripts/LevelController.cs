using UnityEngine;

/// <summary>
/// Base for level modes; every hook here is empty and does nothing unless a subclass overrides it.
/// </summary>
public class LevelController : MonoBehaviour {
	public Transform shooter;
	public Transform keeper;
	public Transform ball;
	public Transform gateTrigger;
	public MainLoader mainLoader;

	public Vector3 ballStartPosition;
	public Vector3 shooterStartPosition;
	public Quaternion shooterStartRotation;
	public Vector3 keeperStartPosition;
	public Vector3 endPos;
	//cur lvl tries
	public bool canShoot = true;

	public bool reset = false;
	//cur lvl
	public int shotsLeft;

	//this holds statitics about the current shot for the current level: number of shots,  etc
    public Level thisLevel;

	public virtual void Init() {

	}

	protected virtual void ResetStats() {

	}
	


	/* receives the paramters for the shot:
	 * - direction
	 * - strenght
	 * and positions the player acordinglyReceives the moving direction and strenght
	 * -9 short
	 * -0 standing still
	 * +4,5,6 medium left
	 * -+2,7,8 long
	 * -+1,2, 3 medium right
	 * 
	 * 
	 * */

	public virtual void Shoot(float shotLength, Vector3 shotDirection, float shotStrength) {


	}

	/// <summary>
	/// Overload that takes the full curve parameters; the base version ignores them.
	/// </summary>
	public virtual void Shoot(CurveParams c) {


	}

	public virtual void ShowBallMenu(Vector3 touchPoint)
	{

	}


}
