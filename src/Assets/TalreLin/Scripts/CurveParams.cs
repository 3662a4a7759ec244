/*
 * Holds the parameters of one ball path as public fields. The constructor copies each argument
 * into the field of the same name, including strainghtEndPoint, and nothing is derived or checked.
 */
using UnityEngine;

public class CurveParams {

    public Vector3 strainghtEndPoint;
    public Vector3 curveMiddlePoint;
    public Vector3 curveGatePoint;
    public int gateEndSide;
    public float strength;
    public float curveDistance;
    public Vector3 ballStartPosition;

    public CurveParams(Vector3 strainghtEndPoint, Vector3 curveMiddlePoint, Vector3 curveGatePoint, int gateEndSide, float strength, float curveDistance, Vector3 ballStartPosition) {
        this.strainghtEndPoint = strainghtEndPoint;
        this.curveMiddlePoint = curveMiddlePoint;
        this.curveGatePoint = curveGatePoint;
        this.gateEndSide = gateEndSide;
        this.strength = strength;
        this.curveDistance = curveDistance;
        this.ballStartPosition = ballStartPosition;
    }
}
