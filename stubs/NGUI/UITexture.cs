// Stand-in for NGUI 3.x: UITexture (a widget showing a texture), written for this project.
using UnityEngine;

public class UITexture : UIWidget
{
}
