/*
 * Holds no state, and its Start and Update do nothing.
 */
using UnityEngine;

public class LiquidDisappearTest : MonoBehaviour
{

  void Start ()
  {

  }

  void Update ()
  {
		
	}
}
