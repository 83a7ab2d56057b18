/*
 * A story panel whose OK button hides it and shows the sibling result panel under the same parent,
 * which can be found while inactive.
 */
using UnityEngine;

public class NextYear_Action_JuQing_Panel : MonoBehaviour
{
	private void Start()
	{
		this.btn_OK = base.transform.Find("OK_Button").GetComponent<UIButton>();
		EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_OK");
		this.btn_OK.onClick.Add(eventDelegate);
	}

	private void ClickBtn_OK()
	{
		base.gameObject.SetActive(false);
		base.transform.parent.Find("NextYear_Action_JuQingResult_Panel").gameObject.SetActive(true);
	}

	private UIButton btn_OK;
}
