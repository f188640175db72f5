/*
 * Dialog action carrying a message for a slot or a character; it ends after totalTime, or at once
 * in Start when wait is false.
 */
using UnityEngine;

using System.Xml;
using Saga;

using Saga.Common;

public class IDialogActionMessage : IDialogAction
{
    public string message;
    public Slots slot;
    public Relation relation;
    public string characterId;
    public float totalTime = 1.0f;
    public float elapsedTime = 1.0f;
    public bool wait = true;

    public override void Start()
    {
        base.Start();

        // elapsedTime starts at 1 but is reset here, so the full totalTime is waited.
        elapsedTime = 0.0f;
        if(!wait) End();
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        elapsedTime += dt;

        if (elapsedTime >= totalTime)
        {
            End();
        }
    }

    public override void Read(XmlElement element)
    {
        base.Read(element);

        // Literal text wins over a localized textId; with neither attribute, the message stays
        // unset.
        if (element.HasAttribute("text")) message = element.GetAttribute("text");
        else if (element.HasAttribute("textId")) message = LocalLang.findTextWithStringId(element.GetAttribute("textId"));

        if (element.HasAttribute("relation")) relation = (Relation)System.Enum.Parse(typeof(Relation), element.GetAttribute("relation"), true);
        // Enum names are parsed ignoring case, and when a slot is given, characterId is not read.
        if (element.HasAttribute("slot")) slot = (Slots)System.Enum.Parse(typeof(Slots), element.GetAttribute("slot"), true);
        else characterId = element.GetAttribute("characterId");

        totalTime = Saga.Utils.Convert.toFloat(element.GetAttribute("time"), 2.0f);
        // wait falls back to false, so messages end immediately unless the attribute enables
        // waiting.
        wait = Saga.Utils.Convert.toBool(element.GetAttribute("wait"), false);
    }
}
