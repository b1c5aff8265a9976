namespace Facebook.Unity
{
  /// <summary>
  /// Receives the raw result message of each call as a string.
  /// </summary>
  internal interface IFacebookCallbackHandler
  {
  }
}
