namespace Facebook.Unity
{
  /// <summary>
  /// The calls every platform's Facebook implementation offers.
  /// </summary>
  internal interface IFacebook
  {
  }
}
