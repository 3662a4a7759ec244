/// <summary>
/// Implicit values: none is 0, the horizontal layouts 1 to 3, the vertical layouts 4 to 6; keep
/// this order.
/// </summary>
public enum ELayuotChildren
{
	none,	// default = children will be auto layouted, parent size according to biggest child

	// chldern layuot
	leftHorizontal, //children will be layouted horizontaly, aligned on left

	centerHorizontal, //children will be layouted horizontaly, aligned on center

	rightHorizontal, //children will be layouted horizontaly, aligned on right

	// children layuot

	upVertical, //children will be layouted vertical, aligned on up

	centerVertical, //children will be layouted vertical, aligned on center

	downVertical //children will be layouted vertical, aligned on down
}
