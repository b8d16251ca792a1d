/*
 * Parses comma-separated tables from text assets into GameDB's lookup dictionaries: dialogue lines
 * grouped by scene, plus the plasma fusion, doctor and item tables. Each table is loaded through
 * ResourceManager and split into rows on '\r'. Its first row sets the column count in the shared
 * split_for_size field, which each later table overwrites before its own rows are checked against
 * it. Fusion and doctor rows get a MaxLevel from GetMaxLevel, which follows NextID chains and so
 * needs the whole table loaded first. Item rows need the doctor table already filled, because each
 * item is matched to doctors by looking one up by ID.
 */
using System;
using System.Collections.Generic;
using UtilityExtension;
using UnityEngine;

/*
 * 게임 로직 정보 DB 클래스
 */
public partial class GameDB : AbstractSingleton<GameDB>
{
    /// <summary>
    /// Rebuilds _tDialog from the talk script, mapping each scene number to its lines.
    /// </summary>
    void LoadTalk()
    {
        _tDialog.Clear();

        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_TALK, typeof(TextAsset)) as TextAsset;
        // Rows are split on carriage return only, so a '\n' that follows one stays at the start of
        // the next row's first field.
        string[] split = textAsset.text.Split('\r');

        // The header row is read only for its column count.
        split_for_size = split[0].Split(',');
        //파싱
        for (int i = 1; i < split.Length; i += 1)
        {
            string[] split2 = split[i].Split(',');
            // Rows with fewer fields than the header, such as a blank row, are skipped; extra
            // fields are allowed and ignored.
            if (split2.Length <= split_for_size.Length - 1)
            {
                continue;
            }

            int n = 0;
            STalkText tThis = new STalkText();
            tThis.ID = split2[n++].ToInt();
            tThis.Scene = split2[n++].ToInt();
            tThis.DoctorPosition = split2[n++].ToInt();
            tThis.SceneType = split2[n++].ToInt();
            tThis.Narrator = split2[n++].ToInt();
            tThis.TextID = split2[n++].ToInt();
            tThis.NextID = split2[n++].ToInt();
            tThis.Auto = split2[n++].ToInt();
            // The stored time is 0.02 times the column value, so 50 gives 1.0.
            tThis.time = split2[n++].ToInt() * 0.02f;

            List<STalkText> list;
            // Lines are appended per scene in file order, so each scene's list keeps the script's
            // sequence.
            if (!_tDialog.TryGetValue(tThis.Scene, out list))
            {
                list = new List<STalkText>();
                _tDialog[tThis.Scene] = list;
            }
            list.Add(tThis);

        }

