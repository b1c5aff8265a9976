// Stand-in for the Splyt analytics client, written from SplytUtils' calls: only the members it
// calls. There is no data host to reach, so each call that the client would send there is
// written to standard output as one line:
// host customerId transactionName call [result or progress] {properties}
using System;
using System.Collections.Generic;
using System.Linq;

namespace Splyt
{
	public enum Error
	{
		Success,
		MissingCustomerId,
		MissingUserId
	}

	public delegate void Callback(Error error);

	public delegate void NotificationListener(string message, bool wasLaunched);

	public class InitParams
	{
		public string customerId;
		public string host;
		public NotificationListener OnNotification;

		/// <summary>
		/// Only the customer id and the data host are kept; the notification service is stood in
		/// for by Core.notify.
		/// </summary>
		public static InitParams create(string customerId, EntityInfo userInfo, EntityInfo deviceInfo, int requestTimeout,
			string host, bool logEnabled, string notificationHost, bool notificationDisabled, int notificationIcon,
			bool notificationAlwaysPost)
		{
			return new InitParams { customerId = customerId, host = host };
		}
	}

	public class EntityInfo
	{
		public string id;
		public Dictionary<string, object> properties;

		public static EntityInfo createUserInfo(string userId, Dictionary<string, object> properties, string context)
		{
			return new EntityInfo { id = userId, properties = properties };
		}
	}

	public static class Core
	{
		private static InitParams _params;
		internal static bool initialized = false;

		public static void init(InitParams initParams, Callback callback)
		{
			_params = initParams;
			initialized = !string.IsNullOrEmpty(initParams.customerId);
			callback(initialized ? Error.Success : Error.MissingCustomerId);
		}

		public static void registerUser(EntityInfo userInfo, Callback callback)
		{
			if (string.IsNullOrEmpty(userInfo.id))
			{
				callback(Error.MissingUserId);
				return;
			}
			Send(userInfo.id, "register " + Error.Success, userInfo.properties);
			callback(Error.Success);
		}

		/// <summary>
		/// Stands in for Splyt's push service: hands a notification to the listener that init was given.
		/// </summary>
		public static void notify(string message, bool wasLaunched)
		{
			_params.OnNotification(message, wasLaunched);
		}

		internal static void Send(string name, string call, Dictionary<string, object> properties)
		{
			Console.WriteLine(_params.host + " " + _params.customerId + " " + name + " " + call + " {"
				+ string.Join(", ", properties.Select(pair => pair.Key + "=" + pair.Value)) + "}");
		}
	}

	public static class Instrumentation
	{
		/// <summary>
		/// Null until init has succeeded.
		/// </summary>
		public static Transaction Transaction(string name)
		{
			return Core.initialized ? new Transaction(name) : null;
		}
	}

	public class Transaction
	{
		public enum TimeoutMode
		{
			ANY
		}

		protected readonly string name;
		protected readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Transaction(string name)
		{
			this.name = name;
		}

		public void setProperties(Dictionary<string, object> values)
		{
			foreach (KeyValuePair<string, object> pair in values)
			{
				properties[pair.Key] = pair.Value;
			}
			Core.Send(name, "setProperties", properties);
		}

		public void beginAndEnd(string result)
		{
			Core.Send(name, "beginAndEnd " + result, properties);
		}
	}
}

namespace Splyt.Plugins
{
	public class SessionTransaction : Transaction
	{
		public SessionTransaction() : base("session")
		{
		}

		public void begin(int timeout, TimeoutMode mode)
		{
			Core.Send(name, "begin " + timeout + " " + mode, properties);
		}

		public void update(int progress)
		{
			Core.Send(name, "update " + progress, properties);
		}
	}

	public static class Session
	{
		public static SessionTransaction Transaction()
		{
			return new SessionTransaction();
		}
	}
}
