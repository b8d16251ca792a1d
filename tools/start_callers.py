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
    (re.compile(r'\bMainManager\s*\.\s*GoToLobby\s*\(\s*\)'), 'MainManager.Instance.LoadLobbyScene(true)'),
    (re.compile(r'Definitions\s*\.\s*GetFirstCharacter\s*\('), 'MainManager.GenerateCharacter('),
]
EXTRA = [
    # Definitions: the clock in milliseconds and in seconds since 1970; a price's text; an item part's name.
    (re.compile(r'Definitions\s*\.\s*(?:CurrentTime|GetCurrentTime|GetCurrentTimeMillis|GetCurrentTimeStamp|GetCurrentUTCTime|getServerTime|GetUnixTimeStampCurrent|MilliSecondsLocal)\s*\('), 'Definitions.ElapsedMillisecondsFromEpochToNow('),
    (re.compile(r'Definitions\s*\.\s*(?:GetCurrentTimeToSecond|GetServerNowSeconds)\s*\('), 'Definitions.GetCurrentTimeInSecondUTC('),
    (re.compile(r'Definitions\s*\.\s*(?:GetCurrencyConvertedString|GetCurrencyTypeName|GetFormatCurrency|GetPriceString)\s*\('), 'Definitions.GetPriceText('),
    # CommonGUIControl: the guide point made at a transform, the mask rect, the list popup, the shop, the notice,
    # another player's info, the guide effect and the dim layer under the names their callers use.
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)(?:AddBalloonMessageImage|CreateArrow|GetBlockIconSuperimposeRoot|GetContourTarget|MakeBlinkMark|makeEffectTargetAnyUIWithoutTween|ShowFingerGuide_UnderArrow|ShowGuide|ShowNewCommonEffectNGUI|ShowPlasmaCapsule|ShowTutorialReadyFingerGuideEffect|GetTutorialHandControl)\s*\('), r'\1ShowGuidePoint('),
    (re.compile(r'\bGetFingerManager\s*\(\s*\)(\s*)\.(\s*)CreateFinger\s*\('), r'GetCommonGUIControl()\1.\2ShowGuidePoint('),
    (re.compile(r'\bGetAnimationCache\s*\(\s*\)\s*\.\s*CreateItemLinght\s*\('), 'GetCommonGUIControl().ShowGuidePoint('),
    (re.compile(r'\bGetValue\s*\(\s*\)\s*\.\s*GetInfomationButton\s*\('), 'GetCommonGUIControl().ShowGuidePoint('),
    (re.compile(r'\bGetBriefingEvent\s*\(\s*\)\s*\.\s*SetAchievementResult\s*\('), 'GetCommonGUIControl().ShowNewAchievement('),
    (re.compile(r'\bsmChain\s*\.\s*StartChain\s*\('), 'GetCommonGUIControl().ShowGuidePoint('),
    (re.compile(r'\btutorialHightlightUI\s*\.\s*CreateTutorialPopup\s*\('), 'GetCommonGUIControl().ShowGuidePoint('),
    (re.compile(r'\btutorialHightlightUI\s*\.\s*SetTutorialHighlightUI\s*\('), 'GetCommonGUIControl().SetMaskRect('),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)GetTouchGuide\s*\(\s*\)'), r'\1GetCommonUIIntroDialogue()'),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)(?:SetMaskVectorPosition|ShowCommonEffectNGUI)\s*\('), r'\1SetMaskRect('),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)IsMaskLayerShown\s*\(\s*\)'), r'\1IsShown(CommonGUIControl.FLAG_MASK_RECT)'),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)(?:CreatePartnerDictionaryPopup|ShowPartnerDetailPopup|ShowShopPackagePopup)(\s*\()'), r'\1ShowItemOrPartnerListUI\2'),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)ShowShopUI\s*\('), r'\1ShowCommonShopUI('),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)Show\s*\('), r'\1ShowNotice('),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)(?:ShowUserInfo|GetOtherUserInfo|RequestCharacterInfo)\s*\('), r'\1ShowFriendInfoUI('),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)ShowDetailUIItemEnchant\s*\('), r'\1ShowGuideEffect('),
    (re.compile(r'(GetCommonGUIControl\s*\(\s*\)\s*\.\s*)ShowBlockLayer\s*\('), r'\1FadeDimLayer('),
    # Preference: the one-time flags, the guide flag, the sale-popup timers and the end times under their names.
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*(?:IsNotShown|IsFirstVisit)\s*\('), '!Preference.readOnetime('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*(?:SetShown|SetVisited)\s*\('), 'Preference.completeOnetime('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*GetBoolPref\s*\('), 'Preference.readOnetime('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*IsGuideAlertPending\s*\('), 'Preference.readGuideComand('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*IsFirstEnterPartnerCommandCenterGuideTalk\s*\('), '!Preference.readPartnerCommandCenter('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*SaveFirstEnterPartnerCommandCenterGuideTalk\s*\('), 'Preference.completePartnerCommandCenter('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*SetArenaEndTime\s*\('), 'Preference.readArenaEndTime('),
    (re.compile(r'(?<!\.)\bPreference\s*\.\s*SetDungeonEndTime\s*\('), 'Preference.readDungeonUnlimitedTime('),
    (re.compile(r'(Preference\s*>\s*\.\s*Instance\s*\.\s*)ShowLimitedProductPopupAgain\s*\('), r'\1isTimeLimited_i('),
    (re.compile(r'(Preference\s*>\s*\.\s*Instance\s*\.\s*)IsPackageProductPopupShowTimeOut\s*\('), r'\1isSpecialPackage_i('),
    # Sound, Logger, OSFunctions and ResourceManager members under the names their callers use.
    (re.compile(r'(?<!\.)\bSound\s*\.\s*(?:CreateEffectSoundSource|GetAudioSource)\s*\('), 'Sound.CreateAudioSourceIfNotExists('),
    (re.compile(r'(Sound\s*>\s*\.\s*Instance\s*\.\s*)(?:GetCachedAudioClip|getSound)\s*\('), r'\1GetEffectSoundClip('),
    (re.compile(r'\b(L|logger)\s*\.\s*(?:DebugLog|Info)\s*\('), r'\1.DE_LOG('),
    (re.compile(r'\b(logger)\s*\.\s*LogError\s*\('), r'\1.LOG_ERROR('),
    (re.compile(r'(osFunctions\s*\.\s*)ShowAchievementUI\s*\('), r'\1ShowAchievements('),
    (re.compile(r'(osFunctions\s*\.\s*)DefaultSystemSNS\s*\('), r'\1ShareText('),
    (re.compile(r'(ResourceManager\s*>\s*\.\s*Instance\s*\.\s*)CheckAndLoadDownloadManifestText\s*\('), r'\1StartPatchInfoDownload('),
    (re.compile(r'\bProtocol\s*\.\s*Result\s*\.\s*OK\b'), 'Network.RESULT_OK'),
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
