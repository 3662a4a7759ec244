/*
 * A GameItem for text entries; its hooks store the ID, the name, and the description as mainText.
 */
using UnityEngine;

public class TextItem : GameItem {

    public int nameID;
    public int textID;

    // Hooks

    public override void SetID(int i)
    {
        ID = i;
    }

    public override void SetName(string n)
    {
        this.name = n;
    }

    public override void SetDescription(string n)
    {
        this.mainText = n;
    }
}
