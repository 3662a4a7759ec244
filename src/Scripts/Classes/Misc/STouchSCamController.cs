/*
 * Turns the first touch into events on a Touchable object. When a touch begins, it raycasts from
 * the camera through the touch point, limited by distance and the layer mask, and remembers the
 * Touchable it hits. It then forwards drags and the release to that object until the touch ends or
 * the controller is toggled off.
 */
using UnityEngine;

public class STouchSCamController : MonoBehaviour {
    Touchable touchedObject;
    public Camera cam;

    public string touchPhase;
    Touch touch;
    RaycastHit hit;
    Ray ray;
    public LayerMask layerMask;
    private int layerMaskVal;
    public int distance = 1100;

    public Vector3 lastMousePos;

    /// <summary>
    /// Multi-touch is off so only one touch is reported, and the mask is cached as its integer
    /// value for Physics.Raycast.
    /// </summary>
    void Awake() {
        Input.multiTouchEnabled = false;
        layerMaskVal = layerMask.value;
    }

    // Use this for initialization
    void Start() {
        if (!cam) {
            cam = transform.GetComponent(typeof(Camera)) as Camera;

        }
    }

    // Update is called once per frame
    void Update() {
        //if there is at least 1 touch available,
        if (Input.touchCount > 0) {
            touch = Input.GetTouch(0);
            //process individual touches
            switch (touch.phase) {
                //of the touch phase is ended or cancelled
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    if (touchedObject) {
                        touchedObject.OnTouchUp();
                        touchedObject = null;
                    }
                    break;
                case TouchPhase.Moved:
                    // Drags are forwarded only when the mouse position, which Unity emulates from
                    // the first touch, has changed since the last event.
                    if (touchedObject) {
                        if (Input.mousePosition != lastMousePos)
                            touchedObject.OnTouchDrag();
                        lastMousePos = Input.mousePosition;
                    }
                    break;
                case TouchPhase.Began:
                    ray = cam.ScreenPointToRay(touch.position);

                    hit = new RaycastHit();

                    if (Physics.Raycast(ray, out hit, distance, layerMaskVal)) {
                        touchedObject = hit.transform.GetComponent<Touchable>();
                        if (touchedObject) {
                            touchedObject.OnTouchDown();
                            lastMousePos = Input.mousePosition;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Deactivating the object stops Update, so a held object is released here or it would never
    /// get OnTouchUp.
    /// </summary>
    public void Toggle(bool enable) {
        gameObject.SetActive(enable);
        if (!enable && touchedObject) {
            touchedObject.OnTouchUp();
            touchedObject = null;
        }
            
    }

}
