// Stand-in for NGUI 3.x: UISlider (a progress bar the player can drag), written for this project.
using UnityEngine;

public class UISlider : UIProgressBar
{
}
