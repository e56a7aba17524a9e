/*
 * A component holding the list of item rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDataTable : MonoBehaviour
{
    public List<ItemDataRow> items = new List<ItemDataRow>();
}
