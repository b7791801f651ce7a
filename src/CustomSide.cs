/// <summary>
/// Four named sides valued 0 to 3; an unset field defaults to Right.
/// </summary>
public enum CustomSide
{
	Right,
	Left,
	Bottom,
	Top
}
