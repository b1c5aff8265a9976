public class SceneManager
{
	/// <summary>
	/// The name of the weapon platform being built.
	/// </summary>
	public static string GunType;
}
