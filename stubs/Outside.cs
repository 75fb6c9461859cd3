// Stand-ins for the share plug-in (SocialConnector) and the app store's billing (Store), which cannot be had here.
using System;
using System.IO;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string textureUrl) =>
			Console.WriteLine($"share: {text.Trim()} {url} {textureUrl} ({new FileInfo(textureUrl).Length} bytes)");
	}
}

/// <summary>Answers every purchase unpaid and calls nothing; only a test may set Paid.</summary>
public static class Store
{
	public static bool Paid;

	public static void Buy(string product, Action purchased)
	{
		if (Paid) purchased();
		else Console.WriteLine("store: " + product + " unpaid");
	}
}
