/*
 * Shows the store's localized price for itemID in the TextMesh on this object.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class PriceLabeler : MonoBehaviour {
	
	public string itemID;
	TextMesh _label;
	
	bool _waitingForInit = false;
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start ()
	{
		SetPriceLabel();
	}
	
	void Update()
	{
		if(_waitingForInit)
			SetPriceLabel();
	}
	
	void SetPriceLabel()
	{
		PurchasableItem item = Unibiller.GetPurchasableItemById(itemID);
		_label = this.GetComponent<TextMesh>();
		
		_label.text = item.localizedPriceString;
		
		// While IAP is not enabled, the label is refreshed every Update until a pass runs with IAP
		// enabled.
		if(!GameStartUp.IAP_ENABLED) _waitingForInit = true;
		else _waitingForInit = false;

	}
}
