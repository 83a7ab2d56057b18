using UnityEngine;

public class UIRootManager : MonoBehaviour
{
	public static UIRootManager GetInstance()
	{
		if (UIRootManager.Instance == null)
		{
			UIRootManager.Instance = new UIRootManager();
		}
		return UIRootManager.Instance;
	}

	public static GameObject InstantiateUI(GameObject prefab, GameObject parent, Vector3 localPosition)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
		gameObject.transform.parent = parent.transform;
		gameObject.transform.localPosition = localPosition;
		return gameObject;
	}

	/// <summary>
	/// Shows the panel of that name under UI Root, found by name so that any instance can do it.
	/// </summary>
	public void openLabel(string name)
	{
		GameObject.Find("UI Root").transform.Find(name).gameObject.SetActive(true);
	}

	private static UIRootManager Instance;
}
