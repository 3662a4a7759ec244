/// <summary>
/// Implicit values 0 to 3 in declaration order.
/// </summary>
public enum EBlockerAnimationType
{
	none, // static
	rotate, // rotate around it self
	rotateAround, // orbit arounfd specified point
	move // move to and fro
}
