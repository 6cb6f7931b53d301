// Stand-in for iOS's Foundation framework (this machine has no iOS SDK): only the members 004 and 011 use.
using System;
using System.Collections.Generic;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class OutletAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ActionAttribute : Attribute
	{
		public ActionAttribute(string selector) { Selector = selector; }
		public string Selector { get; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute(string selector) { Selector = selector; }
		public string Selector { get; }
	}

	public class NSObject : IDisposable
	{
		public NSObject() { }
		public NSObject(IntPtr handle) { }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}

	public class NSString : NSObject
	{
		readonly string value;

		public NSString(string value) { this.value = value; }

		public override string ToString() => value;
		public override bool Equals(object obj) => obj is NSString other && other.value == value;
		public override int GetHashCode() => value.GetHashCode();
		public static implicit operator string(NSString str) => str?.value;
	}

	public class NSNotification : NSObject
	{
		internal NSNotification(NSString name, NSObject obj) { Name = name; Object = obj; }
		public NSString Name { get; }
		public NSObject Object { get; }
	}

	// Delivers each posted notification to the observers of its name.
	public class NSNotificationCenter : NSObject
	{
		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();

		readonly List<KeyValuePair<NSString, Action<NSNotification>>> observers = new List<KeyValuePair<NSString, Action<NSNotification>>>();

		public NSObject AddObserver(NSString aName, Action<NSNotification> notify)
		{
			lock (observers)
				observers.Add(new KeyValuePair<NSString, Action<NSNotification>>(aName, notify));
			return new NSObject();
		}

		public void PostNotificationName(NSString aName, NSObject anObject)
		{
			KeyValuePair<NSString, Action<NSNotification>>[] all;
			lock (observers)
				all = observers.ToArray();
			var notification = new NSNotification(aName, anObject);
			foreach (var observer in all)
				if (observer.Key.Equals(aName))
					observer.Value(notification);
		}
	}

	// Keeps the user defaults in memory for the life of the process.
	public class NSUserDefaults : NSObject
	{
		public static NSUserDefaults StandardUserDefaults { get; } = new NSUserDefaults();

		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetString(string value, string defaultName) { lock (values) values[defaultName] = value; }
		public void SetBool(bool value, string defaultName) { lock (values) values[defaultName] = value; }
		public void RemoveObject(string defaultName) { lock (values) values.Remove(defaultName); }

		// As on iOS, a stored bool reads back as "1" or "0".
		public string StringForKey(string defaultName)
		{
			lock (values)
			{
				values.TryGetValue(defaultName, out object value);
				return value is bool b ? (b ? "1" : "0") : (string)value;
			}
		}

		public bool BoolForKey(string defaultName)
		{
			return StringForKey(defaultName) == "1";
		}
	}
}

namespace Foundation
{
	public class NSUrl : NSObject
	{
		public NSUrl(string urlString)
		{
			AbsoluteString = urlString;
			Scheme = new Uri(urlString).Scheme;
		}

		public string AbsoluteString { get; }
		public string Scheme { get; }
		public override string ToString() => AbsoluteString;
	}

	public class NSUrlRequest : NSObject
	{
		public NSUrlRequest(NSUrl url) { Url = url; }
		public NSUrl Url { get; }
	}

	public class NSError : NSObject
	{
		internal NSError(string localizedDescription) { LocalizedDescription = localizedDescription; }
		public string LocalizedDescription { get; }
	}

	public class NSHttpCookie : NSObject
	{
		internal NSHttpCookie(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }
		public string Value { get; }
	}

	public enum NSUrlSessionAuthChallengeDisposition { UseCredential, PerformDefaultHandling, CancelAuthenticationChallenge, RejectProtectionSpace }

	public class NSUrlAuthenticationChallenge : NSObject { }

	public class NSUrlCredential : NSObject { }
}
