namespace Facebook.Unity
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Mode for the Share Dialog used by the SDK
  /// </summary>
  public enum ShareDialogMode
  {
    /// <summary>
    /// The members have no explicit values, so AUTOMATIC is 0 and is also default(ShareDialogMode).
    /// Reordering the members changes their numbers.
    /// </summary>
    AUTOMATIC,
    NATIVE,
    WEB,
    FEED
  }

  /// <summary>
  /// Base result object. All the facebook results extend from this.
  /// </summary>
  public interface IResult
  {
    /// <summary>
    /// Gets the error and is null if there is no error.
    /// </summary>
    /// <value>The error.</value>
    string Error { get; }

    /// <summary>
    /// Gets a value indicating whether the command was cancelled or not.
    /// </summary>
    /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
    bool Cancelled { get; }

    /// <summary>
    /// Gets the unparsed dictionary of the json response.
    /// </summary>
    /// <value>The result dictionary.</value>
    IDictionary<string, object> ResultDictionary { get; }

    /// <summary>
    /// Gets the unparsed json string of the response.
    /// </summary>
    /// <value>The raw result.</value>
    string RawResult { get; }
  }

  /// <summary>
  /// Login result.
  /// </summary>
  public interface ILoginResult : IResult
  {
    /// <summary>
    /// Gets the access token for the current session.
    /// </summary>
    /// <value>The access token.</value>
    AccessToken AccessToken { get; }
  }

  /// <summary>
  /// App link result.
  /// </summary>
  public interface IAppLinkResult : IResult
  {
    /// <summary>
    /// Gets the Url.
    /// </summary>
    /// <value>The Url.</value>
    string Url { get; }

    /// <summary>
    /// Gets the TargetUrl.
    /// </summary>
    /// <value>The TargetUrl.</value>
    string TargetUrl { get; }

    /// <summary>
    /// Gets the Ref for the AppLink.
    /// </summary>
    /// <value>The Ref.</value>
    string Ref { get; }

    /// <summary>
    /// Gets the Extras dictionary for the AppLink.
    /// </summary>
    /// <value>The Extras.</value>
    IDictionary<string, object> Extras { get; }
  }

  /// <summary>
  /// Internal, so CallbackId is visible only inside the SDK assembly and not to app code.
  /// </summary>
  internal interface IInternalResult : IResult
  {
    // This is used internally by the SDK and not exposed to the user.
    string CallbackId { get; }
  }

  /// <summary>
  /// App invite result.
  /// </summary>
  public interface IAppInviteResult : IResult
  {
  }

  /// <summary>
  /// App request result.
  /// </summary>
  public interface IAppRequestResult : IResult
  {
    /// <summary>
    /// Gets the request ID.
    /// </summary>
    /// <value>The request ID.</value>
    string RequestID { get; }

    /// <summary>
    /// Gets the To field.
    /// </summary>
    /// <value>The To of the request.</value>
    IEnumerable<string> To { get; }
  }

  /// <summary>
  /// Share result.
  /// </summary>
  public interface IShareResult : IResult
  {
    /// <summary>
    /// Gets the post Id or null if not present.
    /// </summary>
    /// <value>The post Id.</value>
    string PostId { get; }
  }

  /// <summary>
  /// Group create result.
  /// </summary>
  public interface IGroupCreateResult : IResult
  {
    /// <summary>
    /// Gets the group ID.
    /// </summary>
    /// <value>The group ID.</value>
    string GroupId { get; }
  }

  /// <summary>
  /// Graph result.
  /// </summary>
  public interface IGraphResult : IResult
  {
    /// <summary>
    /// Gets an enumerable of any results that may have come from the graph query.
    /// </summary>
    /// <value>The results as an enumerable.</value>
    IList<object> ResultList { get; }

    /// <summary>
    /// Gets the texture on the result (this is meant for the graph picture call)
    /// </summary>
    /// <value>The texture.</value>
    UnityEngine.Texture2D Texture { get; }
  }

  /// <summary>
  /// HTTP method to be used in an API call
  /// 
  /// Allowed Values: GET, POST, DELETE
  /// </summary>
  public enum HttpMethod
  {
    /// <summary>
    /// Declared without values, so GET is 0, POST is 1 and DELETE is 2. GET is also the default
    /// value, and reordering changes these numbers.
    /// </summary>
    GET,
    POST,
    DELETE
  }

  /// <summary>
  /// Action type of an app request.
  ///
  /// Allowed Values: SEND, ASKFOR, TURN
  /// </summary>
  public enum OGActionType
  {
    /// <summary>
    /// SEND is 0, ASKFOR is 1 and TURN is 2. An unset OGActionType therefore reads as SEND.
    /// </summary>
    SEND,
    ASKFOR,
    TURN
  }

  /// <summary>
  /// This will be called back on the initialization of the facebook object.
  /// </summary>
  public delegate void InitDelegate();
}
