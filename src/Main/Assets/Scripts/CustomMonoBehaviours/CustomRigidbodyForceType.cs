/// <summary>
/// None is zero, the default; the others bear Rigidbody's force method names.
/// </summary>
public enum CustomRigidbodyForceType
{
	None,
	AddForce,
	AddRelativeForce,
	AddExplosionForce
}
