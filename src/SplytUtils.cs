/*
 * Sends the game's analytics to Splyt through static helpers. Init must run first: it starts the
 * Splyt core with a live or test id, registers the current user once the core reports back, and
 * opens a session transaction carrying device details. An instance placed in a scene stores itself
 * in singleton from Awake and, from Update, pings that shared session about once a minute. Many
 * public methods build a property dictionary for one user action and pass it to WriteEvent, which
 * adds the platform name and records the event as a transaction begun and ended in one call.
 */
using UnityEngine;
using System.Collections.Generic;
using Splyt;
using Splyt.Plugins;
using Facebook.Unity;

public class SplytUtils : MonoBehaviour
{
	/// <summary>
	/// Set by Init right after Core.init is called, not when its callback fires;
	/// DisplayDownloadScene counts nothing until it is true.
	/// </summary>
	private static bool Initialized = false;
	/// <summary>
	/// Session transaction opened by Init; it is null before then, which Update checks before
	/// pinging it.
	/// </summary>
	private static SessionTransaction _session;
	/// <summary>
	/// Calls to DisplayDownloadScene since the last batched event; after each counted call it lies
	/// between 0 and 9.
	/// </summary>
	private static int _downloadSceneAccumulator = 0;

	/// <summary>
	/// Seconds left until the next session ping; held per instance, while the session it pings is
	/// static and shared.
	/// </summary>
	private float _updateSessionTimer = 60.0f;
	/// <summary>
	/// Set in Awake, so a later instance's Awake replaces the earlier one.
	/// </summary>
	public static SplytUtils singleton = null;
	
	/// <summary>
	/// Delegates handed to Splyt by Init are kept in these static fields; each Init call replaces
	/// them.
	/// </summary>
	static NotificationListener localNotificationListener;
	static Callback initializationCallback;
	static Callback registerUserCallback;

	private void Awake()
	{
		singleton = this;
	}

