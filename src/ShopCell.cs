using UnityEngine;

/// <summary>
/// A shop cell that deactivates itself and shows the shop UI when entered.
/// </summary>
public class ShopCell : GridCell 
{
	public ShopCell()
	{
		type = "shop";
	}

	public override void doCellAction ()
	{
		cellActive = false;
		Object.FindObjectOfType<ShopUI>().visible = true;
	}
}
