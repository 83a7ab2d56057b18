using UnityEngine;

/// <summary>
/// The main UI: the money and reputation totals.
/// </summary>
public class GamePlay_Panel : MonoBehaviour
{
	private void Start()
	{
		GameDataManager.mainUI = this;
		this.UpdateUI();
	}

	public void UpdateUI()
	{
		this.label_money.text = GameDataManager.GetMoneyTotal().ToString();
		this.label_shengwang.text = GameDataManager.GetShengWang().ToString();
	}

	public UILabel label_money;

	public UILabel label_shengwang;
}