	/// <summary>
	/// Registration of the user happens inside the init callback, whenever Splyt invokes it, while
	/// the session is opened here right away, so event helpers can run before the user is
	/// registered.
	/// </summary>
	public static void Init()
	{
		string splytID = string.Empty;
		
		// The live target reports under the prod id; every other target reports under the test id.
		if (WebUtils.GetTarget() == WebUtils.TargetEnvironment.LIVE)
		{
			splytID = "gunstruction-gunstruction-prod";
		}
		else
		{
			splytID = "gunstruction-gunstruction-test";
		}
		
		InitParams initParams = InitParams.create(
			splytID, null, null, 3000, 
			"https://data.splyt.com", false, 
			"https://notification.splyt.com", false, 0, false);
		
		// Notifications are only logged, with a note of whether the app was launched by one.
		localNotificationListener = delegate(string message, bool wasLaunched)
		{
			Debug.Log("initParams.OnNotification: " + (wasLaunched ? "wasLaunched" : "!wasLaunched") + ": " + message);
		};
		initParams.OnNotification = localNotificationListener;
		
		//delegate to hold after init is complete or errors out
		initializationCallback = delegate(Splyt.Error initError) 
		{ 
			// Registration goes ahead even when init failed; the error only changes the log level.
			if (initError == Splyt.Error.Success) 
			{
				Debug.Log("onSplytInitComplete: " + initError.ToString());
			}
			else
			{
				Debug.LogError("onSplytInitComplete: " + initError.ToString());
			}
			
			// The user entity is keyed by user name and carries the device id and the numeric user
			// id as a string, so for id 42 the "userId team" value is "42".
			EntityInfo userInfo = EntityInfo.createUserInfo(UserInformation.userName, 
			                                                new Dictionary<string, object> 
			                                                { 
																	{ "deviceId", UserInformation.deviceId }   ,
																	{ "userId team", UserInformation.id.ToString() }
			                                                }, 
			                                                null);
			
			registerUserCallback = delegate(Splyt.Error registerError) 
			{ 
				if (registerError == Splyt.Error.Success) 
				{
					Debug.Log("onSplytRegisterUserComplete: " + registerError.ToString());
				}
				else
				{
					Debug.LogError("onSplytRegisterUserComplete: " + registerError.ToString());
				}
			};
			
			// Nested here so registration starts only after Core.init has reported its result.
			Core.registerUser(userInfo, registerUserCallback);
		}; 
		
		Core.init(initParams, initializationCallback);
		
		// Marked initialized straight away, without waiting for the init callback or checking its
		// outcome.
		Initialized = true;
		
		// The session is started here and left open; Update calls update(1) on it each time its
		// countdown runs out.
		_session = Session.Transaction();
		_session.begin(180, Splyt.Transaction.TimeoutMode.ANY);
		// Hardware and OS details are attached once, to the session, rather than to each event;
		// only the platform name is repeated per event by WriteEvent.
		_session.setProperties(new Dictionary<string, object>() 
		                       { 
									{ "platform", Application.platform.ToString() },
							   		{ "graphicsDeviceName", SystemInfo.graphicsDeviceName },
		                       		{ "graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor },
		                       		{ "graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion },
		                       		{ "graphicsMemorySize", SystemInfo.graphicsMemorySize },
		                       		{ "operatingSystem", SystemInfo.operatingSystem },
		                       		{ "processorCount", SystemInfo.processorCount },
		                       		{ "processorType", SystemInfo.processorType },
		                       		{ "systemMemorySize", SystemInfo.systemMemorySize },
		                       		{ "supportsRenderTextures", SystemInfo.supportsRenderTextures },
		                       		{ "deviceModel", SystemInfo.deviceModel }
		                       });
	}

	/// <summary>
	/// Counts down by frame time: at 30 frames per second the 60 seconds run out after about 1800
	/// frames. The timer is then set back to 60, so any overshoot below zero is dropped, and the
	/// shared session gets one update if Init has created it.
	/// </summary>
	public void Update()
	{
		_updateSessionTimer -= Time.deltaTime;

		if (_updateSessionTimer <= 0.0f)
		{
			_updateSessionTimer = 60.0f;

			if (_session != null)
			{
				_session.update(1);
			}
		}
	}
	
	/// <summary>
	/// Identifies the player by numeric id when it is positive, else by device id: id 0 sends the
	/// device id, id 42 sends "42".
	/// </summary>
	public static void InitConfirmation()
	{
		string id = UserInformation.deviceId;
		
		if (UserInformation.id > 0)
		{
			id = UserInformation.id.ToString();
		}
		
		WriteEvent("InitConfirmation", new Dictionary<string, object> 
		           { 
						{ "id", id }
				   });
	}
	
	/// <summary>
	/// Logs the seconds since start-up taken from Time.time; it sends no event.
	/// </summary>
	public static void FinishedLoading()
	{
		Debug.Log("finished loading in " + Time.time);
	}

	public static void LogFPS(float _fps)
	{
	}

	private void OnGameReady()
	{
	}

	/// <summary>
	/// The caller's dictionary is changed in place; one that already holds a DevicePlatform key
	/// makes Dictionary.Add throw before anything is sent.
	/// </summary>
	private static void WriteEvent(string eventName, Dictionary<string, object> properties)
	{
		Transaction trans = Splyt.Instrumentation.Transaction(eventName);
		
		// Every event is tagged with the platform the game runs on.
		properties.Add("DevicePlatform", Application.platform.ToString());
		
		// If Splyt returns no transaction, the event is dropped without any log.
		if (trans != null)
		{
			trans.setProperties(properties);
			// Beginning and ending in one call records the event as a single completed step with
			// the result "success".
			trans.beginAndEnd("success");
		}
	}
	
	/// <summary>
	/// The Type property is included only when _type is neither null nor empty; otherwise the event
	/// carries just WeaponPlatform and URL.
	/// </summary>
	public static void LaunchURL(string _url, string _type = null)
	{
		if (string.IsNullOrEmpty(_type))
		{
			WriteEvent("LaunchURL", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "URL", _url }
				   	   });
		}
		else
		{
			WriteEvent("LaunchURL", 
			           new Dictionary<string, object> 
			           { 
				   				{ "WeaponPlatform", SceneManager.GunType },
			           			{ "Type", _type },
			           			{ "URL", _url }
			           	   });
		}
	}

