/*
 * Base stat rows, filled into items from XML by Scenes.LoadTable.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharStatBaseDataTable : MonoBehaviour
{
    public List<CharStatBaseDataRow> items = new List<CharStatBaseDataRow>();
}
