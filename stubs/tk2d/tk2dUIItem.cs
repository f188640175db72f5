// Stand-in for 2D Toolkit's UI item (tk2dUIItem): a touchable area; no touch comes here.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
}
