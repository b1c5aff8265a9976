namespace Facebook.Unity
{
  /// <summary>
  /// Generic delegate that uses the result interface
  /// </summary>
  public delegate void FacebookDelegate<T>(T result) where T : IResult;

  /// <summary>
  /// Delegate used when a hide Unity event occurs.
  /// </summary>
  public delegate void HideUnityDelegate(bool isUnityShown);
}
