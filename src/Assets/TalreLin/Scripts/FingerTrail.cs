/*
 * Records the pointer's screen positions, one per frame, while the left button is held, and reads
 * back the first, middle and last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FingerTrail : MonoBehaviour {

    private List<Vector3> points = new List<Vector3>();

    public void Init() {
        points.Clear();
    }

    public IEnumerator DrawFingerTrail() {
        points.Clear();
        while(Input.GetMouseButton(0)) {
            points.Add(Input.mousePosition);
            yield return null;
        }
    }

    public Vector3 GetFirstPoint() {
        // Each getter throws on an empty list. For 4 points, the middle is index 2.
        return points[0];
    }

    public Vector3 GetMiddlePoint() {
        return points[points.Count / 2];
    }

    public Vector3 GetLastPoint() {
        return points[points.Count - 1];
    }

    public IEnumerator Reset() {
        points.Clear();
        yield return null;
    }
}
