// Stand-in for the program's hidden-string module: SERT hands its text back unchanged, so hidden texts show as they are.
namespace Obsalin
{
	public static class Module1
	{
		public static string SERT(string text, int key)
		{
			return text;
		}
	}
}
