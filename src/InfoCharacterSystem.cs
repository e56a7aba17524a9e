/*
 * Keeps a character's role, starts it in its idle animation, and plays one-shot or looping
 * cross-fades on request. When the character is finalized, it despawns the character's effect
 * children.
 */
using UnityEngine;

public class InfoCharacterSystem : MonoBehaviour {
    public CHAR_ROLE m_role;
    
    void Start () {
        CharacterPrefabData psd = gameObject.GetComponent<CharacterPrefabData>();
        psd.AnimateCrossFade(ANIM_TYPE.idle, 0f);
    }

    public void Open(CHAR_ROLE cr) {
        m_role = cr;
    }

    public void FinalizeCharacter() {
        CloseEffects();
    }

    private void CloseEffects() {
        // Child transforms picked by the eff_ name are returned to the pool.
        Transform[] ts = transform.FindChildren("eff_");
        foreach (Transform t in ts) {
            SingleTon<GameObjectPoolMgr>.inst.Despawn(t.gameObject, 0f);
        }
    }

    public void DoAnimate(ANIM_TYPE atype, bool b_loop=false) {
        CharacterPrefabData psd = gameObject.GetComponent<CharacterPrefabData>();
        if (!b_loop) {
            psd.AnimateCrossFadeOnce(atype, 0.25f);
        }
        else {
            psd.AnimateCrossFade(atype, 0.25f);
        }
    }
}
