/*
 * Draws a small IMGUI "show" button in the top-left corner that replays the presentation.
 */
using UnityEngine;

public class FirstCharsPresentationDebug : MonoBehaviour
{

  public FirstCharsPresentation present;

  void OnGUI()
  {
    if (GUI.Button(new Rect(0, 0, Screen.width * 0.075f, Screen.height * 0.025f), "show"))
      present.Show();
  }

}
