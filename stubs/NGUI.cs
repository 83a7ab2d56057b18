// Stand-in for the NGUI widgets that the scripts use: a label's text, a button's click list and the
// delegates in it. Nothing is drawn; a click is EventDelegate.Execute on the button's onClick.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate eventDelegate in list.ToArray())
		{
			Host.Call(eventDelegate.target, eventDelegate.methodName);
		}
	}

	private MonoBehaviour target;

	private string methodName;
}
