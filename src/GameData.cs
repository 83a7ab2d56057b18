/*
 * The whole save: Json.NET writes and reads these public fields, and a new game starts from these
 * defaults.
 */
using System.Collections.Generic;

public class GameData
{
	public int year = 1;

	public int month = 1;

	public int day = 1;

	public int moneyTotal = 1000;

	public int shengwang = 100;

	public string buluo_name;

	public List<string> buluo_qiTa_name = new List<string>();

	public List<ZhaoPin> buluo_department_people = new List<ZhaoPin>();
}
