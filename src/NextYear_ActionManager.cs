/*
 * Advances the in-game calendar about once per second of play while a static flag is set, and
 * randomly opens event panels from a prefab list. Start caches the date label, button, prefabs and
 * event parent, mostly into static fields, so other panels can reach the same state through
 * GetInstance. Update ticks the clock, and UpdateUI rolls the date forward (30-day months, 12
 * months) and refreshes GameDataManager. CheckEvent may then spawn a panel and clear the flag,
 * which pauses the clock until a panel calls MonthPlanContinue.
 */
using System;
using Nongli;
using UnityEngine;

public class NextYear_ActionManager : MonoBehaviour
{
	public static NextYear_ActionManager GetInstance()
	{
		if (NextYear_ActionManager.Instance == null)
		{
			NextYear_ActionManager.Instance = new NextYear_ActionManager();
		}
		return NextYear_ActionManager.Instance;
	}

	private void Start()
	{
		NextYear_ActionManager.label_date = GameObject.Find("Date_Label").GetComponent<UILabel>();
		this.nextYearObj = GameObject.Find("NextYear_Button");
		NextYear_ActionManager.time_current = Time.time;
		NextYear_ActionManager.time_previous = NextYear_ActionManager.time_current;
		NextYear_ActionManager.eventContinued = false;
		// The inspector array is copied into a static one so SetActionPanelActive works on any
		// instance; by CheckEvent's use, prefab 0 is day 30, 1 any ordinary day, 2 day 11, 3 day
		// 29 and 4 day 20.
		NextYear_ActionManager.buluoEvents_prefabs = new GameObject[this.buluoEvents_prefab.Length];
		for (int i = 0; i < this.buluoEvents_prefab.Length; i++)
		{
			NextYear_ActionManager.buluoEvents_prefabs[i] = this.buluoEvents_prefab[i];
		}
		NextYear_ActionManager.buLuoEvents = GameObject.Find("BuLuoEvents").transform;
		this.gameAdsManager = GameObject.Find("GameAdsManager").GetComponent<GameAdsManager>();
	}

	/// <summary>
	/// Goes through GetInstance, so the static run flag is set while the marker is shown on this
	/// instance's button.
	/// </summary>
	public void StartMonthPlan()
	{
		NextYear_ActionManager.GetInstance().MonthPlanContinue();
		if (this.nextYearObj == null)
		{
			this.nextYearObj = GameObject.Find("NextYear_Button");
		}
		this.nextYearObj.transform.Find("NextYear_ZhanLueZhong").gameObject.SetActive(true);
	}

	/// <summary>
	/// The position passed to InstantiateUI is then replaced, so every spawned panel ends at (355,
	/// -128, 0) with scale 1.3.
	/// </summary>
	public GameObject SetActionPanelActive(int index)
	{
		GameObject gameObject = UIRootManager.InstantiateUI(NextYear_ActionManager.buluoEvents_prefabs[index], NextYear_ActionManager.buLuoEvents.gameObject, NextYear_ActionManager.buLuoEvents.transform.localPosition);
		gameObject.SetActive(true);
		gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		gameObject.transform.localPosition = new Vector3(355f, -128f, 0f);
		return gameObject;
	}

	/// <summary>
	/// nextYearObj is looked up lazily because this may run on the instance from GetInstance, whose
	/// Start never ran.
	/// </summary>
	public void MonthPlanContinue()
	{
		NextYear_ActionManager.eventContinued = true;
		if (this.nextYearObj == null)
		{
			this.nextYearObj = GameObject.Find("NextYear_Button");
		}
		this.nextYearObj.transform.Find("NextYear_ZhanLueZhong").gameObject.SetActive(true);
	}

