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

	// One item record per slot of a visit reply; a type byte of INVALID_ITEM_TYPE ends the records.
	public const int CHAR_COMMON_BUFFER_SIZE = 1;
	public const byte INVALID_ITEM_TYPE = byte.MaxValue;

	// The slot of the item a new character starts with.
	public static class SLOT
	{
		public const byte CHARACTER = 0;
	}

	// The entry of each option array that an upgrade writes.
	public enum PART_OPTION_TYPE : byte
	{
		UPGRADE = 1,
	}

	/// <summary>
	/// Brings the part option arrays to MAX_PARTS entries (a smelt result holds one), keeping what
	/// they hold, so every option entry can be written.
	/// </summary>
	public void ParsePartOption1()
	{
		if (part_option1_id.Length < MAX_PARTS) System.Array.Resize(ref part_option1_id, MAX_PARTS);
		if (part_option2_id.Length < MAX_PARTS) System.Array.Resize(ref part_option2_id, MAX_PARTS);
		if (part_option3_id.Length < MAX_PARTS) System.Array.Resize(ref part_option3_id, MAX_PARTS);
		if (part_id.Length < MAX_PARTS) System.Array.Resize(ref part_id, MAX_PARTS);
	}

	public void ReduceStackByOne()
	{
		count -= 1;
	}

	/// <summary>
	/// Empties the record and keeps it in its slot, as an empty slot of the inventory.
	/// </summary>
	public void MarkToDelete()
	{
		Init(false);
	}

	/// <summary>
	/// A pet item, whose name is shown with the pet caption when it is picked up.
	/// </summary>
	public bool ispet;
}
