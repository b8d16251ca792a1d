#!/usr/bin/env python3
# Points the callers of the GameDB look-ups at the one member each: a text by id at GetText(int), an
# id-and-out look-up at the GetData overloads, and the enchant/other-data aliases at their full names.
# Only calls on GameDB.Instance / AbstractSingleton<GameDB>.Instance are changed; a text looked up by a
# string key is left as it stands. Usage: python3 tools/gamedb_callers.py 002_A/src
import re, sys, os, glob
TEXT = set('''GetStringTable GetString GetLocalizedString GetStringItemData Localize GetLocalString Text GetMassage GetWordText GetUIText getText
GetLocalizedText GetGameText GetLocalizedStringFromID GetGameString GetTipText GetMessage GetLocaleString getLocaleString GetLocalText GetItemText
GetServerText GetUIString GetWord GetTranslation GetLanguageText GetMessageText GetDescData GetTextName GetTitleText GetContentsString
GetStringData GetStringData2 GetTextFromUiTextTable LocalToStr GetClearText GetErrorString GetNoticeJustString GetMapsStageText'''.split())
DATA = set('''GetItemData GetItem GetItems GetItemsInfo TryGetItem GetItemDB TryGetData TryGetItemData TryGetItems TryGetItemsData tryGetItem FindItem
Find_Items GetItemDataByItemID GetItemInfoById GetItemDataFromID GetItemTable GetItemInfo GetItemItems FindStaticItemData GetItemsRecordSafe
GetSkillData GetSkills GetSkillInfo GetSkillInfoAt TryGetSkill GetSkill TryGetSkillDataByID TryGetSkillData GetSkillDBData
GetPCStatus GetPCUseInfoOfPCStatusInfo GetPC_Status GetPCStatusNoAlloc GetPCInfo GetPCData GetCharacterStatus TryGetPCStatus TryGetPC_StatusData
TryGetPCStats FindPC_Status Find_PC_Status GetPCStatusRecord GetPCStatusDB GetPlayerStatus GetStatusInfo GetPartnerStatus SearchPC_Status
TryGetMap TryGetMapData GetMaps GetMapData GetMap GetMapsInfo GetMapInfo GetGameMapData InMaps TryGetMapsStat GetMapsNoAlloc
GetPlasmaDoctor GetPlasmaDoctorData TryGetPlasmaDoctorData TryGetPlasmaDoctor TryGetPlasma_Doctor GetPlasmaDoctorInfo GetPlasmaDoctorNoAlloc GetDoctorData FindDoctor
GetPlasmaFusion TryGetPlasmaFusion TryPlasmaFusion GetPlasmaFusionData
GetShopData TryGetShopData FindShopData GetMissionData GetDungeonUnlimitedData GetMobs FindMob GetMobsRecord GetMobsBattleRecord
TryGetPropsData GetItemOption GetItemOptionData GetItemOptionInfo GetItemOptionRecord GetTableItemOption
GetCharacterResource FindCharacterResource TryGetStructData GetAppearancePart GetPCEXP GetCombineDataRecord FindData
GetClassInfo GetWeaponInfo GetSkillMainInfo GetIngameDoctorInfo'''.split())
OTHER = {'GetItemEnchant':'GetItemEnchantData','GetPartnerEnchant':'GetEqpEnchantItemData','GetResourceTable':'GetOtherData','GetMetaData':'GetOtherData','GetGameData':'GetOtherData','GetConstInfo':'GetOtherData','GetDoctorTalkId':'GetNextScene','GetGlobalConfig':'GetOtherData'}
recv = r'((?:AbstractSingleton\s*<\s*GameDB\s*>|GameDB)\s*\.\s*Instance\s*\.\s*)'
pat = re.compile(recv + r'([A-Za-z_]\w*)(\s*)(<[^<>()]*>)?(\s*)\(')
def args_of(s, i):
    # s[i] == '(' ; return index of matching ')' and the top-level args
    depth=0; j=i; args=[]; start=i+1; instr=None
    while j < len(s):
        c=s[j]
        if instr:
            if c=='\\': j+=2; continue
            if c==instr: instr=None
        elif c in '"\'': instr=c
        elif c in '([{': depth+=1
        elif c in ')]}':
            depth-=1
            if depth==0:
                args.append(s[start:j]); return j, args
        elif c==',' and depth==1:
            args.append(s[start:j]); start=j+1
        j+=1
    return None, None
total={}
for f in sorted(glob.glob(sys.argv[1]+'/*.cs')):
    s=open(f, encoding='utf-8').read(); out=[]; pos=0; changed=False
    for m in pat.finditer(s):
        name=m.group(2); open_i=m.end()-1
        end, args = args_of(s, open_i)
        if end is None: continue
        new=None
        if name in TEXT and len(args)==1 and args[0].strip() and not args[0].strip().startswith('"'):
            new='GetText'
        elif name in DATA and len(args)>=2 and args[1].strip().startswith('out '):
            new='GetData'
        elif name in OTHER:
            new=OTHER[name]
        if new and new!=name or (new=='GetData' and m.group(4)):
            out.append(s[pos:m.start()]); out.append(m.group(1)+new+m.group(5)+'(' ); pos=m.end(); changed=True
            total[name]=total.get(name,0)+1
    if changed:
        out.append(s[pos:]); open(f,'w',encoding='utf-8').write(''.join(out))
for k,v in sorted(total.items(), key=lambda x:-x[1]): print(v, k)
