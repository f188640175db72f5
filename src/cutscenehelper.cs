/*
 * Unity component holding one public string field, which Unity serializes and edits in the
 * Inspector.
 */
using UnityEngine;

public class CutsceneHelper : MonoBehaviour {

    public string textStringId;

}
