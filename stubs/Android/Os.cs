// Stand-ins for Android.OS (Bundle, Build), Android.Net (Uri, ConnectivityManager, NetworkInfo)
// and Java.Lang (Throwable, Class).
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Android.OS
{
	public class Bundle
	{
		public readonly Dictionary<string, string> Strings = new Dictionary<string, string>();

		public void PutString(string key, string value)
		{
			Strings[key] = value;
		}
	}

	/// <summary>The stand-in device's build strings.</summary>
	public static class Build
	{
		public static string Manufacturer = "Desktop";
		public static string Model = "DesktopGL";
		public static string Product = "shinobi_desktop";
		public static string Hardware = "x11";
		public static string Brand = "MonoGame";
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Unlike Android's Uri.Parse, nothing is split into scheme, host or path; the text is only
		/// kept for ToString.
		/// </summary>
		public static Uri Parse(string text)
		{
			return new Uri(text);
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class NetworkInfo
	{
		public bool IsConnected;
	}

	/// <summary>Answers from the machine's own network state.</summary>
	public class ConnectivityManager
	{
		public NetworkInfo ActiveNetworkInfo
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? new NetworkInfo { IsConnected = true } : null; }
		}
	}
}

namespace Java.Lang
{
	public class Throwable : Exception
	{
	}

	public class Class
	{
		public readonly Type Type;

		Class(Type type)
		{
			Type = type;
		}

		public static Class FromType(Type type)
		{
			return new Class(type);
		}
	}
}
