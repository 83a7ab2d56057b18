/*
 * Runs the leaderboard event: each time the panel is enabled it sums the abilities of all the
 * hospital's doctors and places that score in a fixed ten-row table of thresholds from
 * GameTextManager.leaderboardStep. The first row the score reaches or beats is replaced by the
 * hospital's name and score. That row index picks the money and reputation reward, which GetReward
 * adds, and OK refreshes the main UI, resumes the daily clock and destroys the parent object.
 */
using System;
using UnityEngine;

public class NextYear_Action_Leaderboard_Total_Panel : MonoBehaviour
{
	private void Start()
	{
		EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_GetReward");
		this.btn_GetReward.onClick.Add(eventDelegate);
		eventDelegate = new EventDelegate(this, "ClickBtn_OK");
		this.btn_OK.onClick.Add(eventDelegate);
		this.gNumber = new int[10];
		for (int i = 0; i < GameTextManager.leaderboardStep.Count; i++)
		{
			this.gNumber[i] = GameTextManager.leaderboardStep[i];
		}
	}

	private void OnEnable()
	{
		this.SetUI();
	}

	private void SetUI()
	{
		int num = 0;
		for (int i = 0; i < GameDataManager.gameData.buluo_department_people.Count; i++)
		{
			num += GameDataManager.gameData.buluo_department_people[i].ability;
		}
		this.label_myNum.text = "我院分数：" + num;
		int num2 = 10;
		// Example: steps 900, 800 and so on with a score of 850 put the hospital at row 1. If no
		// step is reached, num2 stays 10 and the reward lists are read at index 10.
		for (int i = 0; i < 10; i++)
		{
			this.label_info_name[i].text = GameDataManager.gameData.buluo_qiTa_name[i];
			this.label_info_number[i].text = GameTextManager.leaderboardStep[i].ToString();
			if (num2 == 10 && num >= GameTextManager.leaderboardStep[i])
			{
				num2 = i;
				this.label_info_name[i].text = "[1CFF00]" + Nongli.BLDateHelper.Truncate(GameDataManager.gameData.buluo_name, 5);
				this.label_info_number[i].text = "[1CFF00]" + num;
			}
		}
		this.label_reward_myNum.text = "我院分数：" + num;
		this.label_reward_money.text = GameTextManager.leaderboardMoney[num2].ToString();
		this.label_reward_shengwang.text = GameTextManager.leaderboardShengwang[num2].ToString();
		this.mIIndex = num2;
	}

	/// <summary>
	/// Adds the reward for the row chosen by the most recent SetUI.
	/// </summary>
	private void ClickBtn_GetReward()
	{
		GameDataManager.SetMoneyTotal(GameDataManager.GetMoneyTotal() + GameTextManager.leaderboardMoney[this.mIIndex]);
		GameDataManager.SetShengWang(GameDataManager.GetShengWang() + GameTextManager.leaderboardShengwang[this.mIIndex]);
		this.panel_reward.SetActive(true);
	}

	private void ClickBtn_OK()
	{
		GameDataManager.mainUI.UpdateUI();
		NextYear_ActionManager.GetInstance().MonthPlanContinue();
		UnityEngine.Object.Destroy(base.gameObject.transform.parent.gameObject);
	}

	public UIButton btn_GetReward;

	public UIButton btn_OK;

	public UILabel[] label_info_name;

	public UILabel[] label_info_number;

	public UILabel label_myNum;

	private int[] gNumber;

	public GameObject panel_reward;

	public UILabel label_reward_myNum;

	public UILabel label_reward_money;

	public UILabel label_reward_shengwang;

	private int mIIndex;
}
