/*
 * Dialog action that enables or disables another dialog or a dialog group through the owning
 * dialog's controller, then ends immediately within Start.
 */
using UnityEngine;

using System.Xml;
using Saga;

public class DialogActionTrigger : IDialogAction
{
    public string dialogId;
    public string groupId;
    public bool enable;
    public bool evaluate;

    public override void Start()
    {
        base.Start();

        if (dialogId == "tutorial_04_006_BALOONS")
        {
            Debug.Log("");
        }

        // dialogId takes precedence, and groupId is used only when no dialog id is set; an id that
        // resolves to nothing is ignored.
        if (!string.IsNullOrEmpty(dialogId))
        {
            Dialog dialog = this.dialog.controller.findDialogById(dialogId);

            if (dialog != null)
            {
                // evaluate is passed only when enabling a dialog; group changes and disabling do
                // not use it.
                if (enable) this.dialog.controller.enableDialog(dialog, evaluate);
                else this.dialog.controller.disableDialog(dialog);
            }
        }
        else if (!string.IsNullOrEmpty(groupId))
        {
            Group group = this.dialog.controller.mainGroup.findItem(groupId) as Group;

            if (group != null)
            {
                if (enable) this.dialog.controller.enableGroup(group);
                else this.dialog.controller.disableGroup(group);
            }
        }

        End();
    }


    public override void Read(XmlElement element)
    {
        base.Read(element);
        
        groupId = element.GetAttribute("groupId");
        dialogId = element.GetAttribute("dialogId");

        // With neither attribute given, the action enables and does not evaluate.
        enable = Saga.Utils.Convert.toBool(element.GetAttribute("enable"), true);
        evaluate = Saga.Utils.Convert.toBool(element.GetAttribute("evaluate"), false);
    }
}
