/// <summary>
/// Four named choices valued 0 to 3; an unset field defaults to None.
/// </summary>
public enum ValueSendType
{
	None,
	Float,
	Text,
	Int
}
