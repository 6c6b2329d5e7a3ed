/*
 * On click, disables DLC unlock effects, then restores store transactions.
 */
using UnityEngine;

public class RestorePurchaseButton : ButtonBase {

	protected override void _OnClick ()
	{
		Messenger.Invoke ("DisableDLCCompletionLogic");
		Unibiller.restoreTransactions();
	}
}
