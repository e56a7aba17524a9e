/*
 * Holds the story rows on a component; the list starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryDataTable : MonoBehaviour
{
    public List<StoryDataRow> items = new List<StoryDataRow>();
}
