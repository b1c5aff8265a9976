/*
 * Abstraction over a Java class that calls its static methods, either returning a typed value or
 * returning nothing.
 */
namespace Facebook.Unity.Mobile.Android
{
  internal interface IAndroidJavaClass
  {
    T CallStatic<T>(string methodName);

    void CallStatic(string methodName, params object[] args);
  }
}
