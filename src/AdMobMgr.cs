/*
 * Singleton whose Start and StartInterstitial are both empty, so calling them does nothing.
 */
using UnityEngine;

public class AdMobMgr : SingleTon<AdMobMgr> {

	void Start() {
	}
	
	public void StartInterstitial() {
	}
}
