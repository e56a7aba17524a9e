/*
 * Empty MonoBehaviour base class that each panel here derives from.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{
}
