using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Holds no behaviour yet; its Start and Update are empty.
/// </summary>
public class AnalyticsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
        
	}
}
