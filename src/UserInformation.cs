/// <summary>
/// The signed-in player. id is the account id; zero or less means no account.
/// </summary>
public class UserInformation
{
	public static string userName;
	public static string deviceId;
	public static int id;
}
