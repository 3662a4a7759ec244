/*
 * Turns a mouse or touch swipe that starts in a small band at the bottom centre of the screen into
 * a curved shot passed to a LevelController. Update polls button 0 and sends each frame to the
 * down, drag or up handler. A valid press starts two coroutines: one decays a strength value, the
 * other tracks the swipe for up to one second. When that window closes, or the release ends it
 * sooner, and a drag was seen, the finger trail's first, middle and last points are mapped into
 * world space as CurveParams for Shoot. Init must run first so the finger trail exists.
 */
using UnityEngine;
using System.Collections;

public class SwipeCatcher : Touchable {

    /// <summary>
    /// Set in Start, so the last instance to start is the one stored.
    /// </summary>
    public static SwipeCatcher instance;
    /// <summary>
    /// Both this flag and GamePlayController.inputEnabled must be true for any touch handler to
    /// act.
    /// </summary>
    public static bool inputEnabled = false;

    public LevelController control;
    /// <summary>
    /// Set to 10 on a valid press and lowered by DecreaseStrength until release.
    /// </summary>
    private float strength = 0;

    private Vector3 startMousePos;
    private Vector3 endMousePos;

    private float shotLength;
    private Vector3 shotDirection;
    private bool correctShoot = false;

    private bool shotRelease = false;

    /// <summary>
    /// Seconds left in the swipe window; ResetValues restores it to one second for each press.
    /// </summary>
    private float shootTime = 1f;

    private float maxX = 0;
    private float minX = 0;

    public bool dragRegistered = false;

    private FingerTrail fingerTr;


    private bool swipeStarted = false;

    void Start() {
        instance = this;
    }

    public void Init(LevelController l) {
        control = l;
        Debug.Log("[Swipe Control] initialized. control object : " + control);

        // The trail object is parented under this one. Drags only start a trail while fingerTr is
        // set, so the trail-based shot code in StartShootTime is reached only after Init.
        GameObject newFinger = Instantiate(Resources.Load("prefabs/Other/FingerTrail", typeof(GameObject))) as GameObject;
        newFinger.transform.parent = transform;
        fingerTr = newFinger.GetComponent<FingerTrail>();
        fingerTr.Init();
    }


    public override void OnTouchDown() {

        if(!GamePlayController.inputEnabled)
            return;
        if(!inputEnabled)
            return;

        swipeStarted = true;

        Debug.Log("touch down");

        ResetValues();

        float touchX = (Input.mousePosition.x) / (Screen.width);
        float touchY = (Input.mousePosition.y) / (Screen.height);

        // The press must fall between 40% and 60% of the screen width and in the bottom 20% of its
        // height. For example, x = 450 on a 1000-pixel-wide screen gives 0.45 and passes.
        if(touchX > 0.6f || touchX < 0.4f || touchY > 0.2f) {
            swipeStarted = false;
            return;
        }

        startMousePos = Input.mousePosition;
        strength = 10;
        // Started by name so the StopCoroutine("DecreaseStrength") calls can stop it.
        StartCoroutine("DecreaseStrength");
        StartCoroutine(StartShootTime());
    }

    public override void OnTouchDrag() {

        if(!GamePlayController.inputEnabled)
            return;
        if(!inputEnabled)
            return;

        if(!swipeStarted)
            return;

        // Only the first drag frame of a swipe starts the trail, and none starts once the shot is
        // released.
        if(!dragRegistered && !shotRelease) {
            if(fingerTr != null) {
                StartCoroutine(fingerTr.DrawFingerTrail());
                dragRegistered = true;
            }
        }
    }

    public override void OnTouchUp() {

        if(!GamePlayController.inputEnabled)
            return;
        if(!inputEnabled)
            return;

        if(!swipeStarted)
            return;

        swipeStarted = false;

        shotRelease = true;

        StopCoroutine("DecreaseStrength");
    }

    private void ResetValues() {
        strength = 0;
        shootTime = 1f;
        shotRelease = false;
        dragRegistered = false;
        maxX = 0;
    }

    /// <summary>
    /// At 10 per second, the starting value of 10 reaches zero after about one second and is
    /// clamped there.
    /// </summary>
    private IEnumerator DecreaseStrength() {
        while(true) {
            strength -= Time.deltaTime * 10;

            if(strength <= 0) {
                strength = 0;
                break;
            }
            yield return null;
        }
    }

