// Plays Unity's part and the game's start-up: creates the SplytUtils behaviour, fills in the
// player and the gun, starts Splyt, steps frames long enough for two session updates and sends
// a few events.
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		SplytUtils splyt = new SplytUtils();
		// Unity sends Awake by name.
		typeof(SplytUtils).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(splyt, null);

		UserInformation.userName = "player1";
		UserInformation.deviceId = "device-0001";
		UserInformation.id = 1001;
		SceneManager.GunType = "AR-15";
		GunModel.activeCaliber = new Caliber { name = "5.56 NATO" };
		GunModel.currentGun = new GunModel { gunTotalMSRP = 1234.5f };

		SplytUtils.Init();

		// 125 seconds at 30 frames a second.
		for (int frame = 0; frame < 125 * 30; frame++)
		{
			Time.deltaTime = 1.0f / 30.0f;
			Time.time += Time.deltaTime;
			splyt.Update();
		}
		SplytUtils.FinishedLoading();

		SplytUtils.LaunchURL("https://example.com/dealers", "Dealer");
		SplytUtils.BuyPart("Carbine Stock", "Stock", "Acme Arms", "89.99", 0);
		SplytUtils.SavedGun(0);
	}
}
