/*
 * A component holding the list of store product rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItemDataTable : MonoBehaviour
{
    public List<ShopItemDataRow> items = new List<ShopItemDataRow>();
}
