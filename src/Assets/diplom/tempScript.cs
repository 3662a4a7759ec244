/*
 * Scales one full-screen UI item to the screen. Start picks a reference size, creates a single
 * UIItem of that size through UIItemsController and keeps its transform. ScaleUI then chooses an
 * axis, and Scale multiplies the item's local scale evenly on all three axes so that the chosen
 * axis equals the screen size. When the live screen is the reference, both differences are 0, so
 * the code takes scaleYDown.
 */
using UnityEngine;
using System.Collections.Generic;

public class tempScript : MonoBehaviour {

    public Vector2 customScreenSize;

    private Vector2 screenSize;

    List<Transform> items = new List<Transform>();

	// Use this for initialization
	void Start () {

        // A default (0,0), or any axis under 10, falls back to the live screen size.
        if (customScreenSize.x < 10 || customScreenSize.y < 10)
            screenSize = new Vector2(Screen.width, Screen.height);
        else
            screenSize = customScreenSize;


        int item0 = UIItemsController.Instance.CreateUIItem(new UIItem(1, string.Empty, -1, true, -1, EsnapType.upperLeft, EsnapType.upperLeft, Vector3.zero, 0, screenSize));
        items.Add(UIItemsController.Instance.GetUIItem(item0).GetTransform());

        ScaleUI();
    }

    void ScaleUI()
    {
        EscaleType scale = EscaleType.none;

        // The code scales up only when the screen is larger than the reference on both axes. For
        // example, a reference of 800x600 on a 1024x768 screen gives differences of 224 and 168,
        // so it chooses scaleYUp.
        if( Screen.width > screenSize.x && Screen.height > screenSize.y)
        {
            //both are increased by scaling UP
            if ((Screen.width - screenSize.x) >= (Screen.height - screenSize.y))
            {
                scale = EscaleType.scaleYUp;
            }
            else
            {
                scale = EscaleType.scaleXUp;
            }

        }
        else
        {
            //otherwise scaling DOWN
            if ((screenSize.x - Screen.width) >= (screenSize.y - Screen.height))
            {
                scale = EscaleType.scaleYDown;
            }
            else
            {
                scale = EscaleType.scaleXDown;
            }
        }

        Scale(scale);

    }

    void Scale(EscaleType scaleType)
    {
        Debug.Log("Scaling" + scaleType);

        // Stays 1 when no case matches; none and the XY values leave the item unchanged.
        float scale = 1;

        Vector3 selectedScale= new Vector3() ;

        switch (scaleType)
        {
            //UP
            case EscaleType.scaleXUp:
                // The factor is applied to all three axes: localScale.x of 512 on a 1024-wide
                // screen gives 2, which doubles x, y and z.
                selectedScale = items[0].localScale;
                //we want it to be screen.width
                scale = Screen.width / selectedScale.x;
                Debug.Log("Scaling: " + scale);
                items[0].localScale = new Vector3(selectedScale.x * scale, selectedScale.y * scale, selectedScale.z * scale);
                break;
            case EscaleType.scaleYUp:
                selectedScale = items[0].localScale;
                //we want it to be screen.height
                scale = Screen.height / selectedScale.y;
                Debug.Log("Scaling: " + scale);
                items[0].localScale = new Vector3(selectedScale.x * scale, selectedScale.y * scale, selectedScale.z * scale);
                break;

                //DOWN

            case EscaleType.scaleXDown:
                selectedScale = items[0].localScale;
                // This logs the starting value 1, because scale is computed on the next line.
                Debug.Log("Scaling: " + scale);
                //we want it to be screen.width
                scale = Screen.width / selectedScale.x;
                items[0].localScale = new Vector3(selectedScale.x * scale, selectedScale.y * scale, selectedScale.z * scale);
                break;
            case EscaleType.scaleYDown:
                selectedScale = items[0].localScale;
                Debug.Log("Scaling: " + scale);
                //we want it to be screen.height
                scale = Screen.height / selectedScale.y;
                items[0].localScale = new Vector3(selectedScale.x * scale, selectedScale.y * scale, selectedScale.z * scale);
                break;
        }


    }
}
