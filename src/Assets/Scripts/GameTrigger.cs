/*
 * Sits on an obstacle and reacts when an object named "Ball" touches it while isActivated is true.
 * A trigger or a collision raises the static BallHit event with this object's Blocker. On
 * collisions, Type then picks the effect: trash and back gates close the lid, balloons grow and
 * rise, boxes stop the ball, report and fade, shields count once and spin away, and TNT boxes
 * report and blow up. All of this sits inside the BallHit null check, so with no subscriber a hit
 * does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTrigger : MonoBehaviour
{
    public Type   type;
    public Blocker blocker;

    /// <summary>
    /// Plain white texture that HideObject and BlowUpBox swap in briefly to make the object flash
    /// when hit.
    /// </summary>
    private Texture2D whiteTex;

    public delegate void EventHandler(Blocker blocker);

    public  bool      isActivated  = true;

    public static event EventHandler BallHit;

    /// <summary>
    /// Holds this object's own instance ID once a shield is hit, so a single shield adds to
    /// singleHitAims at most once.
    /// </summary>
    private HashSet<int>  shieldsShootDown          = new HashSet<int>() ;

    #region Trash VAR
    public Transform lid;


    /// <summary>
    /// The lid's local position at Start; LateUpdate snaps the lid back to it each frame.
    /// </summary>
    private Vector3  orgPos;
    #endregion
    // Use this for initialization
    void Start ()
    {
        whiteTex = Resources.Load("textures/UISystem/buttons/white8x8", typeof (Texture2D)) as Texture2D;
        
        isActivated = true;                                        // reset from previous game ( if there was unwon level with destroyed aim )

        // Gives the shared Blocker data a reference to this object's transform; this must happen
        // before any hit is reported.
        blocker.myTransform = this.transform;

        if(lid != null)
        {
            orgPos  = lid.localPosition;
        }
    }
    
    void OnTriggerEnter(Collider collider)
    {
        if(BallHit != null)
        {
            if(collider.gameObject.name == "Ball" && isActivated == true)
            {
                BallHit(blocker);
            }
        }
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if(BallHit != null)
        {
            if(collision.collider.gameObject.name == "Ball" && isActivated == true)
            {
                BallHit(blocker);
                
                // Only the z component of the ball's velocity is cleared, so the ball keeps moving
                // in x and y after landing in the trash or gate.
                if(type == Type.Trash || type == Type.GateBack)
                {
                    CloseLid();
                    Vector3 newV = collision.collider.gameObject.transform.rigidbody.velocity;
                    newV.z = 0f;
                    collision.collider.gameObject.transform.rigidbody.velocity = newV;
                }
                if(type == Type.Baloon)
                {
                    // A growth target of 0.1 and a rate of 5 make the balloon scale toward 0.1 in
                    // about 0.2 s (t rises 5 per second), far quicker than the 2 s default;
                    // passing true skips the mass change.
                    StartCoroutine(BlowUpBox ( true, 0.10f, 5f ) );

                    Vector3 newV = collision.collider.gameObject.transform.rigidbody.velocity;
                    newV.z = -1;

                    collision.collider.gameObject.transform.rigidbody.velocity = newV;

                    this.transform.rigidbody.velocity = new Vector3(0f, 2f,0);     // push up box
                }
                
                if(type == Type.BoxSmall || type == Type.BoxMedium || type == Type.BoxBig )
                {
                    // Deactivated first, so further collisions during the fade do not count the
                    // box again.
                    isActivated = false;
                    StopBall(collision.collider.gameObject.transform);

                    LevelControllerChallenge.instance.BoxCounterIncrease(this.GetInstanceID());
                
                    StartCoroutine(HideObject());
                }

                if(type == Type.ShieldBig || type == Type.ShieldMedium || type == Type.ShieldSmall)
                {
                    if(!shieldsShootDown.Contains(this.GetInstanceID()))
                    {
                        LevelControllerChallenge.instance.singleHitAims++;
                        shieldsShootDown.Add(this.GetInstanceID());
                    }  

                    // Making the shield non-kinematic hands it to physics, so it falls while it
                    // spins and fades.
                    this.transform.rigidbody.isKinematic = false;
                    isActivated = false;
                    StartCoroutine(HideObject(true));
                }

                if(type == Type.BoxTNTBig || type == Type.BoxTNTMedium || type == Type.BoxTNTSmall)
                {
                    isActivated = false;
                    LevelControllerChallenge.instance.TNTCounterIncrease(this.GetInstanceID());
                    // Zero growth and rate keep the defaults: the scale eases toward 2 over about
                    // 2 s, and the mass is set to 1000 first.
                    StartCoroutine(BlowUpBox(false, 0f, 0f));
                }
            }
        }
    }

    private void StopBall(Transform ball)
    {
        Vector3 newV = ball.rigidbody.velocity;
        newV.z       = -1;      // to make sure that ball wont stuck and will fell down
        ball.rigidbody.velocity = newV;
    }

    /// <summary>
    /// Shows whiteTex until t drops below 0.9 (about 0.1 s), then restores the original texture. t
    /// falls by 1 per second, so the object is destroyed after about a second. The fading alpha and
    /// a spin of 10*t degrees per frame are applied only when withRotation is true; otherwise the
    /// object just flashes and disappears.
    /// </summary>
    private IEnumerator HideObject(bool withRotation = false)
    {
        Texture2D oldTex =  renderer.material.mainTexture as Texture2D;
        renderer.material.mainTexture = whiteTex;
        Color  colorNow =  renderer.material.GetColor("_Color");
        

        float  t   = 1f;
        bool   blink = false;
        while(t > 0)
        {
            t -= Time.deltaTime;
            colorNow.a = t;
            if(t<0.9f && !blink)
            {
                
                renderer.material.mainTexture = oldTex;
                blink = true;
            }


            if(withRotation)
            {
                this.transform.Rotate(this.transform.up, 10*t);
                renderer.material.SetColor("_Color", colorNow); 
            }
            yield return null;
        }
        
        Destroy(transform.gameObject);
    }


    /// <summary>
    /// Flashes whiteTex until t passes 0.2, then eases every scale axis toward growOb with
    /// GlobalHelper.CubicEaseOut while t rises by rate per second, and destroys the object when t
    /// reaches 1. Zero or negative grow and rateT keep the defaults of 2 and 0.5 (about 2 s).
    /// </summary>
    private IEnumerator BlowUpBox ( bool turnOffCollider = false, float grow = 0f, float rateT = 0f )      // destruct  .... 
    {
        Texture2D oldTex  = renderer.material.mainTexture as Texture2D;
        renderer.material.mainTexture = whiteTex;
        float       t     = 0f;
        bool        blink = false;
        Color       colorNow = renderer.material.GetColor("_Color");
         
        Vector3 oldScale  = this.transform.localScale;
        Vector3 newScale  = oldScale;
        
        if(turnOffCollider)
        {
        }
        else
        {
            transform.rigidbody.mass = 1000f;
        }


        float growOb = 2f;
        float rate   = 0.5f;

        if(grow > 0)
        {
            growOb   = grow;
        }

        if(rateT > 0)
        {
            rate     = rateT;
        }

        while( t < 1)
        {
            t += rate*Time.deltaTime;
            colorNow.a = t;
            if(t > 0.2f && !blink)
            {
                renderer.material.mainTexture = oldTex;
                blink = true;
            }


            newScale.x = GlobalHelper.CubicEaseOut(t, oldScale.x, growOb, 1f);
            newScale.y = GlobalHelper.CubicEaseOut(t, oldScale.y, growOb, 1f);
            newScale.z = GlobalHelper.CubicEaseOut(t, oldScale.z, growOb, 1f);
            
            transform.localScale = newScale;
            yield return null;
        }

        Destroy(transform.gameObject);
    }
    
    /// <summary>
    /// Hands the lid to physics: it stops being kinematic and is woken, so the hinge swings it at
    /// once. Does nothing when no lid is assigned.
    /// </summary>
    private void CloseLid()
    {
        if(lid != null)
        {
            lid.rigidbody.isKinematic = false;
            lid.rigidbody.WakeUp();
        }
    }
    
    /// <summary>
    /// Deactivates the ball, waits half a second and ends; the break makes the loop run only once.
    /// </summary>
    private IEnumerator DisableBall(Transform ball)
    {
        while(true)
        {
            ball.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            break;
        }
    }

    
    // Update is called once per frame
    private void LateUpdate()
    {
        // Each frame, the hinge's connected anchor follows the lid's world position and the lid is
        // snapped back to orgPos, so the lid can rotate on the hinge but not drift away.
        if(type == Type.Trash)
        {
            lid.GetComponent <HingeJoint>().connectedAnchor = lid.position;
            lid.localPosition    = orgPos;
                
                // Force lid to be orientd with sides only
        }
    }
}
