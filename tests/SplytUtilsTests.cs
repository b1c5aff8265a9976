/*
 * Checks the analytics events that SplytUtils produces by capturing the console and matching the
 * one-line records that the Splyt client classes print for each call. A test either calls Init
 * first or deliberately skips it, then drives the game's static calls and asserts on substrings of
 * the captured output or error text. Sent builds the full expected line for a finished event,
 * Count counts occurrences of a piece of text, and Frame advances simulated time by one engine
 * update.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives SplytUtils as the game does, on the Unity stand-in and the Splyt replacement, and reads
/// what they print. The tests share the console and static state, so they sit in one class, which
/// xunit runs one test at a time; each test starts from the state the constructor sets.
/// </summary>
public class SplytUtilsTests
{
	/// <summary>
	/// Receives Debug.Log lines and every line Splyt's Send prints.
	/// </summary>
	private readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Receives only Debug.LogError output, so an assertion on it can require exactly one error
	/// line.
	/// </summary>
	private readonly StringWriter errors = new StringWriter();
	/// <summary>
	/// Only Frame uses this instance, to call Update; every other SplytUtils call here is static.
	/// </summary>
	private readonly SplytUtils splyt = new SplytUtils();
	/// <summary>
	/// Shared fixture; PartProperties and the vendor test's name=Acme, id=7 come from these values.
	/// </summary>
	private readonly PartInformation part = new PartInformation { category = new Category { name = "Stock" },
		displayName = "Carbine", msrp = 89.5f, isHeroPart = true, manufacturer = new Manufacturer { name = "Acme", id = 7 } };
	private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;
	/// <summary>
	/// The leading properties expected for part and bundle events, built from the constructor's gun
	/// type and caliber and the fixture's category and name.
	/// </summary>
	private const string PartProperties = "WeaponPlatform=AR-15, caliber=5.56, category=Stock, displayName=Carbine";

	public SplytUtilsTests()
	{
		// xunit builds a new instance per test, so redirecting here gives each test an empty Log.
		Console.SetOut(output);
		Console.SetError(errors);
		// Makes floats print as 12.5 and 89.5 with a point, and the price as $1234.50, whatever
		// the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Nothing has called Init yet: neither SplytUtils nor Splyt is initialized.
		typeof(SplytUtils).GetField("Initialized", Hidden).SetValue(null, false);
		// Clears the download-scene count, so the once-per-ten test counts from zero.
		typeof(SplytUtils).GetField("_downloadSceneAccumulator", Hidden).SetValue(null, 0);
		// A null customer id leaves Core uninitialized, so Instrumentation.Transaction returns
		// null until SplytUtils.Init runs again; the empty callback discards MissingCustomerId.
		Splyt.Core.init(Splyt.InitParams.create(null, null, null, 0, null, false, null, false, 0, false), delegate { });
		// Under TEST the printed customer id is expected to end in -test; the Init test expects
		// -prod under LIVE.
		WebUtils.target = WebUtils.TargetEnvironment.TEST;
		UserInformation.userName = "player1";
		UserInformation.deviceId = "device-1";
		UserInformation.id = 1001;
		SceneManager.GunType = "AR-15";
		GunModel.activeCaliber = new Caliber { name = "5.56" };
		// A total of 1234.5 is expected to appear as price=$1234.50 in SavedGun events.
		GunModel.currentGun = new GunModel { gunTotalMSRP = 1234.5f };
	}

	private string Log
	{
		get { return output.ToString(); }
	}

	/// <summary>
	/// Example on Linux: Sent("LaunchURL", "WeaponPlatform=AR-15, URL=u1") requires "-test
	/// LaunchURL beginAndEnd success {WeaponPlatform=AR-15, URL=u1, DevicePlatform=LinuxPlayer}",
	/// so DevicePlatform must come after the event's own properties.
	/// </summary>
	private void Sent(string name, string properties)
	{
		Assert.Contains("-test " + name + " beginAndEnd success {" + properties + ", DevicePlatform=" + Application.platform + "}", Log);
	}

	private int Count(string text)
	{
		// Escaping makes text with dots or brackets match literally; matches are counted without
		// overlap.
		return Regex.Matches(Log, Regex.Escape(text)).Count;
	}

	/// <summary>
	/// Plays one engine frame of the given length; Time.time is never reset, so it carries over
	/// between tests.
	/// </summary>
	private void Frame(float seconds)
	{
		Time.deltaTime = seconds;
		Time.time += seconds;
		splyt.Update();
	}

	[Fact]
	public void InitReportsToTheTargetsProjectRegistersTheUserAndBeginsTheSession()
	{
		SplytUtils.Init();
		WebUtils.target = WebUtils.TargetEnvironment.LIVE;
		// The second Init, under LIVE, is expected to register against the -prod project.
		SplytUtils.Init();
		UserInformation.userName = null;
		// With no user name, Core.registerUser gets an empty id and reports MissingUserId.
		SplytUtils.Init();

		Assert.Contains("-test player1 register Success {deviceId=device-1, userId team=1001}", Log);
		Assert.Contains("-prod player1 register Success", Log);
		Assert.Contains("-test session begin 180 ANY {}", Log);
		Assert.Contains("-test session setProperties {platform=" + Application.platform, Log);
		Assert.Contains("processorCount=" + Environment.ProcessorCount + ",", Log);
		// Only the third Init may write to standard error.
		Assert.Equal("onSplytRegisterUserComplete: MissingUserId" + Environment.NewLine, errors.ToString());
	}

	[Fact]
	public void SessionUpdatesEverySixtySecondsAndDropsTheOvershoot()
	{
		// Trace: 59 s gives no update; +1 reaches 60 and sends one; +75 sends a second and the 15
		// s beyond 60 are dropped; +45 then gives none, though it would give a third if those 15 s
		// had been kept; +15 reaches 60 again.
		SplytUtils.Init();
		Frame(59);
		Assert.Equal(0, Count("session update 1"));
		Frame(1);
		Assert.Equal(1, Count("session update 1"));
		Frame(75);
		Assert.Equal(2, Count("session update 1"));
		Frame(45);
		Assert.Equal(2, Count("session update 1"));
		Frame(15);
		Assert.Equal(3, Count("session update 1"));
	}

	[Fact]
	public void NotificationsAreLoggedWithHowTheAppWasOpened()
	{
		SplytUtils.Init();
		// Core.notify calls the listener handed over at init; true and false are expected to be
		// logged as wasLaunched and !wasLaunched.
		Splyt.Core.notify("sale", true);
		Splyt.Core.notify("offer", false);

		Assert.Contains("initParams.OnNotification: wasLaunched: sale", Log);
		Assert.Contains("initParams.OnNotification: !wasLaunched: offer", Log);
	}

	[Fact]
	public void InitConfirmationSendsTheAccountIdElseTheDeviceId()
	{
		SplytUtils.Init();
		SplytUtils.InitConfirmation();
		// An id of zero or less means no account, so the device id is expected to be sent instead.
		UserInformation.id = 0;
		SplytUtils.InitConfirmation();

		Sent("InitConfirmation", "id=1001");
		Sent("InitConfirmation", "id=device-1");
	}

	[Fact]
	public void FinishedLoadingLogsTheTime()
	{
		// Init is not called, and Log must equal this single line, so nothing else may print.
		Time.time = 12.5f;
		SplytUtils.FinishedLoading();

		Assert.Equal("finished loading in 12.5" + Environment.NewLine, Log);
	}

	[Fact]
	public void LinksAreSentWithTheirUrls()
	{
		SplytUtils.Init();
		SplytUtils.LaunchURL("u1");
		SplytUtils.LaunchURL("u2", "Dealer");
		SplytUtils.ServeAdLink("Ad", "u3");
		SplytUtils.LaunchAdLink("Acme", "u4");
		SplytUtils.LaunchDealerLink("Carbine", "Stock", "Acme", "89.99", "u5", "Shop");

		Sent("LaunchURL", "WeaponPlatform=AR-15, URL=u1");
		Sent("LaunchURL", "WeaponPlatform=AR-15, Type=Dealer, URL=u2");
		Sent("LiteAdServe", "displayName=Ad, URL=u3");
		Sent("LiteAdLink", "WeaponPlatform=AR-15, ManufacturerName=Acme, URL=u4");
		Sent("LaunchDealerLink", "WeaponPlatform=AR-15, caliber=5.56, displayName=Carbine, price=89.99, "
			+ "manufacturer=Acme, category=Stock, URL=u5, dealer=Shop");
	}

	[Fact]
	public void DownloadSceneIsSentOncePerTenCallsAfterInit()
	{
		Action<int> calls = delegate(int count)
		{
			for (int call = 0; call < count; call++)
			{
				SplytUtils.DisplayDownloadScene();
			}
		};
		// Five calls before Init: two sends after 25 more, rather than three, show that these
		// calls did not count toward the ten.
		calls(5);
		SplytUtils.Init();
		calls(25);
		Assert.Equal(2, Count("DisplayDownloadScenex10 beginAndEnd"));
		calls(4);
		Assert.Equal(2, Count("DisplayDownloadScenex10 beginAndEnd"));
		// The thirtieth call after Init completes the third group of ten.
		calls(1);

		Sent("DisplayDownloadScenex10", "Platform=" + Application.platform + ", WeaponPlatform=AR-15");
		Assert.Equal(3, Count("DisplayDownloadScenex10 beginAndEnd"));
	}

	[Fact]
	public void PurchasesAreSent()
	{
		SplytUtils.Init();
		// The hero argument is expected to pass through as the number 1.
		SplytUtils.BuyPart("Carbine", "Stock", "Acme", "89.99", 1);
		SplytUtils.UpgradePurchased("Pro");

		Sent("BuyPart", "WeaponPlatform=AR-15, caliber=5.56, displayName=Carbine, manufacturer=Acme, "
			+ "category=Stock, price=89.99, isHero=1");
		Sent("UpgradePurchased", "upgradeName=Pro");
	}

	[Fact]
	public void SelectedVendorSendsNameAndIdAndNothingForNull()
	{
		SplytUtils.Init();
		SplytUtils.SelectedVendor(null, part.manufacturer);
		// A null manufacturer is expected to send nothing, so the count stays at one.
		SplytUtils.SelectedVendor(null, null);

		Sent("SelectedVendor", "name=Acme, id=7");
		Assert.Equal(1, Count("SelectedVendor beginAndEnd"));
	}

	[Fact]
	public void SelectedAndAttachedPartsAreSentAndNullIsNot()
	{
		SplytUtils.Init();
		SplytUtils.SetSelectedPart(null, part);
		SplytUtils.AttachSelectedPart(null, part);
		SplytUtils.SetSelectedPart(null, null);
		SplytUtils.AttachSelectedPart(null, null);

		Sent("SetSelectedPart", PartProperties + ", price=89.5, isHero=True, manufacturer=Acme");
		Sent("AttachSelectedPart", PartProperties + ", price=89.5, isHero=True, manufacturer=Acme");
		// "Part beginAndEnd" matches both SetSelectedPart and AttachSelectedPart, so two means
		// neither null call sent.
		Assert.Equal(2, Count("Part beginAndEnd"));
	}

	[Fact]
	public void SelectedAndAttachedBundlesAreSent()
	{
		BundleInformation bundle = new BundleInformation { category = part.category, displayName = "Carbine", msrp = 300,
			manufacturer = part.manufacturer, isHeroBundle = false };
		SplytUtils.Init();
		SplytUtils.SetSelectedBundle(null, bundle);
		SplytUtils.AttachSelectedBundle(null, bundle);

		// Bundle events are expected to list manufacturer before isHero, the reverse of part
		// events.
		Sent("SetSelectedBundle", PartProperties + ", price=300, manufacturer=Acme, isHero=False");
		Sent("AttachSelectedBundle", PartProperties + ", price=300, manufacturer=Acme, isHero=False");
	}

	[Fact]
	public void PaintIsSentOnlyWithBothPartAndSwatch()
	{
		GunModelPart painted = new GunModelPart { partInfo = part };
		ColorSwatch red = new ColorSwatch { name = "Red" };
		CamoSwatch woodland = new CamoSwatch { name = "Woodland" };
		SplytUtils.Init();
		// These four calls each lack a part or a swatch and are expected to send nothing.
		SplytUtils.ColorPart(null, null, red);
		SplytUtils.ColorPart(null, painted, null);
		SplytUtils.CamoPart(null, null, woodland);
		SplytUtils.CamoPart(null, painted, null);
		SplytUtils.ColorPart(null, painted, red);
		SplytUtils.CamoPart(null, painted, woodland);
		SplytUtils.ApplyAllColor(null, red);
		SplytUtils.ApplyAllCamo(null, woodland);

		Sent("ColorPart", "WeaponPlatform=AR-15, colorName=Red, category=Stock, displayName=Carbine, manufacturer=Acme");
		Sent("CamoPart", "WeaponPlatform=AR-15, camoName=Woodland, category=Stock, displayName=Carbine, manufacturer=Acme");
		Assert.Equal(2, Count("Part beginAndEnd"));
		Sent("ApplyAllColor", "WeaponPlatform=AR-15, colorName=Red");
		Sent("ApplyAllCamo", "WeaponPlatform=AR-15, camoName=Woodland");
	}

	[Fact]
	public void SharedAndSavedGunsAreSentWithTheirKind()
	{
		SplytUtils.Init();
		SplytUtils.SharedGun(true);
		// The default argument is expected to report GeneratedURL; true reports Facebook.
		SplytUtils.SharedGun();
		// -1 is expected as saveType Global and 0 as Save Slot.
		SplytUtils.SavedGun(-1);
		SplytUtils.SavedGun(0);

		Sent("SharedGun", "WeaponPlatform=AR-15, caliber=5.56, shareType=Facebook");
		Sent("SharedGun", "WeaponPlatform=AR-15, caliber=5.56, shareType=GeneratedURL");
		Sent("SavedGun", "WeaponPlatform=AR-15, caliber=5.56, saveType=Global, price=$1234.50");
		Sent("SavedGun", "WeaponPlatform=AR-15, caliber=5.56, saveType=Save Slot, price=$1234.50");
		Assert.Contains("Splyt logging a gun save with a price of $1234.50", Log);
	}

	[Fact]
	public void PhotoModeEventsAreSent()
	{
		SplytUtils.Init();
		SplytUtils.PhotoModePresetChanged(null, "Studio");
		SplytUtils.PhotoModeBackgroundChanged(null, "Range");
		SplytUtils.PhotoModePictureTaken(null, "16:9", "Studio", "Range");

		Sent("PhotoMode_Presets", "WeaponPlatform=AR-15, caliber=5.56, Selected=Studio");
		Sent("PhotoMode_Background", "WeaponPlatform=AR-15, caliber=5.56, Selected=Range");
		Sent("PhotoMode_Picture", "WeaponPlatform=AR-15, caliber=5.56, Aspect Ratio=16:9, "
			+ "Preset Selected=Studio, Background Selected=Range");
	}

	[Fact]
	public void EventsBeforeInitAreDroppedAndLaterOnesCarryTheDevicePlatform()
	{
		SplytUtils.UpgradePurchased("Early");
		// Before Init the transaction is null, so nothing at all may be printed.
		Assert.Equal(string.Empty, Log);
		SplytUtils.Init();
		SplytUtils.UpgradePurchased("Pro");

		// The setProperties line shows DevicePlatform added after the event's own properties.
		Assert.Contains("UpgradePurchased setProperties {upgradeName=Pro, DevicePlatform=" + Application.platform + "}", Log);
	}
}
