/*
 * Mobile-only additions to the Facebook interfaces. The SDK side adds a share dialog mode, app
 * invites and deferred app link fetching, and the callback handler receives each of those
 * operations' completion as a raw string message.
 */
namespace Facebook.Unity.Mobile
{
  using System;
  using Facebook.Unity;

  internal interface IMobileFacebook : IFacebook
  {
    ShareDialogMode ShareDialogMode { get; set; }

    void AppInvite(
      Uri appLinkUrl,
      Uri previewImageUrl,
      FacebookDelegate<IAppInviteResult> callback);

    void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);
  }

  internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
  {
    void OnAppInviteComplete(string message);

    void OnFetchDeferredAppLinkComplete(string message);
  }
}
