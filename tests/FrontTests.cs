// The front screens through the example host: main menu, options and the developer test screen, with the rules they rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrontTests
{
	// Button centres in mouse pixels, from the builders' viewport places and the code's own GUI rects.
	const string Start = "tap 480 397", Option = "tap 480 307", Credit = "tap 480 218", Exit = "tap 480 128", Leader = "tap 96 384", Achv = "tap 96 288";
	const string Sound = "tap 480 448", Music = "tap 480 352", Language = "tap 480 256", OptionExit = "tap 480 128";
	const string XmlSave = "tap 85 455", XmlLoad = "tap 235 455", TapTest = "tap 60 580", TapOption = "tap 60 500";

	[Fact]
	public void MenuButtonsOpenPagesScenesAndSignIn()
	{
		Run run = new Run("menu");
		Assert.Equal(new[] { "active Share false", "active Service false" }, run.Do("wait").Where(l => l.StartsWith("active")));
		Assert.Contains("log Social.ShowLeaderboardUI: no user signed in", run.Do(Leader));
		Assert.Contains("log Social.ShowAchievementsUI: no user signed in", run.Do(Achv));
		Assert.Contains("active pageCredit true", run.Do(Credit));
		// The press that closes the credits reaches no button under it.
		Assert.Equal(new[] { "active pageCredit false" }, run.Do(Option, "wait"));
		Assert.Contains("active openingStupid true", run.Do(Start));
		// With the opening page up, any press goes on to level select.
		Assert.Contains("scene levelselect", run.Do(Option, "wait"));

		Assert.Contains("scene option", new Run("menu").Do(Option, "wait"));
		new Run("menu").Do(Exit);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void OptionTogglesSoundMusicLanguageAndExits()
	{
		Run run = new Run("option");
		Assert.Contains("texture butSound: picEnable1", run.Do("wait"));
		// The click comes after the toggle: silent when sound goes off, heard when it comes back.
		Assert.Equal(new[] { "texture butSound: picDisable1" }, run.Do(Sound));
		Assert.Equal(new[] { "texture butSound: picEnable1", "audio butSound play" }, run.Do(Sound));
		var off = run.Do(Music);
		Assert.Contains("audio musicMenu stop", off);
		Assert.Contains("texture butMusic: picDisable1", off);
		Assert.Contains("audio musicMenu play", run.Do(Music));
		var english = run.Do(Language, "wait");
		Assert.Contains("pref langType = 0", english);
		Assert.Contains("scene option", english);
		Assert.Contains("texture butLanguage: picLanguage0", english);
		Assert.Contains("text title: Options", english);
		var menu = run.Do(OptionExit, "wait");
		Assert.Contains("scene menu", menu);
		Assert.Contains("texture butStart: butStart_en", menu);
	}

	[Fact]
	public void OptionSettingsSurviveARestart()
	{
		Run first = new Run("option");
		var left = first.Do(Sound, Music, Language, "wait", OptionExit, "wait");
		Assert.Contains("pref enableSound = 0", left);
		Assert.Contains("pref enableMusic = 0", left);
		Assert.Equal(0, PlayerPrefs.GetInt("langType", -1));

		Run next = new Run("option", freshSave: false);
		var shown = next.Lines.Concat(next.Do("wait")).ToList();
		Assert.DoesNotContain("audio musicMenu play", shown);
		Assert.Contains("texture butSound: picDisable0", shown);
		Assert.Contains("texture butMusic: picDisable0", shown);
		Assert.Contains("text title: Options", shown);
		// Music comes back on from the restored state, and the language flips back to 1.
		Assert.Contains("audio musicMenu play", next.Do(Music));
		Assert.Contains("pref langType = 1", next.Do(Language, "wait"));
	}

	[Fact]
	public void TestScreenSavesLoadsPrintsAndLeaves()
	{
		Run run = new Run("test");
		var start = run.Do("wait");
		Assert.Contains("label FSave", start);
		Assert.Contains(start, l => l.StartsWith("log Starting "));
		var values = start.Where(l => l.StartsWith("log ") && !l.StartsWith("log Starting")).Select(l => float.Parse(l.Substring(4))).ToList();
		Assert.Equal(100, values.Count);
		Assert.All(values, v => Assert.InRange(v, 0, 9));
		Assert.Contains("active YieldTest false", run.Do("wait 30"));

		// The save button lies over TapToContinue's Option button: the click is taken by the save alone.
		var saved = run.Do(XmlSave, "wait");
		Assert.Contains("label Saved", saved);
		Assert.DoesNotContain("scene option", saved);
		Assert.Contains("测试2", File.ReadAllText(Path.Combine(Application.persistentDataPath, "TestData.xml")));
		var shown = run.Do(XmlLoad);
		foreach (string label in new[] { "label Test1", "label 测试2", "label 1.23", "label 50" }) Assert.Contains(label, shown);
		Assert.Empty(Engine.Errors);

		Assert.Contains("scene levelselect", run.Do(TapTest, "wait"));
		Assert.Contains("scene option", new Run("test").Do(TapOption, "wait"));
	}

	[Fact]
	public void TestScreenKeepsAnEarlierSave()
	{
		new Run("test").Do("wait", XmlSave);
		Run next = new Run("test", freshSave: false);
		var shown = next.Do("wait", XmlLoad);
		Assert.DoesNotContain("label FSave", shown);
		Assert.Contains("label Test1", shown);
	}
}
