/*
 * A component holding the list of skill rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDataTable : MonoBehaviour
{
    public List<SkillDataRow> items = new List<SkillDataRow>();
}
