using System;

namespace Obsalin
{
	public static class StringHelper
	{
		public static string Left(string s, int n)
		{
			return s.Substring(0, Math.Min(n, s.Length));
		}

		public static string Right(string s, int n)
		{
			return s.Substring(Math.Max(0, s.Length - n));
		}

		/// <summary>The text between the first start mark and the end mark after it; "" when either is missing.</summary>
		public static string GetBetween(string s, string start, string end)
		{
			int from = s.IndexOf(start, StringComparison.Ordinal);
			if (from < 0) return "";
			from += start.Length;
			int to = s.IndexOf(end, from, StringComparison.Ordinal);
			return to < 0 ? "" : s.Substring(from, to - from);
		}
	}
}
