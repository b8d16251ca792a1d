/*
 * Shows one mounted part in an item slot: part ID 0 shows an empty slot with the apply button
 * visible, and any other ID shows that part's database entry with the button hidden.
 */
using UnityEngine;


public class WPMountedPartSlot : MonoBehaviour {
	public CommonUIItemSlot	itemSlot;
	public GameObject		applyButton;
	
	public int[]			partOptionIDs;
	public int				initPartID = 0;
	public int				selectedPartID = 0;
	
	void Awake () {
		InitPart(0);
	}
	
	/// <summary>
	/// Sets both the initial and the selected part to partID; if a nonzero ID has no database
	/// entry, the slot keeps its previous look.
	/// </summary>
	public void InitPart(int partID, int[] optionIDs = null)
	{
		initPartID = partID;
		partOptionIDs = optionIDs;
		selectedPartID = initPartID;
		
		if (0 == partID) {
			itemSlot.SetEmptyItemSlot(true, true, string.Empty);
			applyButton.SetActive(true);
			
			return;
		}
		
		GameDB.Items itemInfo;
		if (AbstractSingleton<GameDB>.Instance.GetData(partID, out itemInfo)) {
			itemSlot.SetItemSlot(itemInfo, false, 0, true, true, false, false, false); 
		}
		
		applyButton.SetActive(false);
	}
	
	public void TouchApplyButton(GameObject sender) {
		Debug.Log("Remove part");
	}
}
