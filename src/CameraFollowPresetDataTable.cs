/*
 * Camera follow preset rows, filled into items from XML by Scenes.LoadTable.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraFollowPresetDataTable : MonoBehaviour
{
    public List<CameraFollowPresetDataRow> items = new List<CameraFollowPresetDataRow>();
}
