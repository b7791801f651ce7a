/// <summary>
/// Four named choices valued 0 to 3; an unset field defaults to Mesh1.
/// </summary>
public enum NormalsBlendingMode2
{
	Mesh1,
	Mesh2,
	Avg,
	Multiply
}
