/*
 * Fetches JSON over HTTP in a coroutine and passes the parsed object to
 * GameDataManager.GetWWWGameData, with a static accessor holding one shared instance.
 */
using Newtonsoft.Json.Linq;
using System.Collections;
using UnityEngine;

public class GameWWWManager : MonoBehaviour {

	private static GameWWWManager Instance;//单例

	public GameObject gameWWWManager;

	public static GameWWWManager GetInstance() {
		if (Instance == null) {
			Instance = new GameWWWManager();
			return Instance;
		}
		return Instance;
	}

	// Use this for initialization
	IEnumerator Start () {
        yield return null;
	}

    /// <summary>
    /// Must be started as a coroutine; if the request reports an error it just ends, and game data
    /// is left unchanged.
    /// </summary>
    public IEnumerator WWW_getJson(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            yield return null;
        }
        else
        {
            GameDataManager.GetWWWGameData(JObject.Parse(www.text));
        }
    }
}
