/*
 * Craft rows, filled into items from XML by Scenes.LoadTable.
 */
using UnityEngine;
using System.Collections.Generic;

public class CraftDataTable : MonoBehaviour
{
    public List<CraftDataRow> items = new List<CraftDataRow>();
}
