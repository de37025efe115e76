/*
 * An internal enum naming the left, right and middle mouse buttons as values 0, 1 and 2.
 */
namespace UnityChan
{
	internal enum MouseButtonDown
	{
		MBD_LEFT,
		MBD_RIGHT,
		MBD_MIDDLE,
	}
}
