/*
 * Builds a ball-selection menu. When doBallsMenu is set, Start registers a toggle button with
 * UIItemsController, loads a fallback texture, fills allBalls with seven ball definitions and then
 * loads each ball's icon texture. ShowBallMenu toggles the menu through menuState by starting the
 * ShowIcons or HideIcons coroutine. Each coroutine slides the icon transforms along x and then
 * sets the final state. MoveSelector picks a ball by index, and that same index addresses points,
 * allBalls and iconsNumbers, so the three must stay in the same order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BallBallsMenu : MonoBehaviour
{
    #region variables
    public   bool doBallsMenu = false;

    /// <summary>
    /// Index of the ball last passed to MoveSelector; it also picks which iconsNumbers label
    /// ChangeBallsNumbers writes.
    /// </summary>
    public   int  choosedBallIndex = 0;

    /// <summary>
    /// UI item ID returned by UIItemsController.CreateUIItem for the menu button; Start uses it to
    /// look the button up in uiItemsDict.
    /// </summary>
    private  int  bM0 = 0;
    private  int  bM1 = 0;
    
    /// <summary>
    /// Ball definitions in menu order: position i here matches points[i] and the icon at i, so
    /// MoveSelector can index all of them with one value.
    /// </summary>
    private  List<Ball> allBalls = new List<Ball>();           // should be initialized only once

    /// <summary>
    /// Where the selector should sit; MoveSelector writes the chosen point shifted 8 units left
    /// (plus any extra offset) and 8 up.
    /// </summary>
    public   Vector3    selectorPosition = new Vector3 ( );

    public   int        selectedBall = 0;
    
    public   Transform[] iconsTransforms;                        // ( boxes with ball) that we are animating
    public   TextMesh[]  iconsNumbers;                           // ( boxes with ball) that change after ball selection
    /// <summary>
    /// One target per icon: ShowIcons and HideIcons keep y and z from points[i] and animate only x.
    /// </summary>
    public   Vector3[]   points;                                 // buffer with start/end points

    private  Vector3     oldPoint;                               // when closing
    /// <summary>
    /// Set true when an open or close starts; the animation coroutines check it each frame and stop
    /// early when it is false.
    /// </summary>
    private  bool        inTransition       = false;             // make sure no flickering/reset occures
    /// <summary>
    /// Fallback selector texture that MoveSelector uses when the index has no matching point.
    /// </summary>
    private  Texture2D   defaultTexture;                         // texture loaded from Resource by ball index

    /// <summary>
    /// Toggle state machine: ShowBallMenu moves closed to opening and opened to closing, and the
    /// coroutines finish with opened or closed. Calls made while notBuilded, opening or closing
    /// change nothing.
    /// </summary>
    public   EballMenuState menuState = EballMenuState.notBuilded; // Not Builded

    #endregion

    #region UP_Balls_Menu_start_functions


    void Start ()
    {
        // With the menu disabled nothing is created, so allBalls stays empty and no button exists.
        if(!doBallsMenu)                  // do we need balls menu?
        {
            return;
        }

        int              ItemID       = -900;
        string           itemName     = string.Empty;
        int              panelID      = -1;
        bool             canBeManual  = true;
        int              manualID     = -1;
        int              horizontalSnap = 0;
        int              verticalSnap   = 0;
        // Anchors the button 74 units below the top of the screen: on a screen 768 pixels high, y
        // is 768 - 64 - 10 = 694, and x is fixed at 74.
        Vector3          pos          = new Vector3(74, Screen.height - 64 - 10, 1);
        int              posType      = 0;
        Vector2          offset       = new Vector3();
        string           textureSize  = "64,64";
        int              activation   = 0;
        bool             lockButton   = false;

        string           buttonTexturePath = "UISystem/icons/icon_ball_2";

        int              canvasC      = 0;
        int              layout       = 0;

        //1
        bM0                          = UIItemsController.Instance.CreateUIItem(new UIItem(ItemID, itemName , panelID, canBeManual, manualID,
                                       (EsnapType)horizontalSnap, (EsnapType)verticalSnap, pos, posType , offset, textureSize, activation, lockButton, buttonTexturePath, null, (ETextureStyle)canvasC, (ELayuotChildren)layout, null, null,
                                       new UIAction(EMainActionType.openBallMenu, 0, 0, string.Empty, 0, this.transform), null, false, ElistType.vertical, true));
        // CreateUIItem only returns an ID, so the button's GameObject is fetched through that ID
        // and switched on explicitly.
        UIItemsController.Instance.uiItemsDict[bM0].GetTransform().gameObject.SetActive(true);

        
        defaultTexture = Resources.Load("Textures/UISystem/balls/normal_ball", typeof (Texture2D)) as Texture2D;
        
        // Order matters here: LoadTexturesToBalls walks allBalls, so the list must be filled first
        // or no textures are loaded.
        CreateBallObjects();
        LoadTexturesToBalls();
    }

    private void LoadTexturesToBalls()
    {
        MainLoader loaderInstance = MainLoader.Instance;


        // Nothing loads unless a MainLoader instance exists, the same check that CreateBallObjects
        // makes before filling the list.
        if(loaderInstance != null)
        {
            for( int i = 0; i < allBalls.Count; i++)
            {
                // Each path is "Textures/" plus the ball's objTextureName, e.g.
                // "Textures/UISystem/icons/icon_ball_normal". The as-cast leaves objTexture null
                // when the asset is missing or is not a Texture2D.
                allBalls[i].objTexture = Resources.Load("Textures/" + allBalls[i].objTextureName, typeof(Texture2D)) as Texture2D;
            }
        }
    }


    /// <summary>
    /// Appends seven entries every time it runs, so a second call would duplicate the menu list;
    /// entries are added only when MainLoader.Instance exists.
    /// </summary>
    private void CreateBallObjects()            // should be called only once
    {
        MainLoader loaderInstance = MainLoader.Instance;


        if(loaderInstance != null)
        {
            Ball ball2   = new Ball(ballID : 2,   speedMultiplier : 1.0f,   magnetismForce : 0,     bindToRamp : 0,   objTextureName : "UISystem/icons/icon_ball_normal",   textPathName : "balls/normal_ball", colliderScript : null);
            Ball ball3   = new Ball(ballID : 3,   speedMultiplier : 1.0f,   magnetismForce : 0,     bindToRamp : 0,   objTextureName : "UISystem/icons/icon_ball_fat",      textPathName : "balls/fat_ball",    colliderScript : null);
            Ball ball4   = new Ball(ballID : 2,   speedMultiplier : 1.0f,   magnetismForce : 1,     bindToRamp : 0,   objTextureName : "UISystem/icons/icon_ball_fire",     textPathName : "balls/fire_ball",   colliderScript : null);
            Ball ball5   = new Ball(ballID : 2,   speedMultiplier : 2.0f,   magnetismForce : 0,     bindToRamp : 0,   objTextureName : "UISystem/icons/icon_ball_quick",    textPathName : "balls/quick_ball",  colliderScript : null);
            Ball ball6   = new Ball(ballID : 2,   speedMultiplier : 1.0f,   magnetismForce : 0,     bindToRamp : 1,   objTextureName : "UISystem/icons/icon_ball_rocket",   textPathName : "balls/rocket_ball", colliderScript : null);
            Ball ball7   = new Ball(ballID : 1,   speedMultiplier : 1.0f,   magnetismForce : 0,     bindToRamp : 0,   objTextureName : "UISystem/icons/icon_ball_small",    textPathName : "balls/small_ball",  colliderScript : null);
            Ball ball8   = new Ball(ballID : 2,   speedMultiplier : 1.0f,   magnetismForce : 0,     bindToRamp : 0,   objTextureName : "UISystem/icons/icon_ball_turbo",    textPathName : "balls/turbo_ball",  colliderScript : null);
            
            // The add order sets the menu index: ball2 becomes index 0 and ball8 index 6, the
            // values that MoveSelector receives.
            allBalls.Add(ball2);
            allBalls.Add(ball3);
            allBalls.Add(ball4);
            allBalls.Add(ball5);
            allBalls.Add(ball6);
            allBalls.Add(ball7);
            allBalls.Add(ball8);
        }
    }
    
    #endregion
    
    #region UP_Balls_Menu_tell_or_set_functions
    public void ShowBallMenu()
    {
        Debug.Log("Shownig ball menu. State: " + menuState);


        if(!doBallsMenu)                  // do we need balls menu?
        {
            return;
        }

        // A closed menu opens and an opened menu closes; while the menu is notBuilded or
        // mid-animation, the call returns without starting anything.
        switch( menuState )
        {

        case EballMenuState.notBuilded:                 // not created/builded/initalized at all
            return;

        case EballMenuState.closed:
            // The flag must be set before the coroutine starts, because the coroutine's first
            // frame exits at once if it is false.
            inTransition = true;

            menuState    = EballMenuState.opening;
            
            StartCoroutine(ShowIcons());
            break;

        case EballMenuState.opened:
            inTransition = true;
            
            menuState = EballMenuState.closing;
            
            StartCoroutine(HideIcons());
            break;

        case EballMenuState.opening:
            break;

        case EballMenuState.closing:
            break;
        }

        Debug.Log("END State: " + menuState);
    }
    

    /// <summary>
    /// Records i as the chosen ball, moves selectorPosition to points[i] offset by (-8 -
    /// manualPosXOffset, +8) and puts that ball's icon on this object's material. Example:
    /// points[2] = (100, 50, 0) with offset 4 gives (88, 58, 0). When i is not below points.Length,
    /// the position starts from zero, giving (-8 - offset, 8, 0), and defaultTexture is shown.
    /// </summary>
    public void MoveSelector( int i, int manualPosXOffset = 0)                // for moving rect when ball selected
    {
        choosedBallIndex = i;

        Debug.Log("Move selector to " + i + " position");

        Vector3  selectorPos    = new Vector3();

        Texture2D  selectorTexture = defaultTexture;

        if( points.Length > 0  &&  i < points.Length )
        {
            selectorPosition = points[i];
            selectorPos      = points[i];
            // The same i indexes allBalls, so the list needs at least as many entries as points
            // for this lookup.
            Debug.Log("setting texture with index " + i + ": ball:" + allBalls[i] + "(" + GlobalHelper.BallToString(allBalls[i]) + ") texture:" + allBalls[i].objTexture + ", to position: " + points[i]);
            selectorTexture  = allBalls[i].objTexture;
        }


        selectorPos.x -= 8 + manualPosXOffset;
        selectorPos.y += 8;

        selectorPosition = selectorPos;
        
        // renderer.material gives this renderer its own material instance, so the texture change
        // does not reach other objects that share the material.
        this.transform.renderer.material.mainTexture = selectorTexture;          // changing texture to choosed ball
    }
    
    /// <summary>
    /// The count written is the local choosedBallNumber, which is 0 here, so the chosen icon's
    /// label shows "0". Index 0 is never written, because both branches require choosedBallIndex
    /// above 0, and the second branch only logs.
    /// </summary>
    public void ChangeBallsNumbers( LevelController levelControllerInstance ) // after changing ball,restart controlled ball by checking remaning number
    {
        MainLoader loaderInstance = MainLoader.Instance;

        int choosedBallNumber = 0;

        if( loaderInstance != null && choosedBallIndex > 0 )
        {
            iconsNumbers[choosedBallIndex].text = "" + choosedBallNumber;
        }
        
        if( choosedBallNumber <= 0 && choosedBallIndex > 0)
        {
            Debug.Log(" removing ball icon, transform: " + choosedBallIndex);            
        }

    }
    #endregion



    /// <summary>
    /// Eases each icon's x with GlobalHelper.CubicEaseOut, using 0 as the start value and
    /// points[i].x. t rises by 2 per second, so the slide takes about half a second (at 60 fps,
    /// about 0.033 per frame, roughly 30 frames). Whether the loop ends normally or breaks on a
    /// cleared inTransition, menuState becomes opened.
    /// </summary>
    private IEnumerator ShowIcons() // moving balls outside of the menu
    {
        float t   = 0.0f;

        Vector3 oldPos = new Vector3(0f, 0f, 0f);
        Vector3 newPos = new Vector3(0f, 0f, 0f);


        while(t < 1.00f)
        {
            // t is advanced before the easing call, so the first frame already uses a t above 0
            // and the last frame may pass slightly beyond 1.
            t += 2f * Time.deltaTime;

            if(!inTransition)       // interuption if close have started
            {
                break;
            }

            for(int i = 0; i < iconsTransforms.Length; i++)
            {
                 newPos              = points[i];

                newPos.x            = GlobalHelper.CubicEaseOut(t, oldPos.x, points[i].x, 1f);
                iconsTransforms[i].localPosition = newPos;
            }

            yield return null;
        }
        menuState    = EballMenuState.opened;
    }
    
    /// <summary>
    /// Runs the same easing with t falling from 1 to 0 at 2 per second and passes oldPoint.x as the
    /// start value; menuState becomes closed whether the loop ends or breaks.
    /// </summary>
    private IEnumerator HideIcons()           // move balls into the menu again
    {
        float t    = 1f;

        Vector3 newPos = new Vector3(0f, 0f, 0f);
        
        while(t > 0f)
        {
            t -= 2f * Time.deltaTime;

            if(!inTransition)
            {
                break;
            }
            
            for(int i = 0; i < iconsTransforms.Length; i++)
            {
                newPos              = points[i];
                newPos.x            = GlobalHelper.CubicEaseOut(t, oldPoint.x, points[i].x, 1f);
                iconsTransforms[i].localPosition = newPos;
            }
            
            yield return null;
        }
        menuState = EballMenuState.closed;
    }
}
