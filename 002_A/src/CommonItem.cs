using System;

/// <summary>
/// Equipment item record exchanged with the server; the three part arrays always hold MAX_PARTS
/// entries, indexed in parallel.
/// </summary>
[Serializable]
public class CommonItem
{
	public const int MAX_PARTS = 3;

	public long		uuid;

	public byte		slot;

	public int		exp;

	public int		itemid;

	public short	count;

	public byte		rank;

	public int[]	part_id;

	public short[]	part_option1_id;

	public short[]	part_option2_id;

	public short[]	part_option3_id;

	public bool isNewItem;

	public bool isForTutorial;

	public CommonItem()
	{
		part_id	= new int[MAX_PARTS];
		part_option1_id = new short[MAX_PARTS];
		part_option2_id = new short[MAX_PARTS];
		part_option3_id = new short[MAX_PARTS];
		isNewItem	= false;
		
		// Arrays must exist before Init, which indexes them by part_id.Length.
		Init();
	}

	/// <summary>
	/// initAll false keeps uuid and slot, so the record stays in its slot.
	/// </summary>
	public void Init(bool initAll = true)
	{
		if (initAll)
		{
			uuid = 0;
			slot = (byte)0;
		}
		
		exp = 0;
		itemid = 0;
		count = 0;
		rank = 0;
		isForTutorial = false;
		
		for (int i = 0; i < part_id.Length ; i += 1)
		{
			part_id[i] = 0;
			part_option1_id[i] = 0;
			part_option2_id[i] = 0;
			part_option3_id[i] = 0;
		}
	}

	/// <summary>
	/// Unlike Init, leaves uuid, slot and isForTutorial untouched.
	/// </summary>
	public void InitForSmelt()
	{
		exp = 0;
		itemid = 0;
		count = 0;
		rank = 0;
		
		for (int i = 0; i < part_id.Length ; i += 1)
		{
			part_id[i] = 0;
			part_option1_id[i] = 0;
			part_option2_id[i] = 0;
			part_option3_id[i] = 0;
		}
	}

	/// <summary>
	/// Only an item whose first part id is zero counts as smeltable.
	/// </summary>
	public bool IsSmeltable()
	{
		return part_id[0] == 0;
	}

	/// <summary>
	/// Part id 1 gives index 0; an unselected part 0 gives -1.
	/// </summary>
	public int GetSelectedSmeltOptionIndex()
	{
		return part_id[0]-1;
	}
}
