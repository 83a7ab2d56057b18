/*
 * Runs the game without a display through Program's start, clicks and frame waits, and checks
 * label texts, which panels are open and the saved totals. The tests share static state: the
 * object list, GameDataManager and the working directory, so they are set to run one at a time.
 * StartOn, Staff, Click and Label are the shared steps. Each expected figure follows from the
 * shipped GameTextManager settings, which the constructor restores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Nongli;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the start on a new scene, in a new working directory (so a new save), with the
/// settings as shipped and no random events.
/// </summary>
public class GameTests
{
	/// <summary>
	/// defaults is applied through GetWWWGameData, so each setting becomes a fresh copy built from
	/// JSON. A test can then change a list in place, as with eventRatio[0] = 100, without affecting
	/// the next test. eventRatio is then zeroed so that no chance event fires unless a test asks
	/// for one.
	/// </summary>
	public GameTests()
	{
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		GameDataManager.GetWWWGameData(GameTests.defaults);
		GameTextManager.eventRatio = new List<int> { 0, 0, 0 };
	}

	[Fact]
	public void CalendarShowsEachDayInLunarWords()
	{
		Program.Start(new string[0]);
		GameTests.Click("NextYear_Button");
		Assert.NotNull(GameObject.Find("NextYear_ZhanLueZhong"));
		Program.Wait(1.5f);
		// The click shows the marker. Then 1.5 s is 15 frames of 0.1 s, and the test expects the
		// date to move from day 1 to day 2.
		Assert.Equal("第1年 正月初二", GameTests.Label("Date_Label"));
	}

	[Fact]
	public void YearRollsOverAfterTwelveThirtyDayMonths()
	{
		GameTests.StartOn(5, 12, 30);
		Program.Wait(1.5f);
		// Starting on day 30 of month 12 of year 5, one day is expected to roll over to year 6,
		// month 1, day 1.
		Assert.Equal("第6年 正月初一", GameTests.Label("Date_Label"));
		Assert.Equal("第1年 三月初十", BLDateHelper.GetNL(1, 3, 10));
		Assert.Equal("第2年 冬月十五", BLDateHelper.GetNL(2, 11, 15));
		Assert.Equal("第3年 二月廿一", BLDateHelper.GetNL(3, 2, 21));
	}

	[Theory]
	[InlineData(100, 0, 0, 1, 11, null, true)]
	[InlineData(0, 100, 0, 1, 11, "NextYear_Action_Fight_Panel", false)]
	[InlineData(0, 0, 100, 1, 20, "NextYear_Action_JuQing_Panel", false)]
	[InlineData(0, 0, 0, 12, 29, "NextYear_Action_Leaderboard_Total_Panel", false)]
	[InlineData(0, 0, 0, 1, 29, null, true)]
	[InlineData(0, 0, 0, 1, 30, "NextYear_Action_Leaderboard_Total_Panel", false)]
	[InlineData(100, 0, 0, 1, 5, "NextYear_Action_Fight_Panel", true)]
	public void EachDayOpensItsEvent(int anyDay, int day11, int day20, int month, int day, string panel, bool markerShown)
	{
		// Each row sets the three percent chances, starts one day before day and waits 15 frames
		// for exactly one day to pass. panel names the event panel expected to be open, or null
		// for none, and markerShown says whether NextYear_ZhanLueZhong must still be visible. A
		// 100% any-day chance is expected to open nothing on day 11 but a fight on day 5. The
		// leaderboard is expected on day 30, and on day 29 only in month 12.
		GameTextManager.eventRatio = new List<int> { anyDay, day11, day20 };
		GameTests.StartOn(1, month, day - 1);
		Program.Wait(1.5f);
		Assert.Equal(day, GameDataManager.gameData.day);
		// FirstOrDefault reports the first open panel in the panels order, or null if none of them
		// is active.
		Assert.Equal(panel, GameTests.panels.FirstOrDefault(p => GameObject.Find(p) != null));
		Assert.Equal(markerShown, GameObject.Find("NextYear_ZhanLueZhong") != null);
	}

	[Fact]
	public void FightAgainstOurBestDoctorPausesTheCalendarUntilItsOK()
	{
		GameTextManager.eventRatio[0] = 100;
		GameTests.StartOn(1, 1, 1);
		// Every department gets a 50 doctor and a 99 doctor, and label_info_3 must name the 99
		// one.
		GameTests.Staff(50, 99);
		Program.Wait(1.5f);
		Assert.Contains("医生99", GameTests.Label("label_info_3"));
		// After 50 more frames with the fight open, the day is still 2, so the calendar waits on
		// the panel.
		Program.Wait(5f);
		Assert.Equal(2, GameDataManager.gameData.day);
		GameTests.Click("btn_OK");
		Assert.Equal("我方获胜！", GameTests.Label("result_result_1"));
		// A win pays fightReward[0] × 1000 = 200 money and fightReward[1] × 100 = 10 reputation.
		Assert.Equal("200", GameTests.Label("result_money"));
		Assert.Equal("10", GameTests.Label("result_shengwang"));
		// This is zeroed before closing so that the next day opens no new fight.
		GameTextManager.eventRatio[0] = 0;
		GameTests.Click("btn_result_OK");
		Assert.Null(GameObject.Find("NextYear_Action_Fight_Panel"));
		Assert.Equal("1200", GameTests.Label("label_money"));
		// Closing the result makes the win count (1000 + 200 = 1200) and lets the calendar go on
		// to day 3.
		Assert.Equal(3, GameDataManager.gameData.day);
	}

	[Fact]
	public void FightTieWinsEmptyDepartmentLosesAndDeclineCosts()
	{
		GameTextManager.eventRatio[0] = 100;
		GameTests.StartOn(1, 1, 1);
		GameTests.Staff(80);
		Program.Wait(1.5f);
		FieldInfo enemyScore = typeof(NextYear_Action_Fight_Panel).GetField("enemyScore", BindingFlags.Instance | BindingFlags.NonPublic);
		// Setting enemyScore by reflection to our 80 forces a tie, which the test expects us to
		// win.
		enemyScore.SetValue(GameObject.Find("NextYear_Action_Fight_Panel").GetComponent<NextYear_Action_Fight_Panel>(), 80);
		GameTests.Click("btn_OK");
		Assert.Equal("我方获胜！", GameTests.Label("result_result_1"));
		// With no staff, every department is empty, so the next fight shows 无 and is expected to
		// be lost.
		GameDataManager.gameData.buluo_department_people.Clear();
		GameTests.Click("btn_result_OK");
		Program.Wait(1.5f);
		Assert.Equal("无", GameTests.Label("label_info_3"));
		GameTests.Click("btn_OK");
		Assert.Equal("我方失败！", GameTests.Label("result_result_1"));
		// After the win the totals are 1200 and 110. A loss takes 0.1 of each: 120 and 11.
		Assert.Equal(new[] { "120", "11" }, new[] { GameTests.Label("result_money"), GameTests.Label("result_shengwang") });
		GameTests.Click("btn_result_OK");
		Program.Wait(1.5f);
		GameTests.Click("btn_NO");
		Assert.Equal("我方认输！", GameTests.Label("result_result_1"));
		// The totals are now 1080 and 99. Declining takes 0.05 of each: 54, and 5 from 4.95.
		Assert.Equal(new[] { "54", "5" }, new[] { GameTests.Label("result_money"), GameTests.Label("result_shengwang") });
		// 1080 − 54 = 1026 and 99 − 5 = 94.
		Assert.Equal(new[] { 1026, 94 }, new[] { GameDataManager.GetMoneyTotal(), GameDataManager.GetShengWang() });
	}

	[Fact]
	public void LeaderboardPutsUsOnTheRowWeReachAndPaysItsReward()
	{
		GameTests.StartOn(1, 1, 29);
		// One 150 doctor in each of the six departments.
		GameTests.Staff(150);
		Program.Wait(1.5f);
		Assert.Equal(GameDataManager.gameData.buluo_qiTa_name[0], GameTests.Label("label_info_name0"));
		Assert.Equal("[1CFF00]" + GameDataManager.gameData.buluo_name.Substring(0, 5), GameTests.Label("label_info_name1"));
		// Row 1 is ours: the name is cut to five characters and the number is 900, both with the
		// [1CFF00] prefix.
		Assert.Equal("[1CFF00]900", GameTests.Label("label_info_number1"));
		GameTests.Click("btn_GetReward");
		Assert.Equal("900", GameTests.Label("label_reward_money"));
		GameTests.Click("btn_OK");
		Assert.Null(GameObject.Find("NextYear_Action_Leaderboard_Total_Panel"));
		Assert.Equal("1900", GameTests.Label("label_money"));
		// Row 1 pays leaderboardMoney[1] = 900 and leaderboardShengwang[1] = 90, so the totals
		// become 1900 and 190.
		Assert.Equal("190", GameTests.Label("label_shengwang"));
		Program.Wait(1.5f);
		// Once the panel is closed, the calendar runs on past day 30 into month 2.
		Assert.Equal(2, GameDataManager.GetMonth());
	}

	[Fact]
	public void LeaderboardPaysTheEleventhRewardWhenNoRowIsReached()
	{
		GameTests.StartOn(1, 1, 29);
		Program.Wait(1.5f);
		Assert.Equal(GameDataManager.gameData.buluo_qiTa_name[9], GameTests.Label("label_info_name9"));
		GameTests.Click("btn_GetReward");
		// With no staff no step is reached, so the eleventh reward of 50 and 5 gives 1050 and 105.
		Assert.Equal(new[] { 1050, 105 }, new[] { GameDataManager.GetMoneyTotal(), GameDataManager.GetShengWang() });
	}

	[Fact]
	public void StoryEndsInBankruptcyAndANewGame()
	{
		GameTextManager.eventRatio[2] = 100;
		GameTests.StartOn(1, 1, 19);
		Program.Wait(1.5f);
		GameTests.Click("OK_Button");
		Assert.Null(GameObject.Find("NextYear_Action_JuQing_Panel"));
		GameTests.Click("Share_Button");
		Assert.Contains("破产", GameTests.Label("infoLabel"));
		// With money at 5, Return_Button is expected to end the game: the main panel closes, the
		// menu opens, and a new save starts on year 1, month 1, day 1 with 1000 money.
		GameDataManager.SetMoneyTotal(5);
		GameTests.Click("Return_Button");
		Assert.Null(GameObject.Find("GamePlay_Panel"));
		Assert.NotNull(GameObject.Find("GameMenu_Panel"));
		Assert.Equal(new[] { 1, 1, 1 }, new[] { GameDataManager.gameData.year, GameDataManager.gameData.month, GameDataManager.gameData.day });
		Assert.Equal("1000", GameDataManager.mainUI.label_money.text);
	}

	[Fact]
	public void SettingsDownloadReplacesTheSettingsItNames()
	{
		File.WriteAllText("settings.json", "{\"fightReward\": [0.5, 0.5, 0.5, 0.5, 0.5, 0.5], \"other\": 1}");
		Program.Start(new[] { new Uri(Path.GetFullPath("settings.json")).AbsoluteUri });
		Assert.Equal(0.5f, GameTextManager.fightReward[0]);
		// Only fightReward names a setting, so other is ignored and leaderboardMoney keeps its
		// default. The check runs right after Start, so the read must finish within Start and its
		// one frame.
		Assert.Equal(GameTests.defaults["leaderboardMoney"].ToObject<List<int>>(), GameTextManager.leaderboardMoney);
	}

	[Fact]
	public void FailedSettingsRequestChangesNothing()
	{
		// The file does not exist, so the request fails and every setting keeps its value.
		Program.Start(new[] { new Uri(Path.GetFullPath("missing.json")).AbsoluteUri });
		Assert.Equal(0.2f, GameTextManager.fightReward[0]);
	}

	[Fact]
	public void NextStartResumesTheSavedDay()
	{
		Program.Start(new string[0]);
		GameDataManager.SetMoneyTotal(1234);
		GameTests.Click("NextYear_Button");
		Program.Wait(1.5f);
		// The second Start rebuilds the scene and reloads GameData.json, so day 2 and 1234 can
		// only come from a save written while the day advanced.
		Program.Start(new string[0]);
		Assert.Equal(2, GameDataManager.gameData.day);
		Assert.Equal("1234", GameTests.Label("label_money"));
	}

	/// <summary>
	/// The date is set after Start has loaded the save and before the click, so the first day that
	/// passes is the one after day.
	/// </summary>
	private static void StartOn(int year, int month, int day)
	{
		Program.Start(new string[0]);
		GameDataManager.SetYear(year);
		GameDataManager.SetMonth(month);
		GameDataManager.SetDay(day);
		GameTests.Click("NextYear_Button");
	}

	/// <summary>
	/// Adds one person for each ability to every department. Each is named 医生 followed by the
	/// ability, so labels can be matched.
	/// </summary>
	private static void Staff(params int[] abilities)
	{
		for (int i = 0; i < GameTextManager.departmentName.Count; i++)
		{
			foreach (int ability in abilities)
			{
				GameDataManager.gameData.buluo_department_people.Add(new ZhaoPin { name = "医生" + ability, skill = "针灸", department = GameTextManager.departmentName[i], departmentIndex = i, ability = ability });
			}
		}
	}

	private static void Click(string name)
	{
		Assert.True(Program.Click(name), name);
	}

	private static string Label(string name)
	{
		// Find sees only active objects, so a hidden or missing label makes this throw
		// NullReferenceException.
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// A JSON copy of every public GameTextManager field, taken before any test changes them.
	/// </summary>
	private static readonly JObject defaults = new JObject(typeof(GameTextManager).GetFields().Select(f => new JProperty(f.Name, JToken.FromObject(f.GetValue(null)))));

	/// <summary>
	/// The event panels checked in EachDayOpensItsEvent, in the order FirstOrDefault tries them.
	/// </summary>
	private static readonly string[] panels = { "NextYear_Action_Fight_Panel", "NextYear_Action_JuQing_Panel", "NextYear_Action_Leaderboard_Total_Panel" };
}
