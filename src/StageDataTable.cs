/*
 * Holds the chapter rows on a component; the list starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageDataTable : MonoBehaviour
{
    public List<StageDataRow> items = new List<StageDataRow>();
}
