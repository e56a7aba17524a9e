/*
 * Character rows, filled into items from XML by Scenes.LoadTable.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterDataTable : MonoBehaviour
{
    public List<CharacterDataRow> items = new List<CharacterDataRow>();
}