        UnloadScriptAsset( textAsset );
    }

    /// <summary>
    /// Fills the fusion table, then the doctor table, then attaches item lists to doctors; the
    /// stages must run in this order because later ones read dictionaries built earlier.
    /// </summary>
    void LoadPlasma_Fusion()
    {
        _tPlasma_Fusion.Clear();
        _tPlasma_Doctor.Clear();

        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PLASMA_FUSION, typeof(TextAsset)) as TextAsset;
        string[] split = textAsset.text.Split('\r');

        split_for_size = split[0].Split(',');

        //파싱
        int pebNeed = 0;
        for (int i = 1; i < split.Length; i += 1)
        {
            string[] split2 = split[i].Split(',');
            if (split2.Length <= split_for_size.Length - 1)
            {
                continue;
            }

            int n = 0;
            Plasma_Fusion tThis = new Plasma_Fusion();
            tThis.ID = split2[n++].ToInt();
            // The building number column is read to move the index past it but is not stored.
            string buildingnumber = split2[n++];
            tThis.Resource = split2[n++];
            tThis.P_Level = split2[n++].ToInt();
            tThis.Req_Level = split2[n++].ToInt();
            tThis.Req_PEB = split2[n++].ToInt();
            tThis.Req_Cash = split2[n++].ToInt();
            tThis.NextID = split2[n++].ToInt();
            tThis.icon = split2[n++];
            
            tThis.MaxLevel = tThis.P_Level;
            // Total_Prev_PEB is the sum of Req_PEB over all earlier rows in file order: rows with
            // Req_PEB 10, 20, 30 get 0, 10, 30.
            tThis.Total_Prev_PEB = pebNeed;
            pebNeed += tThis.Req_PEB;
            // Add throws ArgumentException on a repeated ID, here and for doctors below.
            _tPlasma_Fusion.Add(tThis.ID, tThis);
        }

        UnloadScriptAsset( textAsset );

        //calculate maxlevel

        var keys = new Dictionary<int, Plasma_Fusion>(_tPlasma_Fusion);
        // The loop runs over a copy because writing to _tPlasma_Fusion while enumerating it would
        // throw. Each value is written back after MaxLevel is set.
        foreach (KeyValuePair<int, Plasma_Fusion> pair in keys)
        {
            Plasma_Fusion tThis = pair.Value;
            tThis.MaxLevel = GetMaxLevel(tThis);
            _tPlasma_Fusion[pair.Key] = tThis;
        }

        //doctor
        textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PLASMA_DOCTOR, typeof(TextAsset)) as TextAsset;
        split = textAsset.text.Split('\r');
        split_for_size = split[0].Split(',');

        //파싱
        for (int i = 1; i < split.Length; i += 1)
        {
            string[] split2 = split[i].Split(',');
            if (split2.Length <= split_for_size.Length - 1)
            {
                continue;
            }

            int n = 0;
            Plasma_Doctor tThis = new Plasma_Doctor();
            tThis.ID = split2[n++].ToInt();
            // The item column is only stepped over; items are attached later from the item table.
            int itemIndex = n; n++;
            tThis.textID = split2[n++].ToInt();
            tThis.Resource = split2[n++];
            tThis.Position = split2[n++].ToInt();
            tThis.D_Level = split2[n++].ToInt();
            tThis.P_Level = split2[n++].ToInt();
            tThis.Req_PEB = split2[n++].ToInt();
            tThis.NextID = split2[n++].ToInt();
            tThis.DoctorDescID = split2[n++].ToInt();
            tThis.MaxLevel = tThis.D_Level;
            tThis.RewardType = (byte)split2[n++].ToInt();
            tThis.RewardCooltime = split2[n++].ToInt();
            tThis.RewardItemid = split2[n++].ToInt();
            tThis.RewardValue = split2[n++].ToInt();
            // Idle action times (seconds) and the resource of an upgraded doctor; rows without
            // these columns read 0 and no resource.
            tThis.ActionMinTime = toInt(split2, n++);
            tThis.ActionMaxTime = toInt(split2, n++);
            tThis.ActionLookChaiMinTime = toInt(split2, n++);
            tThis.ActionLookChaiMaxTime = toInt(split2, n++);
            tThis.NewResource = toStr(split2, n++);
            _tPlasma_Doctor.Add(tThis.ID, tThis);

        }

        UnloadScriptAsset( textAsset );

        //calculate maxlevel

        var keys2 = new Dictionary<int, Plasma_Doctor>(_tPlasma_Doctor);
        // The loop runs over a copy, since writing _tPlasma_Doctor during enumeration throws.
        foreach (KeyValuePair<int, Plasma_Doctor> pair in keys2)
        {
            Plasma_Doctor tThis = pair.Value;
            tThis.MaxLevel = GetMaxLevel(tThis);
            _tPlasma_Doctor[pair.Key] = tThis;
        }


        // Collects item lists keyed by doctor ID before they are written onto the doctors.
        Dictionary<int, List<Plasma_Item>> tempdict = new Dictionary<int, List<Plasma_Item>>();

        textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PLASMA_ITEM, typeof(TextAsset)) as TextAsset;
        split = textAsset.text.Split('\r');
        split_for_size = split[0].Split(',');

        //파싱
        for (int i = 1; i < split.Length; i += 1)
        {
            string[] split2 = split[i].Split(',');
            if (split2.Length <= split_for_size.Length - 1)
            {
                continue;
            }

            int n = 0;


            int itemListid = split2[n++].ToInt();

            Plasma_Item tThis = new Plasma_Item();
            tThis.ListID = itemListid;
            // This column is used as a doctor ID: it selects the doctor whose Position and D_Level
            // decide which doctors get the item, and an ID missing from _tPlasma_Doctor throws
            // KeyNotFoundException.
            int itemPosition = split2[n++].ToInt();
            string icon = split2[n++];
            int itemDoctor = split2[n++].ToInt();

            tThis.Item_ID = split2[n++].ToInt();
            tThis.Item_Value = split2[n++].ToInt();
            tThis.I_PriceType = split2[n++].ToInt();
            tThis.I_Price = split2[n++].ToInt();

            tThis.D_Level = itemDoctor;
            tThis.ItemDescID = split2[n++].ToInt();

            Plasma_Doctor itemDoc = _tPlasma_Doctor[itemPosition];
            foreach (KeyValuePair<int, Plasma_Doctor> pair in _tPlasma_Doctor)
            {
                if (pair.Value.Position != itemDoc.Position)
                    continue;

                // Doctors at the same position from one level below the selected doctor upward get
                // the item, with canMake true only at or above its level. For a level-3 doctor,
                // level 1 is skipped, level 2 gets canMake false, and levels 3 and 4 get true.
                if (pair.Value.D_Level + 1 < itemDoc.D_Level)
                    continue;

                List<Plasma_Item> eachitemList;
                Plasma_Item copyitem = tThis;
                copyitem.canMake = pair.Value.D_Level >= itemDoc.D_Level;
                if (tempdict.TryGetValue(pair.Key, out eachitemList))
                {
                    eachitemList.Add(copyitem);
                }
                else
                {
                    eachitemList = new List<Plasma_Item>();
                    eachitemList.Add(copyitem);
                    tempdict[pair.Key] = eachitemList;
                }
            }
        }

        UnloadScriptAsset( textAsset );

        var keys3 = new Dictionary<int, Plasma_Doctor>(_tPlasma_Doctor);
        // Only doctors that received items are rewritten; the rest are left as they were.
        foreach (KeyValuePair<int, Plasma_Doctor> pair in keys3)
        {
            List<Plasma_Item> eachitemList;
            if (tempdict.TryGetValue(pair.Key, out eachitemList))
            {
                Plasma_Doctor tThis = pair.Value;
                tThis.itemList = new List<Plasma_Item>(eachitemList);
                // itemList drops entries whose Item_ID is above 9, while itemListForTutorial keeps
                // every entry and is the same list object held in tempdict.
                tThis.itemList.RemoveAll(v => { return v.Item_ID > 9; });
                tThis.itemListForTutorial = eachitemList;
                _tPlasma_Doctor[pair.Key] = tThis;
            }
        }
    }
    /// <summary>
    /// Follows NextID links until one is 0 and returns that last row's P_Level, so every row in a
    /// chain 1-&gt;2-&gt;3 gets row 3's level; a NextID that is not a loaded ID throws
    /// KeyNotFoundException.
    /// </summary>
    int GetMaxLevel(Plasma_Fusion tThis)
    {
        if (tThis.NextID == 0)
        {
            return tThis.P_Level;
        }
        else
        {
            return GetMaxLevel(_tPlasma_Fusion[tThis.NextID]);
        }
    }
    /// <summary>
    /// Walks the doctor rows the same way, returning the D_Level of the last row in the chain.
    /// </summary>
    int GetMaxLevel(Plasma_Doctor tThis)
    {
        if (tThis.NextID == 0)
        {
            return tThis.D_Level;
        }
        else
        {
            return GetMaxLevel(_tPlasma_Doctor[tThis.NextID]);
        }
    }
}
