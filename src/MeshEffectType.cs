/// <summary>
/// Two named choices valued 0 and 1; an unset field defaults to Simple.
/// </summary>
public enum MeshEffectType
{
	Simple,
	Shared
}
