/*
 * Plays album animations through the sibling CharacterPrefabData: idle with no blend at Start, and
 * one-shot clips with a 0.25 second crossfade.
 */
using UnityEngine;

public class AlbumnCharacterSystem : MonoBehaviour {

	public AlbumnCharacterSystem() {
		
	}

	public void Start() {

		CharacterPrefabData cpd = gameObject.GetComponent< CharacterPrefabData >();

		cpd.AnimateCrossFade( ANIM_TYPE.idle, 0f );
	}

	public void DoAnimate( ANIM_TYPE an ) {

		CharacterPrefabData cpd = gameObject.GetComponent< CharacterPrefabData >();

		cpd.AnimateCrossFadeOnce( an, 0.25f );
	}

}
