/*
 * Singleton whose Start and StartInterstitial are empty, so calls do nothing.
 */
using UnityEngine;

public class IadMgr : SingleTon<IadMgr> {
	
	void Start() {
	}
	
	public void StartInterstitial() {
	}
}
