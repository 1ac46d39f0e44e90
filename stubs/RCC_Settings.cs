// Stand-in for Realistic Car Controller's settings asset: only the steering-wheel flag.
public class RCC_Settings
{
    public static readonly RCC_Settings instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
}
