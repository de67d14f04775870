/// <summary>
/// Which axle VehicleControl powers: the front wheels, the back wheels or all four.
/// </summary>
public enum JWheelDrive
{
	Front,
	Back,
	All
}
