namespace Facebook.Unity
{
  /// <summary>
  /// The access token of a logged-in session.
  /// </summary>
  public class AccessToken
  {
  }
}
