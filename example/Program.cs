using System;
using System.Windows.Forms;
using Obsalin;

/// <summary>Opens the settings dialog on fresh settings, then prints the result and every setting.</summary>
public static class Program
{
	[STAThread]
	public static void Main()
	{
		AppSettings cfg = new AppSettings();
		AppSession session = new AppSession("example", "Example", cfg);
		using (FrmYalwaPhSetting form = new FrmYalwaPhSetting(session))
			Console.WriteLine(form.ShowDialog());
		foreach (var property in typeof(AppSettings).GetProperties())
			Console.WriteLine(property.Name + ": " + property.GetValue(cfg));
	}
}
