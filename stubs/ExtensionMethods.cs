// Stand-in for the Z.ExtensionMethods string extensions (not served here) that this project calls.
using System;
using System.Security.Cryptography;
using System.Text;

public static class StringExtensions
{
	/// <summary>RSA kept in the key container named after key, so text encrypted in one run decrypts in the next.
	/// Mono keeps no container whose name is empty, so that one gets a name of its own.</summary>
	private static RSACryptoServiceProvider Rsa(string key)
	{
		return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key == "" ? "StringExtensions.RSA" : key });
	}

	public static string EncryptRSA(this string text, string key)
	{
		using (var rsa = Rsa(key))
			return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), false));
	}

	public static string DecryptRSA(this string text, string key)
	{
		using (var rsa = Rsa(key))
			return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), false));
	}

	public static string[] Split(this string text, string separator, StringSplitOptions options)
	{
		return text.Split(new[] { separator }, options);
	}
}
