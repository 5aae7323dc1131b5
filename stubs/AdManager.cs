// Stand-in for the ad network's component that GameGUI._Ads holds: it shows no ad and logs which placement
// was asked for.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public void ShowAd (string placement) {
		Debug.Log("ad asked for: " + placement);
	}
}
