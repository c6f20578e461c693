/// <summary>
/// Camera view choices with fixed int values 0 and 1.
/// </summary>
public enum CameraMode
{
	Normal = 0,
	FPP = 1
}