	private void CheckEvent(int day)
	{
		if (this.nextYearObj == null)
		{
			this.nextYearObj = GameObject.Find("NextYear_Button");
		}
		// A fresh 30-slot table is rolled every day, one slot per day of the month, though only
		// slot day-1 is read. Integer Random.Range(1, 100) yields 1 to 99, so a ratio of 30 gives
		// 30 chances in 99.
		bool[] array = new bool[30];
		for (int i = 0; i < array.Length; i++)
		{
			if (UnityEngine.Random.Range(1, 100) <= GameTextManager.eventRatio[0])
			{
				array[i] = true;
			}
			else
			{
				array[i] = false;
			}
		}
		// Slots 10 and 19 (days 11 and 20) are rerolled with their own ratios, slot 28 (day 29) is
		// set only in month 12, and slot 29 (day 30) is always set.
		if (UnityEngine.Random.Range(1, 100) <= GameTextManager.eventRatio[1])
		{
			array[10] = true;
		}
		else
		{
			array[10] = false;
		}
		if (UnityEngine.Random.Range(1, 100) <= GameTextManager.eventRatio[2])
		{
			array[19] = true;
		}
		else
		{
			array[19] = false;
		}
		if (GameDataManager.GetMonth() == 12)
		{
			array[28] = true;
		}
		else
		{
			array[28] = false;
		}
		array[29] = true;
		// Special days also hide the NextYear_ZhanLueZhong marker; an ordinary day with a set slot
		// opens prefab 1 but leaves the marker shown. Example: day 20 with slot 19 false falls
		// through to the generic check, which reads the same false slot and opens nothing.
		if (day == 11 && array[day - 1])
		{
			this.SetActionPanelActive(2);
			NextYear_ActionManager.eventContinued = false;
			this.nextYearObj.transform.Find("NextYear_ZhanLueZhong").gameObject.SetActive(false);
		}
		else
		{
			if (day == 20 && array[day - 1])
			{
				this.SetActionPanelActive(4);
				NextYear_ActionManager.eventContinued = false;
				this.nextYearObj.transform.Find("NextYear_ZhanLueZhong").gameObject.SetActive(false);
			}
			else
			{
				if (day == 29 && array[day - 1])
				{
					this.SetActionPanelActive(3);
					NextYear_ActionManager.eventContinued = false;
					this.nextYearObj.transform.Find("NextYear_ZhanLueZhong").gameObject.SetActive(false);
				}
				else
				{
					if (day == 30 && array[day - 1])
					{
						this.SetActionPanelActive(0);
						NextYear_ActionManager.eventContinued = false;
						this.nextYearObj.transform.Find("NextYear_ZhanLueZhong").gameObject.SetActive(false);
					}
					else
					{
						if (array[day - 1])
						{
							this.SetActionPanelActive(1);
							NextYear_ActionManager.eventContinued = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Example: year 5, month 12, day 30 becomes year 6, month 1, day 1. The new date is stored
	/// before UpdateDataEveryday and CheckEvent run, so both see it, and the day is always 1 to 30
	/// for CheckEvent's index.
	/// </summary>
	private void UpdateUI()
	{
		int num = GameDataManager.gameData.year;
		int num2 = GameDataManager.gameData.month;
		int num3 = GameDataManager.gameData.day;
		num3++;
		if (num3 > 30)
		{
			num3 = 1;
			num2++;
			if (num2 > 12)
			{
				num2 = 1;
				num++;
			}
		}
		GameDataManager.SetYear(num);
		GameDataManager.SetMonth(num2);
		GameDataManager.SetDay(num3);
		NextYear_ActionManager.label_date.text = BLDateHelper.GetNL(num, num2, num3);
		GameDataManager.UpdateDataEveryday();
		this.CheckEvent(num3);
	}

	/// <summary>
	/// time_previous is only updated on a tick, not when the clock resumes, so after a pause longer
	/// than a second the first tick comes on the next frame.
	/// </summary>
	private void Update()
	{
		if (NextYear_ActionManager.eventContinued)
		{
			NextYear_ActionManager.time_current = Time.time;
			if (Math.Abs(NextYear_ActionManager.time_current - NextYear_ActionManager.time_previous) > 1f)
			{
				NextYear_ActionManager.time_previous = NextYear_ActionManager.time_current;
				GameDataManager.UpdateUI_everyDay();
				this.UpdateUI();
			}
		}
	}

	private static NextYear_ActionManager Instance;

	private static int currentAction_id;

	private static Transform buLuoEvents;

	private static UILabel label_date;

	public GameObject[] buluoEvents_prefab;

	private static GameObject[] buluoEvents_prefabs;

	private static float time_current;

	private static float time_previous;

	/// <summary>
	/// Cleared by CheckEvent when a panel opens, and set again by MonthPlanContinue.
	/// </summary>
	private static bool eventContinued;

	private BuLuo_Warning warningScript;

	private GameObject warningObj;

	private GameObject nextYearObj;

	private GameAdsManager gameAdsManager;
}
