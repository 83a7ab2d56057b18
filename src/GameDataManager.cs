/*
 * Keeps the game state in one static GameData, read from and written to a JSON save, and gives the
 * scripts its fields and random names drawn from GameTextManager. LoadGameData must run before any
 * getter or setter, since they dereference gameData. UpdateUI_everyDay and ReStart need mainUI,
 * which GamePlay_Panel sets in its Start.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Holds the game data and keeps it in a JSON save file in the working directory.
/// </summary>
public class GameDataManager
{
	/// <summary>
	/// Each key that names a GameTextManager setting replaces that setting; other keys are ignored.
	/// </summary>
	public static void GetWWWGameData(JObject json)
	{
		foreach (KeyValuePair<string, JToken> item in json)
		{
			// GetField with no flags finds only public fields, matched by exact, case-sensitive
			// name.
			FieldInfo field = typeof(GameTextManager).GetField(item.Key);
			if (field != null)
			{
				// ToObject builds a new value of the field's type; for example, a JSON array of
				// six numbers becomes a new List<float>. A value that cannot convert throws, and
				// the keys after it are not applied.
				field.SetValue(null, item.Value.ToObject(field.FieldType));
			}
		}
	}

	/// <summary>
	/// Writes a new save without setting gameData; LoadGameData reads it back. The ten rival names
	/// are drawn independently and may repeat.
	/// </summary>
	public static void CreateNewGameData()
	{
		GameData data = new GameData();
		data.buluo_name = GameDataManager.GetRandomBuLuoName();
		for (int i = 0; i < 10; i++)
		{
			data.buluo_qiTa_name.Add(GameDataManager.GetRandomBuLuoName());
		}
		File.WriteAllText(GameDataManager.savePath, JsonConvert.SerializeObject(data));
	}

	public static void LoadGameData()
	{
		if (!File.Exists(GameDataManager.savePath))
		{
			GameDataManager.CreateNewGameData();
		}
		GameDataManager.gameData = JsonConvert.DeserializeObject<GameData>(File.ReadAllText(GameDataManager.savePath));
	}

	public static void UpdateDataEveryday()
	{
		File.WriteAllText(GameDataManager.savePath, JsonConvert.SerializeObject(GameDataManager.gameData));
	}

	public static void UpdateUI_everyDay()
	{
		GameDataManager.mainUI.UpdateUI();
	}

	public static void ReStart()
	{
		GameDataManager.mainUI.UpdateUI();
	}

	public static int GetMoneyTotal()
	{
		return GameDataManager.gameData.moneyTotal;
	}

	public static void SetMoneyTotal(int money)
	{
		GameDataManager.gameData.moneyTotal = money;
	}

	public static int GetShengWang()
	{
		return GameDataManager.gameData.shengwang;
	}

	public static void SetShengWang(int shengwang)
	{
		GameDataManager.gameData.shengwang = shengwang;
	}

	public static int GetMonth()
	{
		return GameDataManager.gameData.month;
	}

	public static void SetYear(int year)
	{
		GameDataManager.gameData.year = year;
	}

	public static void SetMonth(int month)
	{
		GameDataManager.gameData.month = month;
	}

	public static void SetDay(int day)
	{
		GameDataManager.gameData.day = day;
	}

	public static string GetRandomRenWuName()
	{
		return GameDataManager.GetRandom(GameTextManager.renWuName);
	}

	public static string GetRandomSkillName()
	{
		return GameDataManager.GetRandom(GameTextManager.skillName);
	}

	public static int GetRandomDepartmentIndex()
	{
		// The upper bound is exclusive, giving 0 to 5 for the six departments.
		return UnityEngine.Random.Range(0, GameTextManager.departmentName.Count);
	}

	public static List<ZhaoPin> Get_department_peopleList(int index)
	{
		// ZhaoPin is a struct, so the result holds copies, and changing them leaves the saved
		// staff as it was.
		return GameDataManager.gameData.buluo_department_people.FindAll(p => p.departmentIndex == index);
	}

	/// <summary>
	/// A hospital's name, built as the fight panel builds its rival's.
	/// </summary>
	private static string GetRandomBuLuoName()
	{
		// One draw from each list plus fixed characters, for example 东 + 江 + 市 + 仁爱 + 医院, seven
		// characters in all.
		return GameDataManager.GetRandom(GameTextManager.group_name_1) + GameDataManager.GetRandom(GameTextManager.group_name_2) + "市" + GameDataManager.GetRandom(GameTextManager.group_name_3) + "医院";
	}

	private static string GetRandom(List<string> list)
	{
		// An empty list gives index 0, and the lookup throws.
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static GameData gameData;

	public static GamePlay_Panel mainUI;

	private static string savePath = "GameData.json";
}
