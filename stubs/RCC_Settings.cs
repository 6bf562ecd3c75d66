//Stand-in for the settings of Realistic Car Controller, a Unity asset: its one instance holds the steering setting the menu sets
public class RCC_Settings {
	public static readonly RCC_Settings Instance = new RCC_Settings();

	public bool useAccelerometerForSteering;
}
