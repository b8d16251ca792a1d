/*
 * Decides whether a talk scene from the game database is due at a given moment, such as after a
 * stage result, on stage entry, for a new partner or in the lobby. When one is due, it spawns a
 * fresh GameObject carrying a SceneDialogue that plays the talk through an attached TalkSystem.
 * The static Check methods get a scene ID from GameDB.GetNextScene, keyed by a map, doctor
 * position or class plus a scene type. They gate it with a shown-once record: three static
 * dictionaries that last for the process, or saved Preference flags. The Play methods store
 * context in instance fields, record the scene as shown, and start a coroutine that locks UI or
 * input, waits 0.2 s, runs the talk until TalkData.completed, then restores. The stage-entry chain
 * starts in StartNewByMap and steps through the private CheckStagePlayByMap2 overload, which the
 * stage-entry, partner-guide and command-center coroutines call again when they end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour lets each talk run as a coroutine on its own GameObject; the static
/// helpers make instances with AddComponent and then call one Play method on them.
/// </summary>
public class SceneDialogue : MonoBehaviour
{
    /// <summary>
    /// Keyed by doctor position and filled by Play; only key presence is tested, so the stored
    /// value does not matter. Being static and unsaved, it resets when the process restarts.
    /// </summary>
    private static Dictionary<int, bool> _shownPartnerTalk = new Dictionary<int, bool>();

    /// <summary>
    /// Keyed by partner class; filled by PlayForPartner and tested by CheckPlayByMapForPartner,
    /// lasting only for this process.
    /// </summary>
    private static Dictionary<int, bool> _shownPartnerTalkInMission = new Dictionary<int, bool>();

    /// <summary>
    /// Keyed by partner class; filled by PlayAfterForPartner and tested by
    /// CheckAfterPlayByMapForPartner, lasting only for this process.
    /// </summary>
    private static Dictionary<int, bool> _shownPartnerTalkAfterMission = new Dictionary<int, bool>();

    /// <summary>
    /// Set only by Play; kept for reference, and no shown method reads it back.
    /// </summary>
    public int doctorPosition;

    /// <summary>
    /// Set by PlayForPartner, PlayAfterForPartner and PlayPartnerGuide to the class whose talk is
    /// playing.
    /// </summary>
    public int partnerClassType;

    /// <summary>
    /// Set by StartNewByMap and PlayEnterStage. The chain step reads it to look up the next
    /// stage-entry talk, and PlayEnterStageBody compares it with specific maps for its follow-ups.
    /// </summary>
    public int mapID;

    /// <summary>
    /// Holds the caller's list itself, not a copy, so the RemoveAt calls in the chain step shrink
    /// the list the caller passed.
    /// </summary>
    private List<Player> _pendingPlayers;

    /// <summary>
    /// Added in Awake; every coroutine starts its talks on this same TalkSystem.
    /// </summary>
    private TalkSystem _talkSystem;

    /// <summary>
    /// May be null, for example on objects made by the lobby helpers; each coroutine tests it
    /// before toggling buttons.
    /// </summary>
    private InGameResultUIControl _resultUI;


    /// <summary>
    /// Plays the doctor talk tied to the map after mapID. Example: mapID's NextID has
    /// Plasma_Doctor_ID 7, whose Position is 3, and scene type 2 keyed by position 3 gives a scene.
    /// The talk then plays only if position 3 was not shown in this process and the player's doctor
    /// ID at position 3 is 0. r_position 0 accepts any position; r_position 4 with Position 3
    /// returns false.
    /// </summary>
    public static bool CheckPlayByMap(int mapID, InGameResultUIControl resultUI, int r_position = 0)
    {
        GameDB.Maps map;
        if (!AbstractSingleton<GameDB>.Instance.GetData(mapID, out map))
        {
            return false;
        }

        GameDB.Maps maps;
        // The talk belongs to the map that follows mapID, so a missing NextID row ends the check
        // with false.
        if (!AbstractSingleton<GameDB>.Instance.GetData(map.NextID, out maps))
        {
            return false;
        }

        if (maps.Plasma_Doctor_ID != 0)
        {
            GameDB.Plasma_Doctor plasma_Doctor;
            if (!AbstractSingleton<GameDB>.Instance.GetData(maps.Plasma_Doctor_ID, out plasma_Doctor))
            {
                return false;
            }

            if (r_position != 0 && r_position != plasma_Doctor.Position)
            {
                return false;
            }

            // The scene lookup uses the doctor's position, not the doctor ID, as its key.
            int num = AbstractSingleton<GameDB>.Instance.GetNextScene(plasma_Doctor.Position, 2);
            // A doctor already present at that position, reported as a non-zero doctor ID,
            // suppresses the talk, as does an earlier showing in this process.
            if (num != 0 && !_shownPartnerTalk.ContainsKey(plasma_Doctor.Position) &&
                Network.Instance.GetMyInfo().GetDoctorID(plasma_Doctor.Position) == 0)
            {
                // Play can be called right after AddComponent because Unity has already run Awake,
                // so _talkSystem exists.
                GameObject gameObject = new GameObject("CheckSceneDialogue");
                SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
                sceneDialogue.Play(plasma_Doctor.Position, resultUI, num);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike CheckPlayByMap, the map comes from the player's saved lastStage, not from a
    /// parameter. The talk is scene type 3 for the first partner of the map after it, shown once
    /// per class in this process.
    /// </summary>
    public static bool CheckPlayByMapForPartner(InGameResultUIControl resultUI)
    {
        int lastMapID = Network.Instance.GetMyInfo().lastStage;
        GameDB.Maps map;
        if (!AbstractSingleton<GameDB>.Instance.GetData(lastMapID, out map))
        {
            return false;
        }

        GameDB.Maps maps;
        if (!AbstractSingleton<GameDB>.Instance.GetData(map.NextID, out maps))
        {
            return false;
        }

        if (maps.FirstPartner != 0)
        {
            GameDB.PC_Status pc_Status;
            // The lookup key is maps.FirstPartner, but the scene and the shown record use
            // pc_Status.Class from the row found.
            if (!AbstractSingleton<GameDB>.Instance.GetData(maps.FirstPartner, out pc_Status, false))
            {
                return false;
            }

            int num = AbstractSingleton<GameDB>.Instance.GetNextScene(pc_Status.Class, 3);
            if (num != 0 && !_shownPartnerTalkInMission.ContainsKey(pc_Status.Class))
            {
                GameObject gameObject = new GameObject("CheckSceneForPartnerDialogue");
                SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
                sceneDialogue.PlayForPartner(pc_Status.Class, resultUI, num);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks at the last stage itself, not the next map. It plays scene type 4 only when
    /// partnerClassID is non-zero and equals that map's FirstPartner, so 0 returns false at once.
    /// </summary>
    public static bool CheckAfterPlayByMapForPartner(InGameResultUIControl resultUI, int partnerClassID)
    {
        int lastMapID = Network.Instance.GetMyInfo().lastStage;
        GameDB.Maps map;
        if (AbstractSingleton<GameDB>.Instance.GetData(lastMapID, out map))
        {
            if (partnerClassID != 0 && map.FirstPartner == partnerClassID)
            {
                GameDB.PC_Status pc_Status;
                if (!AbstractSingleton<GameDB>.Instance.GetData(map.FirstPartner, out pc_Status, false))
                {
                    return false;
                }

                int num = AbstractSingleton<GameDB>.Instance.GetNextScene(pc_Status.Class, 4);
                if (num != 0 && !_shownPartnerTalkAfterMission.ContainsKey(pc_Status.Class))
                {
                    GameObject gameObject = new GameObject("CheckSceneAfterForPartnerDialogue");
                    SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
                    sceneDialogue.PlayAfterForPartner(pc_Status.Class, resultUI, num);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Starts the stage-entry chain without checking first; CheckNewByMap or CheckIsExistDialogue
    /// tell whether anything will play.
    /// </summary>
    public static void PlayNewByMap(int mapID, List<Player> l_up)
    {
        GameObject gameObject = new GameObject("PlayNewByMap");
        SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
        sceneDialogue.StartNewByMap(mapID, l_up);
    }

    /// <summary>
    /// Side-effect free: GetSceneIDAtStagePlayByMap and CheckNewByClass only read flags, so asking
    /// does not mark anything shown.
    /// </summary>
    public static bool CheckNewByMap(int mapID, List<Player> l_up)
    {
        // Any of the stage-play types 9 to 12 still due for this map is enough; the partner list
        // is then not looked at.
        if (SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 9) != 0 ||
            SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 10) != 0 ||
            SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 11) != 0 ||
            SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 12) != 0)
        {
            return true;
        }

        // A null or empty list means there are no new-class talks to check.
        if (l_up != null)
        {
            if (l_up.Count > 0)
            {
                for (int i = 0; i < l_up.Count; i++)
                {
                    if (SceneDialogue.CheckNewByClass(l_up[i].byClass) != 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Plays a one-time notice when the player's partners hold two entries of the same class.
    /// Example: classes 50101, 50102, 50101 set the flag on the third entry. Then, if scene type 40
    /// keyed by 50143 has a scene not yet entered, the flag is saved and the talk plays.
    /// </summary>
    public static bool CheckNotice()
    {
        bool flag = false;
        Player[] partners = Network.Instance.GetMyInfo().partners;
        if (partners != null)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            // The dictionary serves as a set of classes seen; its value is never read.
            foreach (Player player in partners)
            {
                if (dictionary.ContainsKey(player.byClass))
                {
                    flag = true;
                    break;
                }

                dictionary[player.byClass] = 1;
            }
        }
        if (flag)
        {
            int num = AbstractSingleton<GameDB>.Instance.GetNextScene(50143, 40);
            if (num != 0 && Preference.IsFirstEnterStageByMap(50143, 40))
            {
                // The flag is saved before the talk starts, so closing the game mid-talk does not
                // bring it back.
                Preference.SaveFirstEnterStageByMap(50143, 40);
                GameObject gameObject = new GameObject("CheckSceneDialogue");
                SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
                sceneDialogue.PlayNormalGuide(num, null, 40, false);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// gdMapID is passed straight through as the scene ID, with no database lookup and no
    /// shown-once check, so it plays every time it is called.
    /// </summary>
    public static void PlayOpenGuideTalk(int gdMapID)
    {
        GameObject gameObject = new GameObject("CheckOpenGuideTalk" + gdMapID);
        SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
        sceneDialogue.PlayNormalGuide(gdMapID, null, 0, false);
    }

    /// <summary>
    /// Returns the scene ID only while the first-play flag for this map and type is still unset,
    /// otherwise 0. Marking is left to PlayEnterStage, so this check can be repeated freely.
    /// </summary>
    public static int GetSceneIDAtStagePlayByMap(int mapID, int sceneType)
    {
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(mapID, sceneType);
        if (num != 0)
        {
            // This is the first-play flag family, kept apart from the first-enter flags that most
            // other checks use.
            if (Preference.IsFirstPlayStageByMap(mapID, sceneType))
            {
                return num;
            }
        }
        return 0;
    }

    /// <summary>
    /// First link of the stage-entry chain (type 7). When a scene is due, it is played on this same
    /// object, and that coroutine resumes the chain when the talk ends.
    /// </summary>
    public bool CheckStagePlayByMap(int mapID)
    {
        int sceneIDAtStagePlayByMap = SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 7);
        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
        {
            "CheckStagePlayByMap MapID:",
            mapID,
            " GDMapID:",
            sceneIDAtStagePlayByMap
        }));
        if (sceneIDAtStagePlayByMap != 0)
        {
            this.PlayEnterStage(mapID, sceneIDAtStagePlayByMap, 7);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Types 9, 10 and 11 are handled by this method and the two below in the same way; the chain
    /// step tries them in that order.
    /// </summary>
    public bool CheckStagePlayByMap2(int mapID)
    {
        int sceneIDAtStagePlayByMap = SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 9);
        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
        {
            "CheckStagePlayByMap2 MapID:",
            mapID,
            " GDMapID:",
            sceneIDAtStagePlayByMap
        }));
        if (sceneIDAtStagePlayByMap != 0)
        {
            this.PlayEnterStage(mapID, sceneIDAtStagePlayByMap, 9);
            return true;
        }
        return false;
    }

    public bool CheckStagePlayByMap3(int mapID)
    {
        int sceneIDAtStagePlayByMap = SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 10);
        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
        {
            "CheckStagePlayByMap3 MapID:",
            mapID,
            " GDMapID:",
            sceneIDAtStagePlayByMap
        }));
        if (sceneIDAtStagePlayByMap != 0)
        {
            this.PlayEnterStage(mapID, sceneIDAtStagePlayByMap, 10);
            return true;
        }
        return false;
    }

    public bool CheckStagePlayByMap4(int mapID)
    {
        int sceneIDAtStagePlayByMap = SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 11);
        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
        {
            "CheckStagePlayByMap4 MapID:",
            mapID,
            " GDMapID:",
            sceneIDAtStagePlayByMap
        }));
        if (sceneIDAtStagePlayByMap != 0)
        {
            this.PlayEnterStage(mapID, sceneIDAtStagePlayByMap, 11);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the type 5 scene for a class whose first-open flag is still unset, otherwise 0; an
    /// unknown class also gives 0. It reads only, and PlayPartnerGuide saves the flag.
    /// </summary>
    public static int CheckNewByClass(int classID)
    {
        GameDB.PC_Status pC_Status;
        if (!AbstractSingleton<GameDB>.Instance.GetData(classID, out pC_Status, false))
        {
            return 0;
        }
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(pC_Status.Class, 5);
        if (num != 0 && Preference.IsFirstOpenByClass(pC_Status.Class))
        {
            return num;
        }
        return 0;
    }

    /// <summary>
    /// Returns false when nothing is due, which lets the chain step move on to the next pending
    /// class.
    /// </summary>
    public bool CheckNewByClass2(int classID)
    {
        int num = SceneDialogue.CheckNewByClass(classID);
        if (num != 0)
        {
            GameDB.PC_Status pC_Status;
            // The row is read again only to pass its Class, which keys the scene and the saved
            // flag.
            bool pCStatusNoAlloc = AbstractSingleton<GameDB>.Instance.GetData(classID, out pC_Status, false);
            this.PlayPartnerGuide(pC_Status.Class, num);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Plays the type 6 talk for a partner once, keyed directly by partnerClassID; 0 returns false.
    /// </summary>
    public static bool CheckPartnerCommandCenterGuideTalk(int partnerClassID, bool showGuidePointOnBattle)
    {
        if (partnerClassID == 0)
        {
            return false;
        }
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(partnerClassID, 6);
        if (num != 0 && !Preference.readPartnerCommandCenter(partnerClassID))
        {
            GameObject gameObject = new GameObject("CheckPartnerCommandCenterGuideDialogue");
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            sceneDialogue.PlayPartnerCommandCenterGuide(partnerClassID, num, showGuidePointOnBattle);
            // The read flag is saved as soon as the coroutine starts, not when the talk ends, so
            // an interrupted talk is not offered again.
            Preference.completePartnerCommandCenter(partnerClassID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Type 28 is passed on to PlayNormalGuide so that its coroutine runs the type 28 follow-up
    /// after this talk.
    /// </summary>
    public static bool CheckCharacterTeamNewGuide(int mapID, InGameResultUIControl resultUI)
    {
        int sceneType = 28;
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(mapID, sceneType);
        if (num != 0 && Preference.IsFirstEnterStageByMap(mapID, sceneType))
        {
            Preference.SaveFirstEnterStageByMap(mapID, sceneType);
            GameObject gameObject = new GameObject("CheckSceneDialogue");
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            sceneDialogue.PlayNormalGuide(num, resultUI, 28, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only types 29 and 30 can pass: 29 needs character 50211 and 30 needs character 50205,
    /// besides a scene and an unset first-enter flag. Any other type gives false. Nothing is saved
    /// here.
    /// </summary>
    public static bool CanShowSpecialEvent(int mapID, int sceneType)
    {
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(mapID, sceneType);
        if (num != 0 && Preference.IsFirstEnterStageByMap(mapID, sceneType))
        {
            if (sceneType == 29 && Network.Instance.HasCharacter(50211))
            {
                return true;
            }
            else
            {
                if (sceneType == 30 && Network.Instance.HasCharacter(50205))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True only when tutorial 50101 is done, character 50103 is not owned, and the character list
    /// has arrived, so that an unloaded list is not read as a missing character.
    /// </summary>
    public static bool CheckNeedTutorialDone()
    {
        bool result;
        if (Network.Instance.GetMyInfo().IsAlreadyTutorialDone(50101))
        {
            if (!Network.Instance.HasCharacter(50103))
            {
                if (Network.Instance.IsCharacterListReceived())
                {
                    result = true;
                    return result;
                }
            }
        }
        result = false;
        return result;
    }

    /// <summary>
    /// Checks, marks and plays one special event. For type 29, when CheckNeedTutorialDone holds,
    /// the lookup switches to map 1055 whatever mapID was passed.
    /// </summary>
    public static bool CheckSpecialEvent(int mapID, int sceneType, InGameResultUIControl resultUI = null)
    {
        if (sceneType == 29)
        {
            if (CheckNeedTutorialDone())
            {
                mapID = 1055;
            }
        }
        if (CanShowSpecialEvent(mapID, sceneType))
        {
            // The first-enter flag is saved before the scene is fetched again and played, under
            // the same possibly replaced mapID.
            Preference.SaveFirstEnterStageByMap(mapID, sceneType);
            int num = AbstractSingleton<GameDB>.Instance.GetNextScene(mapID, sceneType);
            GameObject gameObject = new GameObject("CheckSceneDialogue");
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            // Types 29 and 30 run the new-character sequence; other types get a plain guide talk.
            if (sceneType == 29 || sceneType == 30)
            {
                sceneDialogue.PlayNewCharacter(num, sceneType);
            }
            else
            {
                sceneDialogue.PlayNormalGuide(num, resultUI, sceneType, false);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Here 50141 serves as the scene type, and the key is the nearest stage at or below lastMapID
    /// that has a talk of that type. Each stage's guide is saved once, and its coroutine calls this
    /// again with the same lastMapID when it ends.
    /// </summary>
    public static bool CheckStageFinishLobbyGuide(int lastMapID)
    {
        int num = 50141;
        int lastStageIDForMapID = SceneDialogue.GetLastStageIDForMapID(num, lastMapID);
        int num2 = AbstractSingleton<GameDB>.Instance.GetNextScene(lastStageIDForMapID, num);
        if (num2 != 0 && Preference.IsFirstStageFinishLobbyGuide(lastStageIDForMapID, num))
        {
            Preference.SaveFirstStageFinishLobbyGuide(lastStageIDForMapID, num);
            GameObject gameObject = new GameObject("CheckSceneDialogue");
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            sceneDialogue.PlayStageFinishLobbyGuide(num2, lastMapID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks down from lastMapID and returns the first number equal to some talk row's
    /// DoctorPosition, skipping multiples of 6 on the way. Example with positions 5 and 11 and
    /// lastMapID 14: 14 misses, 13 misses, 12 is skipped to 11, which matches and is returned. The
    /// start value is tested even if it is a multiple of 6. A null or empty list, no match down to
    /// 1, or a start of 0 or less gives 0.
    /// </summary>
    public static int GetLastStageIDForMapID(int sceneType, int lastMapID)
    {
        int num = lastMapID;
        IList<GameDB.STalkText> sceneByMapID = AbstractSingleton<GameDB>.Instance.GetDTalkTextList(sceneType);
        if (sceneByMapID != null && sceneByMapID.Count > 0)
        {
            while (num > 0)
            {
                foreach (GameDB.STalkText sttalkText in sceneByMapID)
                {
                    if (sttalkText.DoctorPosition == num)
                    {
                        return num;
                    }
                }

                num--;
                // After each step down, a multiple of 6 is passed over; for 7 the walk goes 7,
                // then 6 is skipped, then 5.
                if (num % 6 == 0)
                {
                    num--;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Unity runs Awake inside AddComponent, so the TalkSystem is in place before any Play method
    /// is called on a fresh instance.
    /// </summary>
    private void Awake()
    {
        this._talkSystem = base.gameObject.AddComponent<TalkSystem>();
    }

    public void Play(int doctorPosition, InGameResultUIControl resultUI, int scene)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue Play " + doctorPosition);
        this.doctorPosition = doctorPosition;
        this._resultUI = resultUI;
        // The position is recorded before the coroutine starts, so a second check in the same
        // frame already sees it and does not spawn a duplicate.
        SceneDialogue._shownPartnerTalk[doctorPosition] = true;
        Coroutine coroutine = base.StartCoroutine(this.PlayBody(scene));
    }

    /// <summary>
    /// A scene of 0 does nothing. Otherwise the result buttons stay disabled from before the 0.2 s
    /// wait until the talk completes, then the lobby's cut-scene state is cleared if a lobby
    /// exists.
    /// </summary>
    private IEnumerator PlayBody(int scene)
    {
        if (scene != 0)
        {
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(false);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            // TalkSystem sets completed when the talk ends; a zero-second wait resumes on a later
            // frame, so this polls once per frame.
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(true);
            }
            LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (instance != null)
            {
                instance.NowCutScene(false);
            }
        }
        yield break;
    }

    /// <summary>
    /// Same flow as Play, keyed by partner class in the in-mission record.
    /// </summary>
    public void PlayForPartner(int classType, InGameResultUIControl resultUI, int scene)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayForPartner " + classType);
        this.partnerClassType = classType;
        this._resultUI = resultUI;
        SceneDialogue._shownPartnerTalkInMission[this.partnerClassType] = true;
        Coroutine coroutine = base.StartCoroutine(this.PlayBodyForPartner(scene));
    }

    private IEnumerator PlayBodyForPartner(int scene)
    {
        if (scene != 0)
        {
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(false);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(true);
            }
            LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (instance != null)
            {
                instance.NowCutScene(false);
            }
        }
        yield break;
    }

    public void PlayAfterForPartner(int classType, InGameResultUIControl resultUI, int scene)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayAfterForPartner " + classType);
        this.partnerClassType = classType;
        this._resultUI = resultUI;
        SceneDialogue._shownPartnerTalkAfterMission[this.partnerClassType] = true;
        Coroutine coroutine = base.StartCoroutine(this.PlayBodyAfterForPartner(scene));
    }

    /// <summary>
    /// Like PlayBody, but once the talk ends it also tells the result screen to go on to its next
    /// dialogue.
    /// </summary>
    private IEnumerator PlayBodyAfterForPartner(int scene)
    {
        if (scene != 0)
        {
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(false);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(true);
                // Called only when a result screen was passed, right after its buttons are turned
                // back on.
                this._resultUI.NextShowDialogue();
            }
            LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (instance != null)
            {
                instance.NowCutScene(false);
            }
        }
        yield break;
    }

    /// <summary>
    /// Saving the first-play flag first makes GetSceneIDAtStagePlayByMap return 0 for this map and
    /// type from now on, so the chain step moves past it.
    /// </summary>
    public void PlayEnterStage(int mapID, int scene, int sceneType)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayEnterStage " + mapID);
        this.mapID = mapID;
        Preference.SaveFirstPlayStageByMap(mapID, sceneType);
        Coroutine coroutine = base.StartCoroutine(this.PlayEnterStageBody(scene, sceneType));
    }

    /// <summary>
    /// Puts the stage into cut-scene mode and locks the player's input for CUTSCENE_DIALOG, then
    /// plays the talk. Follow-ups run for three specific scene type and map pairs, input and
    /// cut-scene are restored, and the chain step is resumed.
    /// </summary>
    private IEnumerator PlayEnterStageBody(int scene, int sceneType)
    {
        if (scene != 0)
        {
            StageObject stageObject = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
            if (stageObject != null)
            {
                stageObject.NowCutScene(true, true);
            }
            // Without a stageObject there is no player input to lock.
            ControllableObject controllable = stageObject != null ? stageObject.GetMyPlayer().GetComponent<ControllableObject>() : null;
            if (controllable != null)
            {
                controllable.EnableInput(false, ControllableObject.DisableInputReason.CUTSCENE_DIALOG);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }

            // Input is released only after these follow-ups, so it stays locked for
            // CUTSCENE_DIALOG while they wait.
            if (sceneType == 11 && this.mapID == 1065)
            {
                stageObject.NowCutScene(true, true);
                InGameUIControl inGameUIControl = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance();
                if (null != inGameUIControl)
                {
                    GameObject gameObject =
                        inGameUIControl.SkillManager.GetSkillButton(ActionIndex.PARTNER_SKILL);
                    if (null != gameObject)
                    {
                        InGameUISkillButton component = gameObject.GetComponent<InGameUISkillButton>();
                        if (null != component && component.CheckInputEnable())
                        {
                            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl()
                                .ShowGuidePoint(true, gameObject.transform, true);
                            // The guide point shows only if the partner-skill button accepts
                            // input. Then the code waits, one frame at a time, first for the
                            // player to be the SPEAR type and then for the common skill ID to
                            // reach 150001070, before calling ShowGuidePoint again with the same
                            // arguments.
                            while (stageObject.GetMyPlayer().GetCharacterType() != Character.Type.SPEAR)
                            {
                                yield return null;
                            }
                            while (stageObject.GetMyPlayer().GetCommonSkill().GetSkillID() != 150001070)
                            {
                                yield return null;
                            }
                            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl()
                                .ShowGuidePoint(true, gameObject.transform, true);
                        }
                    }
                }
            }
            // Same waits as the type 11 case, but the guide point goes on the partner-skill button
            // without first testing whether it accepts input.
            if (sceneType == 24 && this.mapID == 1050)
            {
                stageObject.NowCutScene(true, true);
                InGameUIControl inGameUIControl = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance();
                if (null != inGameUIControl)
                {
                    Transform inputRoot =
                        inGameUIControl.SkillManager.GetSkillButton(ActionIndex.PARTNER_SKILL).transform;
                    AbstractSingleton<MainManager>.Instance.GetCommonGUIControl()
                        .ShowGuidePoint(true, inputRoot, true);
                    while (stageObject.GetMyPlayer().GetCharacterType() != Character.Type.SPEAR)
                    {
                        yield return null;
                    }
                    while (stageObject.GetMyPlayer().GetCommonSkill().GetSkillID() != 150001070)
                    {
                        yield return null;
                    }
                    AbstractSingleton<MainManager>.Instance.GetCommonGUIControl()
                        .ShowGuidePoint(true, inputRoot, true);
                }
            }
            // Points at the special item slot, waits 2 s, then calls ShowGuidePoint again with the
            // same arguments.
            if (sceneType == 1 && this.mapID == 1200)
            {
                stageObject.NowCutScene(true, true);
                InGameUIControl inGameUIControl = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance();
                if (null != inGameUIControl)
                {
                    Transform transform = inGameUIControl.getItemSpecial();
                    AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, transform, true);
                    yield return new WaitForSeconds(2f);
                    AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, transform, true);
                }
            }
            if (controllable != null)
            {
                controllable.EnableInput(true, ControllableObject.DisableInputReason.CUTSCENE_DIALOG);
            }
            if (stageObject != null)
            {
                stageObject.NowCutScene(false, false);
            }
            // Resumes the chain, which finds the type just played already saved and tries the next
            // one.
            this.CheckStagePlayByMap2();
        }
        yield break;
    }

    /// <summary>
    /// Saving the first-open flag here makes CheckNewByClass return 0 for this class afterwards.
    /// </summary>
    public void PlayPartnerGuide(int partnerClassType, int scene)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayPartnerGuide " + partnerClassType);
        this.partnerClassType = partnerClassType;
        Preference.SaveFirstOpenByClass(partnerClassType);
        Coroutine coroutine = base.StartCoroutine(this.PlayPartnerGuideBody(scene));
    }

    /// <summary>
    /// Unlike PlayEnterStageBody, input is locked after the 0.2 s wait, not before it. When the
    /// talk ends, the chain step runs for the next pending class.
    /// </summary>
    private IEnumerator PlayPartnerGuideBody(int scene)
    {
        if (scene != 0)
        {
            StageObject stageObject = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
            if (stageObject != null)
            {
                stageObject.NowCutScene(true, true);
            }
            yield return new WaitForSeconds(0.2f);
            ControllableObject controllable = stageObject != null ? stageObject.GetMyPlayer().GetComponent<ControllableObject>() : null;
            if (controllable != null)
            {
                controllable.EnableInput(false, ControllableObject.DisableInputReason.CUTSCENE_DIALOG);
            }
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (controllable != null)
            {
                controllable.EnableInput(true, ControllableObject.DisableInputReason.CUTSCENE_DIALOG);
            }
            if (stageObject != null)
            {
                stageObject.NowCutScene(false, false);
            }
            this.CheckStagePlayByMap2();
        }
        yield break;
    }

    /// <summary>
    /// Only starts the coroutine; the read flag is saved by CheckPartnerCommandCenterGuideTalk.
    /// </summary>
    public void PlayPartnerCommandCenterGuide(int partnerClassID, int scene, bool showGuidePointOnBattle)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayPartnerCommandCenterGuide " + partnerClassID);
        Coroutine coroutine =
            base.StartCoroutine(this.PlayPartnerCommandCenterGuideBody(scene, partnerClassID, showGuidePointOnBattle));
    }

    /// <summary>
    /// After the talk, this leads the player step by step: it points at the partner menu button and
    /// waits for the partner screen to open. After 0.2 s it selects the partner and, once the
    /// selection shows it, shows the join-combat finger guide. It then waits for the screen to
    /// close and, if asked, points at the battle button.
    /// </summary>
    private IEnumerator PlayPartnerCommandCenterGuideBody(int scene, int partnerClassID, bool showGuidePointOnBattle)
    {
        if (scene != 0)
        {
            LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (null != instance)
            {
                instance.NowCutScene(true);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (instance != null)
            {
                instance.NowCutScene(false);
            }
            HomeUIControl homeUI = instance.GetHomeUI();
            if (null != homeUI)
            {
                homeUI.ShowMenuButtonGuide(HomeUIControl.MENU_BUTTON_TYPE.PARTNER);
            }
            // Polls once per frame until the partner screen exists and is active in the hierarchy;
            // it does not time out.
            while (null == instance.GetPartnerUI() || !instance.GetPartnerUI().gameObject.activeInHierarchy)
            {
                yield return null;
            }
            PartnerUIControl partnerUI = instance.GetPartnerUI();
            Debug.Log("SceneDialogue PartnerUI opened");
            yield return new WaitForSeconds(0.2f);
            // The finger guide shows only when SelectPartner reports success and the selected
            // class matches.
            if (partnerUI.SelectPartner(partnerClassID))
            {
                while (partnerClassID != partnerUI.GetSelectedPartnerClassID())
                {
                    yield return null;
                }
                partnerUI.ShowFingerGuideJoinCombat();
            }
            while (partnerUI.gameObject.activeInHierarchy)
            {
                yield return null;
            }
            if (showGuidePointOnBattle)
            {
                homeUI.ShowBattleButtonGuide(true);
            }
            // On objects made by CheckPartnerCommandCenterGuideTalk, mapID keeps its default 0 and
            // no players are pending, so this step only looks up map 0 entries.
            this.CheckStagePlayByMap2();
        }
        yield break;
    }

    /// <summary>
    /// Starts the stage-entry chain: type 7 first, and only if it has no scene does the step run at
    /// once. Otherwise the type 7 coroutine calls the step when its talk ends.
    /// </summary>
    public void StartNewByMap(int MAPID, List<Player> l_UP)
    {
        this._pendingPlayers = l_UP;
        this.mapID = MAPID;
        if (!CheckStagePlayByMap(MAPID))
        {
            this.CheckStagePlayByMap2();
        }
    }

    /// <summary>
    /// One step of the chain. It tries types 9, 10 and 11, then takes the first pending player's
    /// class. Example with pending classes A and B, where only B has a new-class talk: A is removed
    /// and the step recurses, then B is removed and played. After B's talk, the step finds nothing
    /// left and stops.
    /// </summary>
    private void CheckStagePlayByMap2()
    {
        if (CheckStagePlayByMap2(this.mapID))
        {
            return;
        }
        if (CheckStagePlayByMap3(this.mapID))
        {
            return;
        }
        if (CheckStagePlayByMap4(this.mapID))
        {
            return;
        }
        if (this._pendingPlayers != null)
        {
            if (this._pendingPlayers.Count > 0)
            {
                int classID = this._pendingPlayers[0].byClass;
                AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
                {
                    "PlayNewByMap byClass: ",
                    classID,
                    " Pending ",
                    this._pendingPlayers.Count
                }));
                // The entry is removed before its talk is checked, so a class is tried at most
                // once per chain.
                this._pendingPlayers.RemoveAt(0);
                // When the class has nothing due, the step recurses at once, so recursion depth
                // grows with the number of classes that have no talk.
                if (!CheckNewByClass2(classID))
                {
                    this.CheckStagePlayByMap2();
                }
            }
        }
    }

    public void PlayStageFinishLobbyGuide(int scene, int lastMapID = 0)
    {
        this._resultUI = this._resultUI;
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayStageFinishLobbyGuide " + scene + " lastMapID:" +
                                               lastMapID);
        // lastMapID goes with the talk so that, when it ends, the body can look for the next due
        // guide from the same stage.
        Coroutine coroutine = base.StartCoroutine(this.PlayStageFinishLobbyGuideBody(scene, lastMapID));
    }

    /// <summary>
    /// The lobby's cut-scene state is cleared only when the re-check starts no further guide; if
    /// another guide starts, clearing is left to the end of that talk.
    /// </summary>
    private IEnumerator PlayStageFinishLobbyGuideBody(int scene, int lastMapID)
    {
        if (scene != 0)
        {
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(false);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(true);
            }
            if (!SceneDialogue.CheckStageFinishLobbyGuide(lastMapID))
            {
                LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
                if (instance != null)
                {
                    instance.NowCutScene(false);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// sceneType only selects the type 28 follow-up in the body; toLabAfterFinished sends the lobby
    /// to the lab when the talk ends.
    /// </summary>
    public void PlayNormalGuide(int scene, InGameResultUIControl resultUI, int sceneType = 0,
        bool toLabAfterFinished = false)
    {
        this._resultUI = resultUI;
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayNormalGuide " + scene + " SceneType:" + sceneType);
        Coroutine coroutine = base.StartCoroutine(this.PlayNormalGuideBody(scene, sceneType, toLabAfterFinished));
    }

    /// <summary>
    /// Locks result buttons, plays the talk, unlocks them, and clears the lobby cut-scene. The lab
    /// step and the type 28 follow-up run only after the talk completes.
    /// </summary>
    private IEnumerator PlayNormalGuideBody(int scene, int sceneType, bool toLabAfterFinished = false)
    {
        if (scene != 0)
        {
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(false);
            }
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            if (this._resultUI != null)
            {
                this._resultUI.EnableButtons(true);
            }
            LobbyUIControl instance = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (instance != null)
            {
                instance.NowCutScene(false);
                // The first time, the first-lab flag is saved and the lab tutorial opens; later
                // times exit the lab instead.
                if (toLabAfterFinished)
                {
                    if (Preference.IsFirstEnterLab())
                    {
                        Preference.SaveFirstEnterLab();
                        instance.EnterLabTutorial(true);
                    }
                    else
                    {
                        instance.ExitLab(true, 0, null, false);
                    }
                }
            }
            // The type 28 follow-up locks touch and, after 0.5 s, starts guide 50142 on this same
            // object. It then plays motion 0 on the player's first doctor. The touch lock is set
            // only when a lobby exists.
            if (sceneType == 28)
            {
                if (instance != null)
                {
                    instance.SetTouchLock(true);
                }
                yield return new WaitForSeconds(0.5f);
                int guideScene = AbstractSingleton<GameDB>.Instance.GetNextScene(50142, 28);
                if (guideScene != 0)
                {
                    // PlayNormalGuide only starts a second coroutine on this object with type 0,
                    // so that talk has no follow-up of its own. The doctor motion below runs while
                    // that talk is still in its 0.2 s wait.
                    this.PlayNormalGuide(guideScene, this._resultUI, 0, false);
                }
                PlasmaFusion plasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
                if (plasmaFusion != null)
                {
                    Doctor doctor = plasmaFusion.GetDoctorObjectByPosition(0);
                    if (doctor != null)
                    {
                        doctor.GetModel().PlayMotion(0);
                    }
                }
            }
        }
        yield break;
    }

    public void PlayNewCharacter(int scene, int sceneType)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("SceneDialogue PlayNewCharacter " + scene + " SceneType:" + sceneType);
        Coroutine coroutine = base.StartCoroutine(this.PlayNewCharacterBody(scene, sceneType));
    }

    /// <summary>
    /// Plays the talk, builds the new character's model under Anchor_LeftBottom, and opens the
    /// create-character screen until the server result is 1. It then plays the result talk and
    /// shrinks the model away before destroying it.
    /// </summary>
    private IEnumerator PlayNewCharacterBody(int scene, int sceneType)
    {
        if (scene != 0)
        {
            yield return new WaitForSeconds(0.2f);
            TalkSystem.TalkData talkData = new TalkSystem.TalkData(scene, null, null, null);
            this._talkSystem.StartTalk(talkData);
            while (!talkData.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            GameObject anchorLeft_Bottom = GameObject.Find("Anchor_LeftBottom");
            Player player = null;
            // Type 29 builds the character of class 50211; any other type builds class 50205.
            if (sceneType == 29)
            {
                player = MainManager.GetAnyPlayerInfo(50211, 80, 50271, 81, true, null);
            }
            else
            {
                player = MainManager.GetAnyPlayerInfo(50205, 80, 50270, 81, true, null);
            }
            // The slot is the class minus 50101; if byClass is 50211, this gives 110.
            player.slot = (byte)(player.byClass - 50101);
            // The model is parented to the anchor at local zero with no rotation, so it sits at
            // the anchor's corner.
            GameObject itc_Skill = MainManager.CreateOtherPlayer(player, true, false, false, true);
            itc_Skill.transform.parent = anchorLeft_Bottom.transform;
            itc_Skill.transform.localPosition = Vector3.zero;
            itc_Skill.transform.localRotation = Quaternion.identity;
            yield return new WaitForSeconds(0.5f);
            AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance()
                .SwitchCutSceneLayer(LobbyUIControl.SceneType.NEW_CHARACTER, true, true);
            GameObject cretePrefab =
                AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_CREATE_CHAR_UI,
                    typeof(GameObject), true, null) as GameObject;
            GameObject UI_Skill = UnityEngine.Object.Instantiate(cretePrefab) as GameObject;
            NewCreateCharUIControl refCreateCharUI = UI_Skill.GetComponentInChildren<NewCreateCharUIControl>();
            refCreateCharUI.Init(player, itc_Skill, false, true);
            // Polls every second until serverResult is 1; any other value keeps waiting, with no
            // time-out.
            while (refCreateCharUI.serverResult != 1)
            {
                yield return new WaitForSeconds(1f);
            }
            UnityEngine.Object.Destroy(UI_Skill);
            AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance()
                .SwitchCutSceneLayer(LobbyUIControl.SceneType.NEW_CHARACTER, false, false);
            // The result talk's scene ID is the first scene plus 5000; scene 3001, for example,
            // gives 8001.
            TalkSystem.TalkData talkDataResult = new TalkSystem.TalkData(scene + 5000, null, null, null);
            this._talkSystem.StartTalk(talkDataResult);
            while (!talkDataResult.completed)
            {
                yield return new WaitForSeconds(0f);
            }
            AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().NowCutScene(false);
            AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().ExitLab(true, 0, null, false);
            // After the result talk, the lobby leaves cut-scene mode and exits the lab, and the
            // top bar's buttons are turned off.
            AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance().EnableButtons(false);
            AbstractLogic logic = itc_Skill.GetComponent<AbstractLogic>();
            logic.EnableActorInput(true);
            float localScale = 1f;
            // The scale drops by 0.1 every 0.05 s, from 1 to 0 in about ten steps, or about 0.5 s.
            // Mathf.Max clamps at 0, so the exact test below still ends the loop if float rounding
            // leaves a tiny remainder or overshoots.
            while (true)
            {
                localScale = Mathf.Max(0f, localScale - 0.1f);
                logic.SetModelLocalScaleNonEffective(localScale);
                if (localScale == 0f)
                {
                    break;
                }
                yield return new WaitForSeconds(0.05f);
            }
            UnityEngine.Object.Destroy(itc_Skill);
        }
        yield break;
    }

    /// <summary>
    /// The moments of a stage at which its map's dialogue starts, as the scene types of the talk
    /// table.
    /// </summary>
    public enum StartDiaplogType
    {
        game_victory = CONSTANTS.TALK_SCENE_STAGE_FINISH,
    }

    /// <summary>
    /// The lobby's talks around the first cure sit under this scene type, keyed by the index the
    /// lobby passes: 0 right after the first cure, 1 when the player comes back to the game
    /// after it. The main gate's talk sits under the stage-entry type, keyed by its map.
    /// </summary>
    private const int FIRST_CURE_SCENE_TYPE = CONSTANTS.TALK_SCENE_DOCTOR_AFTER;
    private const int MAIN_GATE_SCENE_TYPE = CONSTANTS.TALK_SCENE_ENTER_STAGE;

    /// <summary>
    /// Set when the first cure's talk plays in this process, so the come-back talk waits for a
    /// later run of the game.
    /// </summary>
    private static bool _firstCureTalkShownInThisRun = false;

    /// <summary>
    /// Plays the map's talk of this stage moment once, with the result screen's buttons locked
    /// while it runs; true when it starts.
    /// </summary>
    public static bool CheckShowInGame(int mapID, InGameResultUIControl resultUI, StartDiaplogType type)
    {
        // The enum value itself is the scene type; game_victory looks up
        // CONSTANTS.TALK_SCENE_STAGE_FINISH for this map.
        int sceneType = (int)type;
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(mapID, sceneType);
        if (num != 0 && Preference.IsFirstEnterStageByMap(mapID, sceneType))
        {
            // Saved before the talk starts, so it counts as shown even if the talk is cut short.
            Preference.SaveFirstEnterStageByMap(mapID, sceneType);
            GameObject gameObject = new GameObject("CheckSceneDialogue");
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            sceneDialogue.PlayNormalGuide(num, resultUI, sceneType, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whether the map still has a talk of the stage-entry chain to play (type 7 or what
    /// CheckNewByMap reports for it and the classes in l_up).
    /// </summary>
    public static bool CheckIsExistDialogue(int mapID, List<Player> l_up)
    {
        // Reads flags only, so asking does not mark anything; it is true when StartNewByMap has
        // something to play.
        return SceneDialogue.GetSceneIDAtStagePlayByMap(mapID, 7) != 0 || SceneDialogue.CheckNewByMap(mapID, l_up);
    }

    /// <summary>
    /// Plays the lobby's first-cure talk of this index and marks it shown.
    /// </summary>
    public static void InitDialogue(int index)
    {
        // Only index 0 sets the in-process flag, which keeps ShouldShowOnRegameFirstCure false for
        // the rest of this run.
        if (index == 0)
        {
            _firstCureTalkShownInThisRun = true;
        }
        // The flag is saved before the lookup, so an index with no talk row is still recorded as
        // shown.
        Preference.SaveFirstEnterStageByMap(index, FIRST_CURE_SCENE_TYPE);
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(index, FIRST_CURE_SCENE_TYPE);
        if (num != 0)
        {
            GameObject gameObject = new GameObject("InitSceneDialogue" + index);
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            sceneDialogue.PlayNormalGuide(num, null, FIRST_CURE_SCENE_TYPE, false);
        }
    }

    /// <summary>
    /// The come-back talk (index 1) is due when the first cure's talk was shown in an earlier run
    /// and the come-back talk not yet.
    /// </summary>
    public static bool ShouldShowOnRegameFirstCure()
    {
        // Run 1: InitDialogue(0) sets the in-process flag, so this returns false. Run 2: the
        // in-process flag is clear, index 0 is saved and index 1 is not, so with a scene present
        // this returns true. After InitDialogue(1), it returns false.
        return !_firstCureTalkShownInThisRun &&
               !Preference.IsFirstEnterStageByMap(0, FIRST_CURE_SCENE_TYPE) &&
               Preference.IsFirstEnterStageByMap(1, FIRST_CURE_SCENE_TYPE) &&
               AbstractSingleton<GameDB>.Instance.GetNextScene(1, FIRST_CURE_SCENE_TYPE) != 0;
    }

    /// <summary>
    /// Plays the main gate's talk of mapID once, while the lobby shows its main building; map 0
    /// has none.
    /// </summary>
    public static bool CheckPlayForMainGate(int mapID, bool showMainBuilding)
    {
        // Map 0 or a hidden main building returns false before any lookup or save.
        if (mapID == 0 || !showMainBuilding)
        {
            return false;
        }
        int num = AbstractSingleton<GameDB>.Instance.GetNextScene(mapID, MAIN_GATE_SCENE_TYPE);
        if (num != 0 && Preference.IsFirstEnterStageByMap(mapID, MAIN_GATE_SCENE_TYPE))
        {
            Preference.SaveFirstEnterStageByMap(mapID, MAIN_GATE_SCENE_TYPE);
            GameObject gameObject = new GameObject("CheckSceneDialogue");
            SceneDialogue sceneDialogue = gameObject.AddComponent<SceneDialogue>();
            sceneDialogue.PlayNormalGuide(num, null, MAIN_GATE_SCENE_TYPE, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The special events a won stage may bring: the new-character events (types 29 and 30); the
    /// first one due plays.
    /// </summary>
    public static bool CheckSpecialEvent(int mapID)
    {
        // The || stops at the first event that plays, so type 30 is tried in a later call only
        // when type 29 played.
        return CheckSpecialEvent(mapID, 29) || CheckSpecialEvent(mapID, 30);
    }
}