    private IEnumerator StartShootTime() {
        int side = 0;
        while(shootTime > 0) {
            shootTime -= Time.deltaTime;
            side = GetDirection();
            GetMaxX(side);
            if(shotRelease) {
                break;
            }
            yield return null;
        }

        if(dragRegistered) {
            // If the window ran out while the button was still held, the shot is released here.
            if(!shotRelease) {
                shotRelease = true;
                StopCoroutine("DecreaseStrength");
            }

            //make a gate and middleCurvePoint params

            Vector3 middleCurvePoint = fingerTr.GetMiddlePoint();
            // +1 or -1 tells which side of the chord from the first point to the middle point the
            // middle of the trail bowed toward.
            int fingerCurveSide = GetDirectionToLine(fingerTr.GetFirstPoint(),middleCurvePoint,fingerTr.GetLastPoint());

            Vector3 curveDirection = Vector3.Cross(fingerTr.GetFirstPoint() - fingerTr.GetLastPoint(), Vector3.forward);
            curveDirection.Normalize();

            Vector3 mSl = GlobalHelper.GetMiddleVector(fingerTr.GetFirstPoint(), fingerTr.GetLastPoint());

            // How far the trail bowed away from the midpoint of its chord; the curve offset below
            // is twice this.
            float dist = Vector3.Distance(middleCurvePoint, mSl);

            Vector3 toSPos = Camera.main.transform.localPosition;

            float range = Mathf.Abs(toSPos.z);
            Vector3 first = Camera.main.ScreenToWorldPoint(new Vector3(startMousePos.x, startMousePos.y, range));
            // The end point is projected 11.5 units deeper than the start point.
            Vector3 endPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, range + 11.5f));

            Vector3 third = GlobalHelper.GetMiddleVector(first, endPos);

            Debug.DrawRay(first, endPos - first, Color.red, 15);

            Vector3 curveWorldDirection = Vector3.Cross(endPos - first, Vector3.up);
            curveWorldDirection.Normalize();

            // The curve point is pushed sideways, at right angles to the world swipe and against
            // fingerCurveSide.
            Vector3 curveMiddlePoint = third + curveWorldDirection * (-fingerCurveSide) * (dist * 2);

            Plane plane = new Plane(-Vector3.forward, new Vector3(0, 0, 11.5f));
            Ray myRay = new Ray(new Vector3(0, 0, 0), (curveMiddlePoint - first).normalized);
            Vector3 curveGatePoint = new Vector3();
            float newDist;
            // If the ray misses the plane at z = 11.5, curveGatePoint stays the zero vector.
            if(plane.Raycast(myRay, out newDist)) {
                curveGatePoint = myRay.GetPoint(newDist);
            }

            Debug.DrawRay(third, curveMiddlePoint - third, Color.red, 15);

            Debug.DrawRay(first, curveGatePoint - first, Color.red, 15);


            // This works out to 100 × endPos.x, so the sign is 1 when the end lies right of x = 0.
            // For example, x = 2 gives 200, which yields 1.
            int gateEndSide = GetDirectionToLine(new Vector3(0, 0, 0),endPos,new Vector3(0,100,0));

            float distM = Vector3.Distance(third, curveMiddlePoint);

            CurveParams c = new CurveParams(endPos, curveMiddlePoint, curveGatePoint, gateEndSide, 0, distM, first);

            control.Shoot(c);
            StartCoroutine(fingerTr.Reset());
        }
    }

    /// <summary>
    /// Widens the maxX/minX range of the pointer's world x at depth 10 and returns marker
    /// unchanged.
    /// </summary>
    private int GetMaxX(int marker) {
        Vector3 m1 = Input.mousePosition;
        Vector3 m2 = Camera.main.ScreenToWorldPoint(new Vector3(m1.x,m1.y,10));
        if(m2.x > maxX)
            maxX = m2.x;
        if(m2.x < minX)
            minX = m2.x;

        return marker;
    }

    private int GetDirection() {
        int side = 0;
        Vector2 A = new Vector2(startMousePos.x, startMousePos.y);
        Vector2 B = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector3 SA = new Vector2(startMousePos.x, startMousePos.y + 100);
        // This reduces to 100 × (current x − start x). For example, start 300 and current 350 give
        // 5000, which yields side 1.
        float dir = AngleDir(A, B, SA);
        if(dir > 0) {
            side = 1;
        } else if(dir < 0) {
            side = -1;
        }
        return side;
    }

    private int GetDirectionToLine(Vector3 ft, Vector3 sd, Vector3 td) {
        int side = 0;
        Vector2 A = new Vector2(ft.x, ft.y);
        Vector2 B = new Vector2(sd.x, sd.y);
        Vector3 SA = new Vector2(td.x, td.y);
        float dir = AngleDir(A, B, SA);
        if(dir > 0) {
            side = 1;
        } else if(dir < 0) {
            side = -1;
        }

        return side;
    }

    void Update() {
        if(!GamePlayController.inputEnabled)
            return;

        // Within one frame, a press wins over a release, and a release wins over a hold.
        if(Input.GetMouseButtonDown(0)) {
            OnTouchDown();
        } else if(Input.GetMouseButtonUp(0)) {
            OnTouchUp();
        } else if(Input.GetMouseButton(0)) {
            OnTouchDrag();
        }
    }

    /// <summary>
    /// The 2D cross product of AB and AC is positive when C lies counter-clockwise of AB, negative
    /// when clockwise, and zero when collinear.
    /// </summary>
    public float AngleDir(Vector2 A, Vector2 B, Vector2 C) {
        return (B.x - A.x) * (C.y - A.y) - (B.y - A.y) * (C.x - A.x);
    }
}
