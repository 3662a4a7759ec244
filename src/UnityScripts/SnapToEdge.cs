/*
 * In Start, moves the object horizontally so that an object of width totalWidth sits margin units
 * inside the left or right edge of an orthographic camera's view.
 */
using UnityEngine;

public enum SnapEdge
{
    Left,
    Right
}

public class SnapToEdge : MonoBehaviour
{
    public SnapEdge edge;

    public int margin;

    public int totalWidth;

    void Start()
    {
        Camera cam;
        // If no object is tagged UICamera, FindWithTag returns null and the GetComponent call
        // throws, which triggers the fallback to the PopupCamera-tagged camera.
        try
        {
            cam = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        }
        catch(System.NullReferenceException)
        {
            cam = GameObject.FindWithTag("PopupCamera").GetComponent<Camera>();
        }

        var newPos = transform.position;

        switch(edge)
        {
            case SnapEdge.Left:
                // orthographicSize * aspect is half the view width. Example: size 5, aspect 2,
                // totalWidth 4 and margin 1 give -10 + 2 + 1 = -7.
                newPos.x = -cam.orthographicSize * cam.aspect + totalWidth / 2f + margin;
                break;
            case SnapEdge.Right:
                newPos.x = cam.orthographicSize * cam.aspect - totalWidth / 2f - margin;

                break;
        }

        transform.position = newPos;
    }
}
