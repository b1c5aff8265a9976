// Stand-in for the Unity engine, not the engine: only the UnityEngine members that the game's
// scripts use. There is no renderer, so SystemInfo names no graphics device, and the host
// program plays the engine's part: it sets Time and calls each behaviour's Update.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class MonoBehaviour
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		OSXPlayer,
		LinuxPlayer
	}

	public static class Application
	{
		public static readonly RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
	}

	public static class SystemInfo
	{
		public static readonly string graphicsDeviceName = "Null Device";
		public static readonly string graphicsDeviceVendor = string.Empty;
		public static readonly string graphicsDeviceVersion = string.Empty;
		public static readonly int graphicsMemorySize = 0;
		public static readonly string operatingSystem = RuntimeInformation.OSDescription;
		public static readonly int processorCount = Environment.ProcessorCount;
		public static readonly string processorType = RuntimeInformation.ProcessArchitecture.ToString();
		/// <summary>
		/// In megabytes, as in Unity.
		/// </summary>
		public static readonly int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		public static readonly bool supportsRenderTextures = false;
		public static readonly string deviceModel = Environment.MachineName;
	}

	/// <summary>
	/// Advanced by the host each frame.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public class Texture2D
	{
	}
}
