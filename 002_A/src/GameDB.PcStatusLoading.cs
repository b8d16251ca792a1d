/*
 * Builds the player-character status table, the partner enchant table and the player experience
 * table from tab-like delimited text assets loaded through ResourceManager. Each loader clears its
 * target collection first, splits the asset into lines, stores the header line's cells in the
 * shared words field, then parses data rows positionally with a running idx cursor before
 * unloading the asset. LoadPC_Status fills two tables in sequence and also records one class-name
 * ID per class.
 */
using UnityEngine;
using LitJson;
using System;
public partial class GameDB : AbstractSingleton<GameDB>
{
    private void LoadPC_Status()
    {
        // Status data is rebuilt from scratch, so both lookups are emptied before any row is
        // added.
        ReleaseByteArray();
        _tPC_Status.Clear();
        dicClassNameIndexID.Clear();
        
        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PC_STATUS, typeof(TextAsset), true) as TextAsset;
        
        string[] sentences = textAsset.text.Split('\n');
        words = sentences[0].Split(CHAR_MARKER);
        
        // Only every other line is parsed (1, 3, 5, ...), so data rows must sit on odd line
        // indices; the partner enchant loop below reads every line instead.
        for (int i = 1; i < sentences.Length; i += 2)
        {
            string[] fields = sentences[i].Split(CHAR_MARKER);
            // Rows yielding at most one cell, such as blank trailing lines, are skipped; any other
            // row must hold every column, or indexing or int.Parse throws and aborts loading.
            if (fields.Length <= 1)
                continue;

            // Fields are read strictly in column order through idx, so inserting or reordering a
            // column in the asset requires the same change here.
            int idx = 0;
            PC_Status info = new PC_Status();

            info.ID = int.Parse(fields[idx++]);
            info.Class = int.Parse(fields[idx++]);
            info.ClassNameID = int.Parse(fields[idx++]);
            info.ClassDescID = int.Parse(fields[idx++]);
            info.Resource = fields[idx++];
            info.ResourceForCreation = fields[idx++];
            
            info.DefaultWeaponID = int.Parse(fields[idx++]);
            info.PartnerDescID = int.Parse(fields[idx++]);
            info.PartnerIconID = fields[idx++];
            
            // loop
            info.ActiveSkills = null;
            // Eight fixed skill cells are trimmed after the last nonzero one while keeping
            // interior zeros: cells 3,0,5,0,0,0,0,0 set lastSkill to 3 and give ActiveSkills
            // {3,0,5}; all zeros leave it null.
            int totalNumSkill = 8;
            int[] tmp = new int[totalNumSkill];
            int lastSkill = 0;
            for (int s = 0; s < totalNumSkill; s++)
            {
                tmp[s] = int.Parse(fields[idx++]);
                if (tmp[s] != 0) lastSkill = s + 1;
            }
            if (lastSkill > 0)
            {
                info.ActiveSkills = new int[lastSkill];
                for (int s = 0; s < lastSkill; s++)
                {
                    info.ActiveSkills[s] = tmp[s];
                }
            }
            info.PassiveSkills = null;
            // The five passive skill cells use the same trimming rule, so PassiveSkills is null
            // when every cell is zero.
            totalNumSkill = 5;
            tmp = new int[totalNumSkill];
            lastSkill = 0;
            for (int s = 0; s < totalNumSkill; s++)
            {
                tmp[s] = int.Parse(fields[idx++]);
                if (tmp[s] != 0) lastSkill = s + 1;
            }
            if (lastSkill > 0)
            {
                info.PassiveSkills = new int[lastSkill];
                for (int s = 0; s < lastSkill; s++)
                {
                    info.PassiveSkills[s] = tmp[s];
                }
            }

            string en = fields[idx++];
            info.NameID = int.Parse(fields[idx++]);
            info.Grade = int.Parse(fields[idx++]);
            
            info.BASE_Attack = float.Parse(fields[idx++]);
            info.BASE_Attack_Slv = float.Parse(fields[idx++]);
            info.BASE_Defence = float.Parse(fields[idx++]);
            info.BASE_Defence_Slv = float.Parse(fields[idx++]);
            // Attack speed, movement speed and attack radius values and their per-level companions
            // are multiplied by 100 on load, so 1.25 in the asset is stored as 125.
            info.BASE_AttackSPD = float.Parse(fields[idx++]) * 100f;
            info.BASE_AttackSPD_Slv = float.Parse(fields[idx++]) * 100f;
            info.BASE_SPD = float.Parse(fields[idx++]) * 100f;
            info.BASE_SPD_Slv = float.Parse(fields[idx++]) * 100f;
            info.BASE_AttackRadius = float.Parse(fields[idx++]) * 100f;
            info.BASE_AttackRadius_Slv = float.Parse(fields[idx++]) * 100f;
            info.BASE_MHP = int.Parse(fields[idx++]);
            info.BASE_MHP_Slv = int.Parse(fields[idx++]);
            
            info.BASE_Critical = float.Parse(fields[idx++]);
            info.BASE_Critical_Slv = float.Parse(fields[idx++]);
            info.BASE_AntiCritical = float.Parse(fields[idx++]);
            info.BASE_AntiCritical_Slv = float.Parse(fields[idx++]);
            info.BASE_Hit = float.Parse(fields[idx++]);
            info.BASE_Hit_Slv = float.Parse(fields[idx++]);
            info.BASE_Evade = float.Parse(fields[idx++]);
            info.BASE_Evade_Slv = float.Parse(fields[idx++]);
            info.Trans_Price_PEB = int.Parse(fields[idx++]);
            // Both time columns are multiplied by 3600, so a value of 1.5 is stored as 5400.
            info.Trans_Time = float.Parse(fields[idx++]) * 3600f;
            
            info.Partner_AP = int.Parse(fields[idx++]);
            info.Refresh_Time = float.Parse(fields[idx++]) * 3600f;
            info.Refresh_Cash = int.Parse(fields[idx++]);
            info.Trans_Cash = int.Parse(fields[idx++]);
            info.Partner_MaxSkillLv = int.Parse(fields[idx++]);
            info.PartnerMaxLevel = int.Parse(fields[idx++]);
            info.NextID = int.Parse(fields[idx++]);

            info.NeedPEB = int.Parse(fields[idx++]);
            info.NeedGEM = int.Parse(fields[idx++]);

            _tPC_Status.Add(info.ID, info);
            // The first row seen for a class decides its name ID; later rows of the same class do
            // not overwrite it.
            if (!dicClassNameIndexID.ContainsKey(info.Class))
            {
                dicClassNameIndexID[info.Class] = info.ClassNameID;
            }
        }
        UnloadScriptAsset(textAsset);

