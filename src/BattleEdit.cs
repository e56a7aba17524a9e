/*
 * Singleton subclass that declares no members of its own.
 */
using UnityEngine;

public class BattleEdit : SingleTon<BattleEdit> {

}
