/*
 * Holds only a reference to one hero's icon SpriteRenderer.
 */
using UnityEngine;

public class FirstCharsPresentationUnit : MonoBehaviour
{

    public SpriteRenderer icon;

	void Start ()
    {
		
	}
	
}