        // Partner enchant rows are keyed by ID and carry the PEB and GEM costs plus the experience
        // fields.
        _tPartnerEnchant.Clear();

        TextAsset textAsset2 = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PARTNER_ENCHANT, typeof(TextAsset), true) as TextAsset;
        string[] sentences2 = textAsset2.text.Split('\n');
        words = sentences2[0].Split(CHAR_MARKER);

        for (int i = 1; i < sentences2.Length; i++)
        {
            string[] fields = sentences2[i].Split(CHAR_MARKER);
            if (fields.Length <= 1)
                continue;

            int idx = 0;
            Partner_Enchant info = new Partner_Enchant();

            info.ID = int.Parse(fields[idx++]);
            info.Enchant_PEB = int.Parse(fields[idx++]);
            info.Enchant_GEM = int.Parse(fields[idx++]);
            info.ExpRate = int.Parse(fields[idx++]);
            info.BaseExp = int.Parse(fields[idx++]);

            _tPartnerEnchant.Add(info.ID, info);
        }
        UnloadScriptAsset(textAsset2);
    }

    private void LoadPC_EXP()
    {
        _tPC_Exp.Clear();

        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PC_EXP, typeof(TextAsset), true) as TextAsset;
        string[] sentences = textAsset.text.Split('\n');
        words = sentences[0].Split(CHAR_MARKER);

        // Experience rows follow the same every-other-line layout as the status asset, with three
        // integer columns per row.
        for (int i = 1; i < sentences.Length; i += 2)
        {
            string[] fields = sentences[i].Split(CHAR_MARKER);
            if (fields.Length <= 1)
                continue;
            int idx = 0;
            PC_Exp info = new PC_Exp();
            info.ID = int.Parse(fields[idx++]);
            info.GainExp = int.Parse(fields[idx++]);
            info.PartnerGainExp = int.Parse(fields[idx++]);

            _tPC_Exp.Add(info.ID, info);
        }

        UnloadScriptAsset(textAsset);
    }
}
