/*
 * Tests the main window by driving Form1 through reflection. Each test calls Start, which can copy
 * the shipped data file over Options.WorkTimeDataPath, empties the static project and section
 * lists, and creates and shows a new form. Get reads private controls by field name, Run calls
 * private event handlers, and Choose picks a project and then a section. The static constructor
 * makes the generated resources class cache what it loads, so icons can be compared by identity.
 * Log reads the program's log file, which LogClassTests reads as well.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GalbeNor.hXML;
using WorkTimeMangement;
using WorkTimeMangement.Libraries;
using Xunit;

public class FormTests : IDisposable
{
	/// <summary>
	/// The window of the current test. Start replaces it and Dispose releases the last one.
	/// </summary>
	Form1 form;

	// A new start of the program on the shipped data file, as Program.Main creates the window.
	void Start(bool shippedData = true)
	{
		// Passing false keeps a data file that the test wrote itself, or that the previous form
		// saved.
		if (shippedData)
			File.Copy(Path.Combine("Shipped", "worktime.xml"), Options.WorkTimeDataPath, true);
		// These lists are static, so they outlive a form. They are emptied so the new form holds
		// only what the data file gives it.
		Options.ArlProjects.Clear();
		Options.ArlSections.Clear();
		if (form != null)
			form.Dispose();
		form = new Form1();
		form.Show();
	}

	T Get<T>(string field)
	{
		// Designer controls are private instance fields. A misspelt name makes GetField return
		// null, which fails here with a NullReferenceException.
		return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	void Run(string handler)
	{
		// Handlers take (sender, EventArgs). Calling one directly lets a test run a timer tick at
		// once instead of waiting for it.
		typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
	}

	Section Choose(int project, int section)
	{
		// The project is set first because choosing a project refills cBSections. Setting the
		// section first would index the old list.
		Get<ComboBox>("cbProjects").SelectedIndex = project;
		Get<ComboBox>("cBSections").SelectedIndex = section;
		// The item returned is the Section the form itself times, so a test can set its Time and
		// then check a tick against it.
		return (Section)Get<ComboBox>("cBSections").SelectedItem;
	}

	// The blank placeholder icons look alike and each read makes a new Icon, so the resources
	// are read through one that keeps what it gave, and the icons are told apart by identity.
	class KeptResources : ResourceManager
	{
		/// <summary>
		/// Keeps the object first returned for each name, so later reads of that name give the same
		/// instance.
		/// </summary>
		Dictionary<string, object> given = new Dictionary<string, object>();
		public KeptResources() : base("WorkTimeMangement.Properties.Resources", typeof(Form1).Assembly) { }
		public override object GetObject(string name, CultureInfo culture)
		{
			if (!given.ContainsKey(name))
				given[name] = base.GetObject(name, culture);
			return given[name];
		}
	}

	static readonly Type Resources = typeof(Form1).Assembly.GetType("WorkTimeMangement.Properties.Resources");

	static FormTests()
	{
		// Puts a KeptResources into the generated class's private resourceMan field, so resources
		// read by Form1 and by Resource come through the cache.
		Resources.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new KeptResources());
	}

	static object Resource(string name)
	{
		return Resources.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
	}

	internal static string Log()
	{
		// FileShare.ReadWrite lets the log be read while the program may still have it open for
		// writing. Asserts search the whole file, including lines written by earlier tests.
		using (var s = new FileStream("C:/WorkTimeManagement/LoggingText.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			return new StreamReader(s).ReadToEnd();
	}

	public void Dispose()
	{
		form.Dispose();
	}

	[Fact]
	public void StartLoadsTheProjectsOfTheDataFile()
	{
		Start();
		ComboBox projects = Get<ComboBox>("cbProjects");
		Assert.Equal(new[] { "R&D", "Support" }, new[] { projects.Items[0].ToString(), projects.Items[1].ToString() });
		Assert.Equal(2, projects.Items.Count);
		// The two projects hold three sections: R&D has two and Support has one.
		Assert.Contains("Load data success: 2 projects & 3 Sections", Log());
	}

	[Fact]
	public void ChoosingAProjectListsItsSections()
	{
		Start();
		Get<ComboBox>("cbProjects").SelectedIndex = 1;
		ComboBox sections = Get<ComboBox>("cBSections");
		// Returning to R&D gives two items rather than three, so the list is replaced on each
		// change, not added to.
		Assert.Equal("Mail", Assert.Single(sections.Items).ToString());
		Get<ComboBox>("cbProjects").SelectedIndex = 0;
		Assert.Equal(2, sections.Items.Count);
	}

	[Fact]
	public void ChoosingASectionShowsItsTime()
	{
		hXmlElement data = hXML.LoadXMLFile(Path.Combine("Shipped", "worktime.xml"));
		// The test relies on the section with Sid 2 being at index 1 of the first project.
		data.GetElement("Section", "Sid", "2").GetElement("Time").Value = "03:04:05";
		hXML.SaveXMLFile(data, Options.WorkTimeDataPath);
		Start(false);
		Choose(0, 1);
		Assert.Equal("03:04:05", Get<Label>("lblTimeEslapse").Text);
	}

	[Fact]
	public void StartWithoutASectionShowsTheMessageAndStaysIdle()
	{
		Start();
		string shown = null;
		// The click brings up a modal window and PerformClick does not return until it closes.
		// This timer still ticks inside the dialog's message loop. It copies the dialog's first
		// non-null private string field as the shown text, then closes the dialog.
		var closer = new Timer { Interval = 100 };
		closer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
				if (open != form)
				{
					foreach (FieldInfo f in open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
						if (f.FieldType == typeof(string) && f.GetValue(open) != null && shown == null)
							shown = (string)f.GetValue(open);
					open.Close();
					// Returns after one dialog, so each tick closes at most one window.
					return;
				}
		};
		closer.Start();
		Get<Button>("btnStart").PerformClick();
		Assert.Equal("Please choose a section before start!", shown);
		Assert.False(Get<Timer>("timer1").Enabled);
		Assert.True(Get<ComboBox>("cbProjects").Enabled);

		// A section chosen under another project does not carry over to the new one.
		shown = null;
		Choose(0, 1);
		Get<ComboBox>("cbProjects").SelectedIndex = 1;
		Get<Button>("btnStart").PerformClick();
		// Stopped so that it cannot close windows of later tests.
		closer.Stop();
		Assert.Equal("Please choose a section before start!", shown);
		Assert.False(Get<Timer>("timer1").Enabled);
	}

	[Fact]
	public void StartTimingLocksTheListsAndSetsTheEditIcon()
	{
		Start();
		// Project 1, section 0 is Mail of Support, as the log line checks.
		Choose(1, 0);
		Get<Button>("btnStart").PerformClick();
		Assert.True(Get<Timer>("timer1").Enabled);
		Assert.False(Get<ComboBox>("cbProjects").Enabled || Get<ComboBox>("cBSections").Enabled || Get<Button>("btnStart").Enabled);
		Assert.True(Get<Button>("btnStop").Enabled);
		// Same only holds because KeptResources gives both the form and Resource one Edit icon.
		Assert.Same(Resource("Edit"), form.Icon);
		Assert.Same(Resource("Edit"), Get<NotifyIcon>("nIcon").Icon);
		Assert.Contains("Start timing, current section is Mail of Support.", Log());
	}

	[Fact]
	public void EachTickAddsOneSecond()
	{
		Start();
		Section section = Choose(0, 0);
		// Adding one second to 1:59:59 carries through the minutes and hours, which checks the
		// zero-padded hh:mm:ss text 02:00:00.
		section.Time = new TimeSpan(1, 59, 59);
		Run("timer1_Tick");
		Assert.Equal(new TimeSpan(2, 0, 0), section.Time);
		Assert.Equal("02:00:00", Get<Label>("lblTimeEslapse").Text);
	}

	[Fact]
	public void StopSavesTheTimeForTheNextStart()
	{
		Start();
		Choose(0, 1);
		Get<Button>("btnStart").PerformClick();
		// Ticks are run by hand, so exactly two seconds are added. The shipped time of this
		// section is zero, which gives 00:00:02 after the restart.
		Run("timer1_Tick");
		Run("timer1_Tick");
		Get<Button>("btnStop").PerformClick();
		Assert.False(Get<Timer>("timer1").Enabled);
		Assert.True(Get<ComboBox>("cbProjects").Enabled && Get<ComboBox>("cBSections").Enabled && Get<Button>("btnStart").Enabled);
		Assert.Same(Resource("Burn_Folder"), form.Icon);
		Assert.Contains("Stop timing, current section is Coding of R&D.", Log());

		// Restarts without copying, so the form reads the file the first form saved.
		Start(false);
		Assert.Equal("R&D", Get<ComboBox>("cbProjects").Items[0].ToString());
		Choose(0, 1);
		Assert.Equal("00:00:02", Get<Label>("lblTimeEslapse").Text);
	}

	[Fact]
	public void HideShowsTheTrayIconAndADoubleClickBringsTheWindowBack()
	{
		Start();
		Get<Button>("btnHide").PerformClick();
		Assert.False(form.Visible);
		Assert.True(Get<NotifyIcon>("nIcon").Visible);
		Run("nIcon_DoubleClick");
		Assert.True(form.Visible);
		Assert.False(Get<NotifyIcon>("nIcon").Visible);
	}

	[Fact]
	public void ShowTextDrawsTheWindowAndTrayIcon()
	{
		Start();
		form.ShowText("7", new Font("Arial", 8), Color.Red);
		Assert.Same(form.Icon, Get<NotifyIcon>("nIcon").Icon);
		Assert.Equal(new Size(16, 16), form.Icon.Size);
		Bitmap drawn = form.Icon.ToBitmap();
		bool inked = false;
		// Passes if any pixel of the 16×16 bitmap has non-zero alpha, whatever shape the text
		// takes.
		for (int x = 0; x < 16; x++)
			for (int y = 0; y < 16; y++)
				inked |= drawn.GetPixel(x, y).A > 0;
		Assert.True(inked);
	}
}
