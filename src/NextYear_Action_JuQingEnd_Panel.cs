/*
 * Shows the bankruptcy message, and on Return hides itself and the gameplay panel, opens the game
 * menu, then creates, loads and restarts game data in that order.
 */
using UnityEngine;

public class NextYear_Action_JuQingEnd_Panel : MonoBehaviour
{
	private void Start()
	{
		this.btn_Return = base.transform.Find("Return_Button").GetComponent<UIButton>();
		EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_Return");
		this.btn_Return.onClick.Add(eventDelegate);
	}

	/// <summary>
	/// The argument is ignored; the text is always the same.
	/// </summary>
	public void SetInfo(int num)
	{
		this.infoLabel.text = "非常不幸，因为经营不善，只能宣布破产。请重新来过～";
	}

	private void ClickBtn_Return()
	{
		base.gameObject.SetActive(false);
		GameObject.Find("GamePlay_Panel").SetActive(false);
		UIRootManager.GetInstance().openLabel("GameMenu_Panel");
		GameDataManager.CreateNewGameData();
		GameDataManager.LoadGameData();
		GameDataManager.ReStart();
	}

	private UIButton btn_Return;

	public UILabel infoLabel;
}
