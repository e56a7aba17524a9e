// Stand-in for NGUI's example script SpinWithMouse (used only as a component type here), written for this project.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
}
