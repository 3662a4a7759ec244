public enum MovementType
{
	none,
	vertical,
	horisontal,
	circle,
}
