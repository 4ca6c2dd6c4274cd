// Plain stand-in for the car controller's RCC_Settings: its one instance and the two steering flags
// that the setting script sets. The car controller itself is not rebuilt.
public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}
