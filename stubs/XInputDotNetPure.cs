// Stand-in for the XInputDotNetPure gamepad library, which drives a device: it keeps each pad's
// two motor speeds and writes "rumble <pad> <left> <right>" to the console when they change.
namespace XInputDotNetPure
{
	public enum PlayerIndex { One, Two, Three, Four }

	public static class GamePad
	{
		static readonly float[,] motors = new float[4, 2];

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			int pad = (int)playerIndex;
			if (motors[pad, 0] == leftMotor && motors[pad, 1] == rightMotor)
				return;
			motors[pad, 0] = leftMotor;
			motors[pad, 1] = rightMotor;
			System.Console.WriteLine(System.FormattableString.Invariant($"rumble {playerIndex} {leftMotor} {rightMotor}"));
		}
	}
}
