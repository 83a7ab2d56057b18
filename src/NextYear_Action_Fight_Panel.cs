/*
 * Runs a duel event: each time the panel is enabled it invents a random visiting doctor and pits
 * them against the highest-ability doctor in the same department. Accepting compares the two
 * abilities and scales money and reputation up or down by fractions from
 * GameTextManager.fightReward, while declining always charges a separate penalty. Both fill the
 * result panel, whose OK button refreshes the main UI, resumes the daily clock through
 * NextYear_ActionManager and destroys the parent object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NextYear_Action_Fight_Panel : MonoBehaviour
{
	private void Start()
	{
		EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_OK");
		this.btn_OK.onClick.Add(eventDelegate);
		eventDelegate = new EventDelegate(this, "ClickBtn_NO");
		this.btn_NO.onClick.Add(eventDelegate);
		eventDelegate = new EventDelegate(this, "ClickBtn_result_OK");
		this.btn_result_OK.onClick.Add(eventDelegate);
		// Both buttons overwrite these two labels before the result panel is shown.
		this.result_money.text = "$" + GameTextManager.questionReward[0];
		this.result_shengwang.text = GameTextManager.questionReward[1].ToString();
	}

	private void OnEnable()
	{
		this.SetUI();
	}

	private void SetUI()
	{
		// Fields are assigned straight onto a default value, so ZhaoPin is a value type and this
		// is a local copy.
		ZhaoPin zhaoPin = default(ZhaoPin);
		zhaoPin.name = GameDataManager.GetRandomRenWuName();
		zhaoPin.skill = GameDataManager.GetRandomSkillName();
		int randomDepartmentIndex = GameDataManager.GetRandomDepartmentIndex();
		zhaoPin.department = GameTextManager.departmentName[randomDepartmentIndex];
		zhaoPin.departmentIndex = randomDepartmentIndex;
		// The integer overload excludes the max, so the rival's ability is 70 to 99.
		zhaoPin.ability = UnityEngine.Random.Range(70, 100);
		int index = UnityEngine.Random.Range(0, GameTextManager.group_name_1.Count);
		int index2 = UnityEngine.Random.Range(0, GameTextManager.group_name_2.Count);
		int index3 = UnityEngine.Random.Range(0, GameTextManager.group_name_3.Count);
		string text = GameTextManager.group_name_1[index];
		string text2 = GameTextManager.group_name_2[index2];
		string text3 = GameTextManager.group_name_3[index3];
		string hospitalName = text + text2 + "市" + text3 + "医院";
		this.label_info_1.text = string.Concat(new string[]
		{
			"来自",
			hospitalName,
			"的[FCFD0B]",
			zhaoPin.department,
			"[FFFFFF]科室的，",
			zhaoPin.name,
			"医生，不讲医德，打算和我院的医生切磋一下医术。我们是否应战？"
		});
		List<ZhaoPin> list = GameDataManager.Get_department_peopleList(zhaoPin.departmentIndex);
		int num = 0;
		int num2 = 0;
		// Keeps the first doctor with the strictly highest ability; ties stay with the earlier
		// index, and if no ability is above 0 the index stays 0.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].ability > num2)
			{
				num2 = list[i].ability;
				num = i;
			}
		}
		// With nobody in the department meScore is 0, so accepting always loses, because the
		// rival's ability is at least 70.
		if (list.Count > 0)
		{
			ZhaoPin zhaoPin2 = list[num];
			this.label_info_2.text = "我院[FCFD0B]" + zhaoPin.department + "[FFFFFF]主任医生：";
			this.label_info_3.text = string.Concat(new object[]
			{
				"[1CFF00]",
				zhaoPin2.name,
				"   ",
				zhaoPin2.skill,
				"   ",
				zhaoPin2.ability
			});
			this.enemyScore = zhaoPin.ability;
			this.meScore = zhaoPin2.ability;
			this.result_info_1_1.text = "对方" + zhaoPin.department + "医生：";
			this.result_info_1_2.text = string.Concat(new object[]
			{
				zhaoPin.name,
				"   ",
				zhaoPin.skill,
				"   ",
				zhaoPin.ability
			});
			this.result_info_1_3.text = "能力：" + this.enemyScore;
			this.result_info_2_1.text = "我方" + zhaoPin2.department + "医生：";
			this.result_info_2_2.text = string.Concat(new object[]
			{
				zhaoPin2.name,
				"   ",
				zhaoPin2.skill,
				"   ",
				zhaoPin2.ability
			});
			this.result_info_2_3.text = "能力：" + this.meScore;
		}
		else
		{
			this.label_info_2.text = "我院[FCFD0B]" + zhaoPin.department + "[FFFFFF]主任医生：";
			this.label_info_3.text = "无";
			this.enemyScore = zhaoPin.ability;
			this.meScore = 0;
			this.result_info_1_1.text = "对方" + zhaoPin.department + "医生：";
			this.result_info_1_2.text = string.Concat(new object[]
			{
				zhaoPin.name,
				"   ",
				zhaoPin.skill,
				"   ",
				zhaoPin.ability
			});
			this.result_info_1_3.text = "能力：" + this.enemyScore;
			this.result_info_2_1.text = "我方" + zhaoPin.department + "医生：";
			this.result_info_2_2.text = "无";
			this.result_info_2_3.text = "能力：" + this.meScore;
		}
	}

	private void ClickBtn_OK()
	{
		int moneyTotal = GameDataManager.GetMoneyTotal();
		int shengWang = GameDataManager.GetShengWang();
		// Ties go to the player. Example: money 1000 with fightReward[0] at 0.2 becomes (int)1200,
		// shown as a gain of 200; the shown amounts are read back after the setters run.
		if (this.meScore >= this.enemyScore)
		{
			GameDataManager.SetMoneyTotal((int)(moneyTotal + moneyTotal * GameTextManager.fightReward[0]));
			GameDataManager.SetShengWang((int)(shengWang + shengWang * GameTextManager.fightReward[1]));
			this.result_result_1.text = "我方获胜！";
			this.result_result_2.text = "获得了：";
			this.result_money.text = (GameDataManager.GetMoneyTotal() - moneyTotal).ToString();
			this.result_shengwang.text = (GameDataManager.GetShengWang() - shengWang).ToString();
		}
		else
		{
			GameDataManager.SetMoneyTotal((int)(moneyTotal - moneyTotal * GameTextManager.fightReward[2]));
			GameDataManager.SetShengWang((int)(shengWang - shengWang * GameTextManager.fightReward[3]));
			this.result_result_1.text = "我方失败！";
			this.result_result_2.text = "失去了：";
			this.result_money.text = (moneyTotal - GameDataManager.GetMoneyTotal()).ToString();
			this.result_shengwang.text = (shengWang - GameDataManager.GetShengWang()).ToString();
		}
		this.result_panel.gameObject.SetActive(true);
	}

	private void ClickBtn_NO()
	{
		int moneyTotal = GameDataManager.GetMoneyTotal();
		int shengWang = GameDataManager.GetShengWang();
		// The penalty for declining uses fightReward[4] and [5] and ignores both doctors'
		// abilities.
		GameDataManager.SetMoneyTotal((int)(moneyTotal - moneyTotal * GameTextManager.fightReward[4]));
		GameDataManager.SetShengWang((int)(shengWang - shengWang * GameTextManager.fightReward[5]));
		this.result_result_1.text = "我方认输！";
		this.result_result_2.text = "失去了：";
		this.result_money.text = (moneyTotal - GameDataManager.GetMoneyTotal()).ToString();
		this.result_shengwang.text = (shengWang - GameDataManager.GetShengWang()).ToString();
		this.result_panel.gameObject.SetActive(true);
	}

	/// <summary>
	/// The clock is resumed before the parent object, this panel included, is destroyed.
	/// </summary>
	private void ClickBtn_result_OK()
	{
		GameDataManager.mainUI.UpdateUI();
		NextYear_ActionManager.GetInstance().MonthPlanContinue();
		UnityEngine.Object.Destroy(base.gameObject.transform.parent.gameObject);
	}

	public UIButton btn_OK;

	public UIButton btn_NO;

	public UILabel label_info_1;

	public UILabel label_info_2;

	public UILabel label_info_3;

	public GameObject result_panel;

	public UILabel result_info_1_1;

	public UILabel result_info_1_2;

	public UILabel result_info_1_3;

	public UILabel result_info_2_1;

	public UILabel result_info_2_2;

	public UILabel result_info_2_3;

	public UILabel result_result_1;

	public UILabel result_result_2;

	public UILabel result_money;

	public UILabel result_shengwang;

	public UIButton btn_result_OK;

	/// <summary>
	/// Set by SetUI and compared by ClickBtn_OK.
	/// </summary>
	private int enemyScore;

	private int meScore;
}
