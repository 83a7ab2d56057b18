// Stand-in for the ads service: the scripts only look up its component, so it does nothing.
using UnityEngine;

public class GameAdsManager : MonoBehaviour
{
}
