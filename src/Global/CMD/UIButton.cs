using UnityEngine;

public class UIButton : AbstractButton
{
	int itemID;
	
	public void SetID(int id)
	{
		itemID = id;
	}
	
	//every page shares the dispatch of UIControl; the pages sit on the MainLoader object
	public override void OnClick()
	{
		MainLoader.instance.GetComponent<UIControl>().RunAction(itemID);
	}
}
