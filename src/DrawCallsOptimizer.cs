/*
 * A component marked to run in edit mode as well as in play mode, holding one private counter.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class DrawCallsOptimizer : MonoBehaviour
{

    private int count;


}
