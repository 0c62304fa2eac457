// Device stand-in: this machine has no vibration motor, so a vibration does nothing.
public static class Vibration
{
	public static void Vibrate(long milliseconds) { }
}
