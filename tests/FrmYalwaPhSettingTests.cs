/*
 * Drives the settings dialog through its private controls, which it reaches by reflection, and
 * checks what ends up in AppSettings and AppSession. xUnit makes a fresh instance for each test,
 * so the constructor seeds the settings, builds a session and shows a new form each time, and
 * Dispose closes that form. ClickOK presses OK while it captures console output and closes every
 * other window that opens, counting each one as a warning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Shared.Infrastructure;
using Obsalin.Shared.Services.Crm;
using Obsalin.Shared.Services.Outbounds;
using Sunny.UI;
using Xunit;

public class FrmYalwaPhSettingTests : IDisposable
{
	private readonly AppSettings Cfg = new AppSettings();
	private readonly AppSession Session;
	private readonly FrmYalwaPhSetting Form;
	/// <summary>
	/// The shared CT instance from BaseConfig, which the form's captions are compared against.
	/// </summary>
	private readonly CT Lang = BaseConfig<CT>.Current;

	public FrmYalwaPhSettingTests()
	{
		Cfg.Username = "ann";
		// The password is stored encrypted, and the opening test expects the form to show it
		// decrypted.
		Cfg.Password = "old secret".EncryptRSA("");
		Cfg.PhoneFormat = "+62 812 3456 7890";
		Cfg.IntervalListMin = 2;
		Cfg.IntervalDetailMax = 9;
		Cfg.FilterUrls = "http://a.example";
		Session = new AppSession("t", "Test", Cfg);
		Form = new FrmYalwaPhSetting(Session);
		// Showing the form creates its window and raises Load before any test touches a control.
		Form.Show();
	}

	public void Dispose()
	{
		Form.Dispose();
	}

	private T Get<T>(string name)
	{
		// Reads a private instance field of the form by name. With a misspelled name GetField
		// returns null and the GetValue call then throws; a wrong T fails the cast.
		return (T)typeof(FrmYalwaPhSetting).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
	}

	private string Text(string name)
	{
		return Get<Control>(name).Text;
	}

	private void Type(string name, string text)
	{
		Get<Control>(name).Text = text;
	}

	/// <summary>
	/// Counts the windows that ClickOK closed. It starts at zero in every test because each test
	/// gets its own instance.
	/// </summary>
	private int Warnings;

	private string ClickOK()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// A WinForms timer ticks only while a message loop runs, such as the modal loop of a
		// warning box. Every 100 ms it closes any such box, so the click does not stay blocked.
		Timer closeWarnings = new Timer { Interval = 100 };
		closeWarnings.Tick += (sender, e) =>
		{
			// The open forms are copied first, because closing one changes Application.OpenForms
			// while the loop runs.
			foreach (Form box in new List<Form>(Application.OpenForms.Cast<Form>()))
				if (box != Form) { Warnings++; box.Close(); }
		};
		closeWarnings.Start();
		// The finally block restores the console and stops the timer even when a click handler
		// throws.
		try { Get<Button>("btnOK").PerformClick(); }
		finally { Console.SetOut(console); closeWarnings.Dispose(); }
		return output.ToString();
	}

	[Fact]
	public void Opening_ShowsTheSettingsAndTheLanguageTexts()
	{
		Assert.Equal("ann", Text("Username"));
		Assert.Equal("old secret", Text("Password"));
		Assert.Equal("+62 812 3456 7890", Text("PhoneFormat"));
		Assert.Equal("2", Text("IntervalListMin"));
		Assert.Equal("9", Text("IntervalDetailMax"));
		Assert.Equal("http://a.example", Text("FilterUrls"));
		Assert.Equal(Lang.Options, Form.Text);
		Assert.Equal(Lang.Filters, Text("TabFilters"));
		Assert.Equal(Lang.GetList, Text("LblIntervalList"));
		Assert.Equal(Lang.GetDetail, Text("LblIntervalDetail"));
		Assert.EndsWith(Lang.PhoneInitial, Text("FilterPhoneInitialInfo"));
		Assert.Contains(Form, App.TranslateForms);
	}

	[Fact]
	public void OK_SavesWhatWasTyped()
	{
		Type("Username", "bob");
		Type("Password", "new secret");
		Get<CheckBox>("IsSaveOnlyHasPhone").Checked = true;
		Type("IntervalListMin", "3");
		Type("IntervalNextPageMax", "7");
		Type("IntervalDetailMax", "12");
		Type("FilterUrls", "");
		// Setting an old time first lets the last asserts prove that OK stamped a fresh UTC time.
		Session.LastUpdate = DateTime.MinValue;

		Assert.Equal("", ClickOK());

		Assert.Equal(DialogResult.OK, Form.DialogResult);
		Assert.Equal("bob", Cfg.Username);
		// OK stores the new password encrypted, not as it was typed.
		Assert.NotEqual("new secret", Cfg.Password);
		Assert.Equal("new secret", Cfg.Password.DecryptRSA(""));
		Assert.True(Cfg.IsSaveOnlyHasPhone);
		Assert.Equal(3, Cfg.IntervalListMin);
		Assert.Equal(7, Cfg.IntervalNextPageMax);
		Assert.Equal(12, Cfg.IntervalDetailMax);
		Assert.Equal("", Cfg.FilterUrls);
		Assert.Equal(DateTimeKind.Utc, Session.LastUpdate.Kind);
		Assert.True(DateTime.UtcNow - Session.LastUpdate < TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void OK_WithALetterInAnInterval_WarnsStaysOpenAndSavesNothing()
	{
		Type("Username", "bob");
		Type("Password", "new secret");
		Type("IntervalListMin", "3");
		// A letter in one interval field must block the whole save, including the valid fields
		// typed above it.
		Type("IntervalDetailMax", "x");

		Assert.Contains("step: 3.", ClickOK());

		Assert.Equal(1, Warnings);
		// None means an OK handler cancelled the close, so the dialog stays open.
		Assert.Equal(DialogResult.None, Form.DialogResult);
		Assert.Equal("ann", Cfg.Username);
		Assert.Equal("old secret", Cfg.Password.DecryptRSA(""));
		Assert.Equal(2, Cfg.IntervalListMin);
		Assert.Equal(9, Cfg.IntervalDetailMax);
		Assert.Equal("http://a.example", Cfg.FilterUrls);
	}

	[Fact]
	public void OK_DropsATrailingSeparatorFromFilterUrls()
	{
		Type("FilterUrls", "http://a.example" + Module1.SERT("㇝", 819343777));
		ClickOK();
		// Only the part before the appended suffix is saved.
		Assert.Equal("http://a.example", Cfg.FilterUrls);
	}

	[Fact]
	public void ResetDefault_PutsTheDefaultsInTheFields()
	{
		Get<CheckBox>("IsSaveOnlyHasPhone").Checked = true;
		Type("FilterPhoneInitial", "81");
		Get<Button>("BtnReset").PerformClick();

		AppSettings defaults = new AppSettings();
		Assert.Equal("", Text("Username"));
		Assert.Equal("", Text("Password"));
		Assert.Equal(defaults.PhoneFormat, Text("PhoneFormat"));
		Assert.Equal(defaults.FilterPhoneInitial, Text("FilterPhoneInitial"));
		Assert.False(Get<CheckBox>("IsSaveOnlyHasPhone").Checked);
		// Reset puts 1 in the list minimum and 5 in the detail maximum, and it empties the login
		// fields.
		Assert.Equal("1", Text("IntervalListMin"));
		Assert.Equal("5", Text("IntervalDetailMax"));
		Assert.Equal(defaults.FilterUrls, Text("FilterUrls"));
	}

	[Fact]
	public void Filters_ReachTheSettingsAsTheyChange()
	{
		// These changes reach the settings at once, without pressing OK.
		Get<CheckBox>("IsSaveOnlyHasPhone").Checked = true;
		Assert.True(Cfg.IsSaveOnlyHasPhone);

		Get<ComboBox>("PhoneFormat").SelectedIndex = 0;
		Assert.Equal("(+62) 812-3456-7890", Cfg.PhoneFormat);

		Type("FilterPhoneInitial", "81");
		Assert.Equal("81", Cfg.FilterPhoneInitial);
		Assert.StartsWith("81", Text("FilterPhoneInitialInfo"));
		Assert.EndsWith(Lang.PhoneInitial, Text("FilterPhoneInitialInfo"));
	}

	[Fact]
	public void SetData_SwapsInTheListsAndKeepsTheRest()
	{
		Session.Targets.Add(new LeadTarget());
		Session.ListIds.Add("1");
		Session.JmlInsert = 4;
		Session.LastUpdate = DateTime.MinValue;
		List<Lead> results = new List<Lead>();
		List<Log> logs = new List<Log>();

		Session.SetData(results, logs);
		// Adding an item after SetData shows that the session holds the very list passed in, not a
		// copy.
		results.Add(new Lead());

		Assert.Same(results, Session.Results);
		Assert.Same(logs, Session.Logs);
		Assert.Single(Session.Results);
		Assert.Single(Session.Targets);
		Assert.Single(Session.ListIds);
		Assert.Equal(4, Session.JmlInsert);
		Assert.NotEqual(DateTime.MinValue, Session.LastUpdate);
	}
}
