/*
 * Hides its object at start and forwards button presses to BattleHandler.
 */
using UnityEngine;

public class ButtonInfo : MonoBehaviour
{
    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public void OnPushed()
    {
        BattleHandler.Instance.callButtonUnitInfoPushed();
    }
}
