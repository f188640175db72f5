/*
 * Base for dialog actions: Read loads the probability attribute, subclasses override the Start and
 * Update hooks, and End reports completion to the dialog's controller.
 */
using UnityEngine;

using System.Xml;
using Saga;

public class IDialogAction
{
    public Dialog dialog;
    public float probability = 1.0f;

    public virtual void Start() { }
    public virtual void Update(float dt) { }
    public virtual void End() { dialog.controller.OnDialogActionDone(this); }

    public virtual void Read(XmlElement element)
    {
        probability = Saga.Utils.Convert.toFloat(element.GetAttribute("probability"), 1);
    }
}
