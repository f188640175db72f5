/*
 * Fills a perk entry from a SkillInfo. The icon comes from the "skills" sprite manager by the
 * skill's Icon name, and both the name and the description pass through AE.Utils.GetItemTitle.
 */
using UnityEngine;

public class AEUnitInfoPerksUI : MonoBehaviour
{

    public SpriteRenderer icon;
    public TMPro.TextMeshPro lb_title;
    public TMPro.TextMeshPro lb_desc;

    public void SetItem(SkillInfo skillInfo)
    {
        icon.sprite = SpriteManager.findManagerByNameOrAdd("skills").findSpriteByName(skillInfo.Icon, null);

        lb_title.text = AE.Utils.GetItemTitle(skillInfo.Name);
        lb_desc.text = AE.Utils.GetItemTitle(skillInfo.Description);
    }

}
