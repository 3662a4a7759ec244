/*
 * Animates a flash plane over a tribune. On start, if the object is active and a plane is set, it
 * fills flashPoints with random local positions, one per frame. It then tilts this object by
 * tribuneSlope around X and moves the plane through the points every 0.05 seconds. Each move turns
 * the plane so its forward axis points from the camera toward this object, and the cycle repeats
 * while isActive stays true.
 */
using UnityEngine;
using System.Collections;

public class tribuneFlashControl : MonoBehaviour {

    public bool isActive = false;
    
    public int nrOfFlashes;
    public float flashMinX; 
    public float flashMaxX;
    public float flashMinY;
    public float flashMaxY;


    public Transform flashPlane;

    public float tribuneSlope = 0.0f;

    public Vector3[] flashPoints;
    private Transform _cameraTransform;

	// Use this for initialization
	void Start () {
        if (isActive && flashPlane != null)
        {
            // A zero or negative count falls back to 10 flashes.
            if( nrOfFlashes <= 0)
            {
                nrOfFlashes = 10;
            }

            StartCoroutine(GeneratePoints());

        }
       
	}

    IEnumerator FlashFlashes()
    {
        int arrayPointer = 0;
        _cameraTransform = Camera.main.transform;
        while (isActive)
        {
            if( arrayPointer < flashPoints.Length)
            {
                flashPlane.transform.localPosition = flashPoints[arrayPointer];
                flashPlane.transform.rotation = Quaternion.LookRotation(this.transform.position - _cameraTransform.position);
                arrayPointer ++;
            }
            else
            {
                // The reset step places nothing, so each pass through the points takes one extra
                // 0.05 s tick.
                arrayPointer = 0;
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator GeneratePoints()
    {
        // An array already sized in the Inspector keeps its length; only its values are
        // overwritten.
        if( flashPoints == null || flashPoints.Length == 0)
        {
            flashPoints = new Vector3[nrOfFlashes];
        }

        for (int x = 0; x < flashPoints.Length; x++)
        {
            // The lower bound is negated: min 2 and max 3 give X in -2 to 3.
            flashPoints[x] = new Vector3(Random.Range(-flashMinX, flashMaxX), Random.Range(-flashMinY, flashMaxY), 0);
            yield return null;
        }

        yield return null;
        transform.rotation = Quaternion.AngleAxis(tribuneSlope, Vector3.right); ;
        StartCoroutine(FlashFlashes());
    }
}
