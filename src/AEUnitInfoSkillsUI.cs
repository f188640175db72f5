/*
 * Holds the tk2d sprites and TextMeshPro labels of one skill entry, for wiring in the Inspector.
 */
using UnityEngine;

public class AEUnitInfoSkillsUI : MonoBehaviour
{

    public tk2dSprite icon;
    public tk2dSprite slot_icon;

    public TMPro.TextMeshPro lb_title;
    public TMPro.TextMeshPro lb_desc;

    public void SetItem()
    {
    }
}
