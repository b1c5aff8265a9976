public class WebUtils
{
	public enum TargetEnvironment
	{
		LIVE,
		TEST
	}

	/// <summary>
	/// The servers the game talks to. Builds start on TEST; a release sets LIVE.
	/// </summary>
	public static TargetEnvironment target = TargetEnvironment.TEST;

	public static TargetEnvironment GetTarget()
	{
		return target;
	}
}
