/*
 * A panel component whose Start and Update are both empty.
 */
using UnityEngine;

public class MainMenu_Info_Panel : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
