/*
 * A component holding the list of localization rows, one per str_id.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationDataTable : MonoBehaviour
{
    public List<LocalizationDataRow> items = new List<LocalizationDataRow>();
}
