#!/usr/bin/env python3
# Points the callers of start-path classes at the one name each member has (MainManager, CommonGUIControl and
# its MessageBox, Definitions, Preference): a message box kind of any name is the box at TOP_CENTER, the nested
# MainManager game modes are the global GameMode, model and weapon makers are GenerateCharacter/CreateWeaponObject.
# Idempotent; re-run after a merge that brought a caller line back. Usage: python3 tools/start_callers.py 002_A/src
import re, sys, glob, os
OWN = {'MainManager.cs', 'CommonGUIControl.cs', 'Definitions.cs', 'Preference.cs', 'CONSTANTS.cs'}
MB = r'CommonGUIControl\s*\.\s*MessageBox\s*\.\s*'
BOX_KINDS = '''Ok_Only Ok OK OK_ONLY MB_YES MB_YESNO MSG_BOX_YES eOK eMore eLODING Loading PROGRESS DEFAULT NONE INFORMATION
Upper AMOUNT_FULL_TYPE_0 BATTLE_INVENTORY_SHORTAGE BG_CLICK_CLOSE BTN_CLOSE_CLOSE INVENTORY_SELL LACK_OF_GOLD_ERROR
NOT_SHOW_PARTY_BY_BUFF PRODUCE_SELECT PVP_BATTLE_TOP TIME_LIMITED'''.split()
RULES = [
    (re.compile(MB + r'CANCEL\s*\|\s*' + MB + r'LEFT_BUTTON'), 'CommonGUIControl.MessageBox.TOP_CENTER'),
    (re.compile(MB + r'(?:MessageBoxType|MessageType|EMode|TYPE|Type)\s*\.\s*\w+'), 'CommonGUIControl.MessageBox.TOP_CENTER'),
    (re.compile(MB + r'(?:' + '|'.join(BOX_KINDS) + r')\b'), 'CommonGUIControl.MessageBox.TOP_CENTER'),
    (re.compile(r'MainManager\s*\.\s*(?:GameMode|GAMEMODE)\s*\.\s*'), 'GameMode.'),
    (re.compile(r'(MainManager\s*\.\s*Instance\s*\.\s*)GetMyPlayer\s*\(\s*\)'), r'\1stageObject.GetMyPlayer()'),
    (re.compile(r'\bmainMan\s*\.\s*ShowMessagePopupForJustText\s*\('), 'mainMan.GetCommonGUIControl().ShowMessagePopupForJustText('),
    (re.compile(r'MainManager\s*\.\s*(?:CreatePartnerModel|CreateGlobalPartnerObject|MakePartnerObject|ShowPartner3DObject|ClonePartnerIcon|GetPartnerCharacter)\s*\('), 'MainManager.GenerateCharacter('),
    (re.compile(r'MainManager\s*\.\s*MakeObject\s*\('), 'MainManager.CreateWeaponObject('),
]
EXTRA = [
    # Definitions: the clock in milliseconds and in seconds since 1970; a price's text; an item part's name.
    (re.compile(r'Definitions\s*\.\s*(?:CurrentTime|GetCurrentTime|GetCurrentTimeMillis|GetCurrentTimeStamp|GetCurrentUTCTime|getServerTime|GetUnixTimeStampCurrent|MilliSecondsLocal)\s*\('), 'Definitions.ElapsedMillisecondsFromEpochToNow('),
    (re.compile(r'Definitions\s*\.\s*(?:GetCurrentTimeToSecond|GetServerNowSeconds)\s*\('), 'Definitions.GetCurrentTimeInSecondUTC('),
    (re.compile(r'Definitions\s*\.\s*(?:GetCurrencyConvertedString|GetCurrencyTypeName|GetFormatCurrency|GetPriceString)\s*\('), 'Definitions.GetPriceText('),
    (re.compile(r'Definitions\s*\.\s*(?:GetPartName|GetItemPartName|ItemPartName)\s*\('), 'Definitions.PartToString('),
]
def main(src):
    total = 0
    for f in sorted(glob.glob(os.path.join(src, '*.cs'))):
        if os.path.basename(f) in OWN:
            continue
        s = open(f, encoding='utf-8', newline='').read()
        t = s
        for pat, rep in RULES + EXTRA:
            t = pat.sub(rep, t)
        if t != s:
            n = sum(1 for a, b in zip(s.split('\n'), t.split('\n')) if a != b)
            total += n
            open(f, 'w', encoding='utf-8', newline='').write(t)
            print(f'{os.path.basename(f)}: {n} lines')
    print('lines changed:', total)
if __name__ == '__main__':
    main(sys.argv[1])
