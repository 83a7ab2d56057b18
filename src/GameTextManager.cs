using System.Collections.Generic;

/// <summary>
/// The game's settings. GameDataManager.GetWWWGameData replaces each one that a downloaded JSON names.
/// </summary>
public class GameTextManager
{
	// Percent chances: any day, day 11, day 20.
	public static List<int> eventRatio = new List<int> { 10, 50, 50 };

	public static List<int> questionReward = new List<int> { 100, 10 };

	// Fractions of the totals: win money, win reputation, lose money, lose reputation, decline money,
	// decline reputation.
	public static List<float> fightReward = new List<float> { 0.2f, 0.1f, 0.1f, 0.1f, 0.05f, 0.05f };

	public static List<string> departmentName = new List<string> { "内科", "外科", "儿科", "妇产科", "骨科", "眼科" };

	public static List<string> group_name_1 = new List<string> { "东", "西", "南", "北", "中" };

	public static List<string> group_name_2 = new List<string> { "江", "山", "湖", "海", "林" };

	public static List<string> group_name_3 = new List<string> { "仁爱", "博爱", "康宁", "济世", "安和" };

	public static List<int> leaderboardStep = new List<int> { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100 };

	// The eleventh reward is for a score that reaches no step.
	public static List<int> leaderboardMoney = new List<int> { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100, 50 };

	public static List<int> leaderboardShengwang = new List<int> { 100, 90, 80, 70, 60, 50, 40, 30, 20, 10, 5 };

	public static List<string> renWuName = new List<string> { "张伟", "王芳", "李娜", "刘洋", "陈静", "杨帆", "赵磊", "周敏" };

	public static List<string> skillName = new List<string> { "妙手回春", "望闻问切", "针到病除", "悬壶济世", "仁心仁术" };
}