	/// <summary>
	/// Records that an ad link was shown; unlike the link-click events it omits WeaponPlatform.
	/// </summary>
	public static void ServeAdLink(string name, string url)
	{
		WriteEvent("LiteAdServe", 
		           new Dictionary<string, object> 
		           { 
						{ "displayName", name }   ,
						{ "URL", url }
				   });
	}
	
	/// <summary>
	/// Records a click on an ad link, storing the given name as ManufacturerName.
	/// </summary>
	public static void LaunchAdLink(string name, string url)
	{
		WriteEvent("LiteAdLink", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "ManufacturerName", name }   ,
						{ "URL", url }
				   });
	}
	
	/// <summary>
	/// Price is sent as the caller's string, without parsing, alongside the active caliber read
	/// from GunModel.
	/// </summary>
	public static void LaunchDealerLink(string name, string category, string manu, string msrp, string url, string dealerName)
	{
		WriteEvent("LaunchDealerLink", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "displayName", name }   ,
						{ "price", msrp },
						{ "manufacturer", manu },
						{ "category", category },
						{ "URL", url },
						{ "dealer", dealerName }
				   });
	}

	/// <summary>
	/// Batches every tenth call into one event: calls 1 to 9 only count, call 10 sends
	/// DisplayDownloadScenex10 and brings the counter back to 0. Calls made before Init are ignored
	/// and not counted.
	/// </summary>
	public static void DisplayDownloadScene()
	{
		if (Initialized)
		{
			_downloadSceneAccumulator += 1;
			
			if (_downloadSceneAccumulator >= 10)
			{
				_downloadSceneAccumulator -= 10;

				WriteEvent("DisplayDownloadScenex10", 
				           new Dictionary<string, object> 
				           { 
							{ "Platform", Application.platform.ToString() },
							{ "WeaponPlatform", SceneManager.GunType }
					   });
			}
		}
	}
	
	/// <summary>
	/// isHero is sent as the int given, not converted to a bool.
	/// </summary>
	public static void BuyPart(string name, string category, string manu, string msrp, int isHero)
	{
		WriteEvent("BuyPart", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "displayName", name }   ,
						{ "manufacturer", manu },
						{ "category", category },
						{ "price", msrp },
						{ "isHero", isHero }
				   });
	}
	
	/// <summary>
	/// Sends only the upgrade name, with no weapon or caliber context.
	/// </summary>
	public static void UpgradePurchased(string name)
	{
		WriteEvent("UpgradePurchased", 
		           new Dictionary<string, object> 
		           { 
						{ "upgradeName", name }
				   });
	}

	public static void AnimatePart(Splyt.Transaction transaction, GunModelPart _part)
	{
	}
	
	public static void PartInfo(Splyt.Transaction transaction, PartInformation _partInfo)
	{
	}

	public static void SetVendor(Splyt.Transaction transaction, Manufacturer _vendor)
	{
	}
	
	/// <summary>
	/// A null vendor sends nothing.
	/// </summary>
	public static void SelectedVendor(Splyt.Transaction transaction, Manufacturer _vendor)
	{
		if (_vendor != null)
		{
			WriteEvent("SelectedVendor", 
			           new Dictionary<string, object> 
			           { 
							{ "name", _vendor.name },   
							{ "id", _vendor.id }
					   });
		}
	}
	
	public static void SetCategory(Splyt.Transaction transaction, string category)
	{
	}
	
	/// <summary>
	/// Sends nothing for null; otherwise reads the category and manufacturer names through
	/// _partInfo, so both must be set.
	/// </summary>
	public static void SetSelectedPart(Splyt.Transaction transaction, PartInformation _partInfo)
	{
		if (_partInfo != null)
		{
			WriteEvent("SetSelectedPart", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "caliber", GunModel.activeCaliber.getString() },
							{ "category", _partInfo.category.name },   
							{ "displayName", _partInfo.displayName },
							{ "price", _partInfo.msrp },
							{ "isHero", _partInfo.isHeroPart },
							{ "manufacturer", _partInfo.manufacturer.name }
					   });
		}
	}
	
	/// <summary>
	/// Sends the same properties as SetSelectedPart under its own event name, with the same null
	/// rule.
	/// </summary>
	public static void AttachSelectedPart(Splyt.Transaction transaction, PartInformation _partInfo)
	{
		if (_partInfo != null)
		{
			WriteEvent("AttachSelectedPart", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "caliber", GunModel.activeCaliber.getString() },
							{ "category", _partInfo.category.name },   
							{ "displayName", _partInfo.displayName },
							{ "price", _partInfo.msrp },
							{ "isHero", _partInfo.isHeroPart },
							{ "manufacturer", _partInfo.manufacturer.name }
					   });
		}
	}
	
	public static void DiscardSelectedPart(Splyt.Transaction transaction, PartInformation _partInfo)
	{
	}
	
	public static void BundleInfo(Splyt.Transaction transaction, BundleInformation _bundleInfo)
	{
	}
	
	/// <summary>
	/// Sends nothing for null; otherwise category and manufacturer of the bundle must be set, and
	/// isHero comes from isHeroBundle.
	/// </summary>
	public static void SetSelectedBundle(Splyt.Transaction transaction, BundleInformation _bundleInfo)
	{
		if (_bundleInfo != null)
		{
			WriteEvent("SetSelectedBundle", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "caliber", GunModel.activeCaliber.getString() },
							{ "category", _bundleInfo.category.name },   
							{ "displayName", _bundleInfo.displayName },
							{ "price", _bundleInfo.msrp },
							{ "manufacturer", _bundleInfo.manufacturer.name },
							{ "isHero", _bundleInfo.isHeroBundle }
					   });
		}
	}
	
	/// <summary>
	/// Sends the same properties as SetSelectedBundle under its own event name.
	/// </summary>
	public static void AttachSelectedBundle(Splyt.Transaction transaction, BundleInformation _bundleInfo)
	{
		if (_bundleInfo != null)
		{
			WriteEvent("AttachSelectedBundle", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "caliber", GunModel.activeCaliber.getString() },
							{ "category", _bundleInfo.category.name },   
							{ "displayName", _bundleInfo.displayName },
							{ "price", _bundleInfo.msrp },
							{ "manufacturer", _bundleInfo.manufacturer.name },
							{ "isHero", _bundleInfo.isHeroBundle }
					   });
		}
	}
	
	public static void DiscardSelectedBundle(Splyt.Transaction transaction, BundleInformation _bundleInfo)
	{
	}
	
	public static void SelectColor(Splyt.Transaction transaction, ColorSwatch _color)
	{
	}
	
	public static void SelectCamo(Splyt.Transaction transaction, CamoSwatch _camo)
	{
	}
	
	/// <summary>
	/// Needs both the part and the swatch to be non-null; part details come through
	/// _paintedPart.partInfo.
	/// </summary>
	public static void ColorPart(Splyt.Transaction transaction, GunModelPart _paintedPart, ColorSwatch _color)
	{
		if (_paintedPart != null && _color != null)
		{
			WriteEvent("ColorPart", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "colorName", _color.name },   
							{ "category", _paintedPart.partInfo.category.name },
							{ "displayName", _paintedPart.partInfo.displayName },
							{ "manufacturer", _paintedPart.partInfo.manufacturer.name }
					   });
		}
	}
	
	/// <summary>
	/// Mirrors ColorPart, sending camoName instead of colorName.
	/// </summary>
	public static void CamoPart(Splyt.Transaction transaction, GunModelPart _paintedPart, CamoSwatch _camo)
	{
		if (_paintedPart != null && _camo != null)
		{
			WriteEvent("CamoPart", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "camoName", _camo.name },   
							{ "category", _paintedPart.partInfo.category.name },
							{ "displayName", _paintedPart.partInfo.displayName },
							{ "manufacturer", _paintedPart.partInfo.manufacturer.name }
					   });
		}
	}
	
	/// <summary>
	/// The apply-all events carry no part details, just the weapon platform and the swatch name.
	/// </summary>
	public static void ApplyAllColor(Splyt.Transaction transaction, ColorSwatch _color)
	{
		if (_color != null)
		{
			WriteEvent("ApplyAllColor", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "colorName", _color.name }
					   });
		}
	}
	
	public static void ApplyAllCamo(Splyt.Transaction transaction, CamoSwatch _camo)
	{
		if (_camo != null)
		{
			WriteEvent("ApplyAllCamo", 
			           new Dictionary<string, object> 
			           { 
							{ "WeaponPlatform", SceneManager.GunType },
							{ "camoName", _camo.name }
					   });
		}
	}
	
	/// <summary>
	/// shareType is "Facebook" when the flag is set, otherwise "GeneratedURL".
	/// </summary>
	public static void SharedGun(bool facebook = false)
	{
		string share = "GeneratedURL";
		if (facebook)
		{
			share = "Facebook";
		}

		WriteEvent("SharedGun", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "shareType", share }
				   });
	}
	
	/// <summary>
	/// A negative index is recorded as a Global save and any index from 0 up as Save Slot. The
	/// price uses the custom format "$0.00", so a total of 1234.5 becomes "$1234.50", and the same
	/// string is both logged and sent.
	/// </summary>
	public static void SavedGun(int _index)
	{
		string save = "Save Slot";
		
		if (_index < 0)
		{
			save = "Global";
		}
		Debug.Log("Splyt logging a gun save with a price of " + GunModel.currentGun.gunTotalMSRP.ToString("$0.00"));
		WriteEvent("SavedGun", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "saveType", save },
						{ "price", GunModel.currentGun.gunTotalMSRP.ToString("$0.00") }
				   });
	}
	
	public static void PhotoModeButton(Splyt.Transaction transaction, string _buttonPressed)
	{
	}
	
	/// <summary>
	/// Records the chosen preset as Selected, alongside platform and caliber.
	/// </summary>
	public static void PhotoModePresetChanged(Splyt.Transaction transaction, string _presetUsed)
	{
		WriteEvent("PhotoMode_Presets", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "Selected", _presetUsed }
				   });
	}
	
	/// <summary>
	/// Same shape as the preset event, with the chosen background as Selected.
	/// </summary>
	public static void PhotoModeBackgroundChanged(Splyt.Transaction transaction, string _backgroundUsed)
	{
		WriteEvent("PhotoMode_Background", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "Selected", _backgroundUsed }
				   });
	}
	
	/// <summary>
	/// Records one photo with its aspect ratio and the preset and background in use, each passed as
	/// a string.
	/// </summary>
	public static void PhotoModePictureTaken(Splyt.Transaction transaction, string _aspectRatio, string _presetUsed, string _backgroundUsed)
	{
		WriteEvent("PhotoMode_Picture", 
		           new Dictionary<string, object> 
		           { 
						{ "WeaponPlatform", SceneManager.GunType },
						{ "caliber", GunModel.activeCaliber.getString() },
						{ "Aspect Ratio", _aspectRatio },
						{ "Preset Selected", _presetUsed },
						{ "Background Selected", _backgroundUsed }
				   });
	}
	
	public static void PhotoModeFilterChanged(Splyt.Transaction transaction, string _filterName, string _value)
	{
		
	}
	
	public static void JailBrokenDevice()
	{
	}
	
	public static void JailBrokenCrackedDevice()
	{
	}
}
