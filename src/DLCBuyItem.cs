/*
 * On click, starts a store purchase of itemID unless a JewelDimmer child reports itself unlit.
 */
using UnityEngine;

public class DLCBuyItem : ButtonBase {

	public string itemID = "";
	
	protected override void _OnClick ()
	{
		if(IsLit()) 
			Unibiller.initiatePurchase(itemID);
	}
	
	bool IsLit()
	{
		JewelDimmer jw = this.gameObject.GetComponentInChildren<JewelDimmer>();
		if(jw != null)
			return jw.IsLit();
		
		return true;
	}
}
