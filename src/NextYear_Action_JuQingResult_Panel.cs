/*
 * A result panel whose OK and Share buttons do the same thing: destroy this panel and show the
 * bankruptcy end panel under BuLuoEvents.
 */
using System;
using UnityEngine;

public class NextYear_Action_JuQingResult_Panel : MonoBehaviour
{
	private void Start()
	{
		this.btn_OK = base.transform.Find("OK_Button").GetComponent<UIButton>();
		EventDelegate eventDelegate = new EventDelegate(this, "ClickBtn_OK");
		this.btn_OK.onClick.Add(eventDelegate);
		this.btn_Share = base.transform.Find("Share_Button").GetComponent<UIButton>();
		eventDelegate = new EventDelegate(this, "ClickBtn_Share");
		this.btn_Share.onClick.Add(eventDelegate);
	}

	private void ClickBtn_OK()
	{
		// Destroy is deferred to the end of the frame, so the lookups below still run. The end
		// panel is reached through Transform.Find, which can return an inactive child that
		// GameObject.Find would miss.
		UnityEngine.Object.Destroy(base.transform.gameObject);
		GameObject.Find("BuLuoEvents").transform.Find("NextYear_Action_JuQingEnd_Panel").gameObject.SetActive(true);
		GameObject.Find("BuLuoEvents").transform.Find("NextYear_Action_JuQingEnd_Panel").GetComponent<NextYear_Action_JuQingEnd_Panel>().SetInfo(0);
	}

	private void ClickBtn_Share()
	{
		UnityEngine.Object.Destroy(base.transform.gameObject);
		GameObject.Find("BuLuoEvents").transform.Find("NextYear_Action_JuQingEnd_Panel").gameObject.SetActive(true);
		GameObject.Find("BuLuoEvents").transform.Find("NextYear_Action_JuQingEnd_Panel").GetComponent<NextYear_Action_JuQingEnd_Panel>().SetInfo(0);
	}

	private UIButton btn_OK;

	private UIButton btn_Share;
}
