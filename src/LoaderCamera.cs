/*
 * Builds and drives a loading overlay. The first read of instance spawns a camera prefab from
 * Resources and makes its camera an orthographic, top-depth view parked far from the scene. It
 * also adopts the scene object tagged loaderBackground, adds a ball quad, and keeps everything
 * across scene loads. Callers run ShowLoader, then UpdateLoadingText, then LoadingFinished, which
 * waits for a tap and calls HideLoader. ShowLoader must come first because it caches the TextMesh
 * the text methods write to. The stopBall flag is shared by the spin loop and the hide routines.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour
{
    #region Singleton
    private const float loaderPosY = 2000;
    private const float loaderPosZ = 1000;

    private static Loader _instance;
    public static Loader instance
    {
        get
        {
            // Created on first access: the Loader is added to the spawned prefab, and the tagged
            // background must already be in the scene at that moment.
            if (_instance == null)
            {
                GameObject newC = Object.Instantiate(Resources.Load("prefabs/loaderCamera", typeof(GameObject))) as GameObject;
                _instance = newC.AddComponent<Loader>();
                _instance.transform.parent = newC.transform;
                _instance.PrepareUICamera();
                _instance.PrepareLoader();
                _instance.name = "Loader";
                _instance.DontDestroy();
            }
            return _instance;
        }
    }

    public Camera LoaderCamera;
    #endregion

    private Loader()
    {
    }

    /// <summary>
    /// With no argument the loader's own GameObject survives scene loads, and with it the
    /// background and ball parented under it.
    /// </summary>
    void DontDestroy(Transform t = null)
    {
        if (t != null)
            DontDestroyOnLoad(t.gameObject);
        else
            DontDestroyOnLoad(transform.gameObject);

    }

    public Transform background;

    void PrepareUICamera()
    {
        // Runs only when no camera is assigned, and the prefab must carry a Camera or the setters
        // below fail. Depth 99 draws after lower-depth cameras, and the depth-only clear keeps
        // their image underneath.
        if (!LoaderCamera)
        {
            LoaderCamera = transform.GetComponent<Camera>();
            LoaderCamera.orthographicSize = 1;
            LoaderCamera.depth = 99;
            LoaderCamera.clearFlags = CameraClearFlags.Depth;
            Vector3 pos = transform.localPosition;
            pos.y = loaderPosY;
            pos.z = loaderPosZ;
            transform.localPosition = pos;
        }

    }

    void PrepareLoader()
    {
        background = MakeBackGround();
        ball = MakeBall();
        
    }

    Transform movie, ball;

    Transform textObject;
    bool stopBall = false;
    TextMesh loadingText;

    /// <summary>
    /// Takes over an existing scene object rather than creating one, placing it one unit along the
    /// camera's local z. If no object has the tag, FindWithTag returns null and the rename throws.
    /// </summary>
    Transform MakeBackGround()
    {
        GameObject t = GameObject.FindWithTag("loaderBackground");
        t.transform.name = "LoaderBackGround";
        t.transform.parent = transform;
        t.transform.localPosition = new Vector3(0, 0, 1);
        return t.transform;

    }

    Transform MakeBall()
    {

        Transform circle = (Instantiate(Resources.Load("prefabs/basePlane", typeof(GameObject))) as GameObject).transform;
        circle.renderer.material.mainTexture = Resources.Load("textures/UISystem/icons/icon_ball_2", typeof(Texture2D)) as Texture2D;
        circle.transform.position = transform.position;
        circle.transform.parent = transform;
        circle.transform.localScale = new Vector3(64.0f, 64.0f, 10);
        circle.gameObject.layer = LayerMask.NameToLayer("panels");
        return circle;
    }

    /// <summary>
    /// Returns early if no background was adopted. The ball stays hidden, and the TextMesh under
    /// the background is cached for the text methods.
    /// </summary>
    public void ShowLoader()
    {
        if (background == null)
        {
            return;
        }
        background.gameObject.SetActive(true);
        ball.gameObject.SetActive(false);
        
        loadingText = background.GetComponentInChildren<TextMesh>();
        
    }

    int dotCount = 0;
    /// <summary>
    /// Successive calls give Loading, Loading., Loading.. and Loading..., then wrap back because
    /// dotCount is kept modulo 4.
    /// </summary>
    public void UpdateLoadingText()
    {
        loadingText.text = "Loading";
        for (int i = 0; i < dotCount;i++ )
            loadingText.text += ".";
        dotCount++;
        dotCount %= 4;
    }
    public void LoadingFinished()
    {
        
        loadingText.anchor = TextAnchor.MiddleCenter;
        Vector3 newPos = loadingText.transform.position;
        newPos.x = 0;
        loadingText.transform.position = newPos;
        loadingText.text = "TAP TO PLAY";
        StartCoroutine(WaitForTap());
    }

    /// <summary>
    /// Blocks menu input and escape and polls each frame for the primary button. After a tap it
    /// restores input and banners 0.5 s later, without waiting for the hide coroutine to finish.
    /// </summary>
    IEnumerator WaitForTap()
    {
        AdManager.Instance.HideAllBanners();
        MainMenuController.inputEnabled = false;
        MainMenuController.escapeEnabled = false;
        while(true)
        {
            if(Input.GetMouseButtonDown(0))
            {
                HideLoader(true, true);
                yield return new WaitForSeconds(0.5f);
                MainMenuController.inputEnabled = true;
                MainMenuController.escapeEnabled = true;
                MainMenuController.canShowBanner = true;
                AdManager.Instance.TryShowBanner();
                    yield break;
            }
            yield return null;
        }
        
    }

    public void HideLoader(bool withFadeFromBlack = false,bool withBallHideAnimation = false, bool forceBlackX = false)
    {
        if (background == null)
        {
            return;
        }
        StartCoroutine(ProperLoaderChange(true, withFadeFromBlack, withBallHideAnimation, forceBlackX));
        
    }

    /// <summary>
    /// Hiding stops the spin, optionally shrinks the ball and fades out, then deactivates
    /// background and ball and requests ads. Showing activates the background only when forceBlack
    /// is set, restarts the spin if asked, and fades in.
    /// </summary>
    private IEnumerator ProperLoaderChange(bool hide = false, bool withFade = false, bool ballAnimation = false,bool forceBlack = false)
    {
        bool showBackground = false;
        if (forceBlack)
            showBackground = true;
        if (hide)
        {
            stopBall = true;
            if (ballAnimation)
            {
                // The full scale is restored so the next show starts at normal size, and the ball
                // is deactivated at once so that restore is not seen.
                Vector3 oldBallScale = ball.localScale;
                yield return StartCoroutine(HideBall());
                ball.localScale = oldBallScale;
                ball.gameObject.SetActive(false);
            }
            if (withFade)
                yield return StartCoroutine(RunAlphaChange(false));

            background.gameObject.SetActive(false);
            ball.gameObject.SetActive(false);

            AdManager.Instance.TryShowBanner();
            AdManager.Instance.TryShowInterstitial(AdManager.fs_entry_ZoneName);
        }
        else
        {
            background.gameObject.SetActive(showBackground);
            if (ballAnimation)
            {
                ball.gameObject.SetActive(true);
                StartCoroutine(SpinTheBall());
            }
            if(withFade)
                yield return StartCoroutine(RunAlphaChange(true));
        }
        

    }


    /// <summary>
    /// Fades every renderer under the loader by ramping alpha on white over about one second of
    /// frame time. Mathf.Lerp clamps t, so the last frame is exactly 0 or 1; at 60 fps this is
    /// about 60 frames.
    /// </summary>
    IEnumerator RunAlphaChange(bool goBlack)
    {
        float t = 0;
        Renderer[] rr = GetComponentsInChildren<Renderer>();
        if (goBlack)
        {

            for(int i=0;i<rr.Length;i++)
                rr[i].material.color = new Color(0, 0, 0, 1);
            while (t < 1.0f)
            {
                
                t += Time.deltaTime;
                Color c = Color.white;
                c.a = Mathf.Lerp(0.0f, 1.0f, t);
                for (int i = 0; i < rr.Length; i++)
                    rr[i].material.color = c;
                yield return null;
            }
            
        }
        else
        {
            for (int i = 0; i < rr.Length; i++)
                rr[i].material.color = new Color(0, 0, 0, 0);
            while (t < 1.0f)
            {
                t += Time.deltaTime;
                Color c = Color.white;
                c.a = Mathf.Lerp(1.0f, 0.0f, t);
                for (int i = 0; i < rr.Length; i++)
                    rr[i].material.color = c;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Rotates at -300 degrees per second about world z until stopBall is set. Clearing the flag on
    /// entry lets a spin start again after a hide.
    /// </summary>
    public IEnumerator SpinTheBall()
    {
        stopBall = false;
        while (!stopBall)
        {
            ball.transform.RotateAround(transform.localPosition, Vector3.forward, -300 * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// Sets stopBall so a running spin exits and waits 0.5 s. Then, for about a second, each scale
    /// axis comes from CubicEaseOut given the elapsed time, start size, its negation and span 1.
    /// </summary>
    public IEnumerator HideBall()
    {
        stopBall = true;
        yield return new WaitForSeconds(0.5f);
        float t = 0;
        Vector3 newScale = ball.transform.localScale;
        Vector3 oldScale = ball.transform.localScale;
        while (t < 1.0f)
        {
            t += Time.deltaTime;
            newScale.x = GlobalHelper.CubicEaseOut(t, oldScale.x, -oldScale.x, 1);
            newScale.y = GlobalHelper.CubicEaseOut(t, oldScale.y, -oldScale.y, 1);
            newScale.z = GlobalHelper.CubicEaseOut(t, oldScale.z, -oldScale.z, 1);
            ball.transform.localScale = newScale;
            yield return null;

        }

    }

    /// <summary>
    /// Grows from 0 toward the scale read on entry, so the ball must already hold its full scale,
    /// as ProperLoaderChange leaves it.
    /// </summary>
    public IEnumerator ShowBall()
    {

        float t = 0;
        Vector3 newScale = ball.transform.localScale;
        Vector3 oldScale = ball.transform.localScale;
        while (t < 1.0f)
        {
            t += Time.deltaTime;
            newScale.x = GlobalHelper.CubicEaseOut(t, 0, oldScale.x, 1);
            newScale.y = GlobalHelper.CubicEaseOut(t, 0, oldScale.y, 1);
            newScale.z = GlobalHelper.CubicEaseOut(t, 0, oldScale.z, 1);
            ball.transform.localScale = newScale;
            yield return null;

        }


    }
}
