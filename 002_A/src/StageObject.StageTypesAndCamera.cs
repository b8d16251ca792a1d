/*
 * Holds the data types and camera controls for an instance stage. StageStartResult carries either
 * a result code alone or, with result 0, the full start data for a map, including JailInfo
 * entries. RegenData revives a monster once a given time reaches its regen time. GetGUIData hands
 * out pooled OneGUIData objects per GUIType through GUISortIndex. The camera methods share
 * cameraIndex and pick one of four presets, numbered 0 to 3, for distance, height, field of view
 * and fog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameDB;

/// <summary>
/// 인스턴스 던전 오브젝트 관리 클래스
/// </summary>
public partial class StageObject : AbstractGlobalInstanceWithMission<StageObject> {

    // 인스턴스 맵 추가 몬스터 데이타 구조체
    public struct JailInfo {
        public int jailNetworkID;
        public int jailType;
        public int jailValue;
        public Player prisonerInfo;
    
        public JailInfo(int _jailID, int _jailType, int _jailValue, Player _prisonerInfo = null) {
            jailNetworkID = _jailID;
            jailType = _jailType;
            jailValue = _jailValue;
            prisonerInfo = _prisonerInfo;
        }
    }

    public class StageStartResult {
        /// <summary>
        /// Sets result to 0 along with the full start data; the optional arguments default to 0 or
        /// null.
        /// </summary>
        public StageStartResult(
                int mapID,
                int subMission,
                JailInfo[] jailInfos,
                CommonItem[] dropInfos,
                int maxGold,
                int maxPEB,
                long targetuuid = 0,
                long[] joinPartnerIDs = null,
                List<int> usingBuffItems = null
        ) {
            this.result = 0;
            this.mapID = mapID;
            this.subMission = subMission;
            this.jailInfos = jailInfos;
            this.dropInfos = dropInfos;
            this.maxGold = maxGold;
            this.maxPEB = maxPEB;
            this.targetuuid = targetuuid;
            this.joinPartnerIDs = joinPartnerIDs;
            this.usingBuffItems = usingBuffItems;
        }

        /// <summary>
        /// Sets only the result code, so every other field keeps its default of 0 or null.
        /// </summary>
        public StageStartResult(int result) {
            this.result = result;
        }

        public int result;
        public int mapID;
        public int subMission;
        public JailInfo[] jailInfos;
        public CommonItem[] dropInfos;
        public int maxGold;
        public int maxPEB;
        public long targetuuid;
        public long[] joinPartnerIDs;
        public List<int> usingBuffItems;
    }

    private struct RegenData {
        public NetworkObject monster;
        public float regenTime;

        public RegenData(NetworkObject _monster, float _regenTime) {
            monster = _monster;
            regenTime = _regenTime;
        }

        /// <summary>
        /// regenTime is never reduced here, so _dt is compared against it directly: with regenTime
        /// 5, a _dt of 4.9 returns false and 5.0 revives the monster and returns true.
        /// </summary>
        public bool UpdateTime(float _dt) {
            if (_dt >= regenTime) {
                monster.GetLogic().Revive();
                return true;
            }
            return false;
        }
    }

    public OneGUIData GetGUIData(GUIType type) {

        int index = (int)type;

        // Returns null when sortIndex is unset or the GUIType's integer value is outside the
        // array; otherwise each call moves that type's pool to its next entry.
        if (null != sortIndex) {
            if (0 <= index && index < sortIndex.Length)  {
                return sortIndex[index].Get();
            }
        }

        return null;
    }

    public class OneGUIData {
        public GameObject obj;
        public DamageEffect damage;
        public UILabel label;
        public InGame2DEffect effect;
        public Transform transform;

        public OneGUIData() {
            this.obj = null;
            this.damage = null;
            this.label = null;
            this.effect = null;
            this.transform = null;
        }

        /// <summary>
        /// _obj must be non-null, since its components and transform are read at once; a component
        /// the object lacks is stored as null.
        /// </summary>
        public OneGUIData(GameObject _obj) {
            this.obj = _obj;
            this.damage = _obj.GetComponent<DamageEffect>();
            this.label = _obj.GetComponent<UILabel>();
            this.effect = _obj.GetComponent<InGame2DEffect>();
            this.transform = _obj.transform;
        }
    }

    #region 레이어 정렬 확인 코드
    private class GUISortIndex {
        private int index;
        private List<OneGUIData> list;

        public GUISortIndex(List<OneGUIData> list) {
            this.list = list;
            this.index = 0;
        }

        /// <summary>
        /// Hands out entries round-robin: with three entries, calls return 0, 1, 2, then 0 again.
        /// The list must be non-empty, because list[index] is read before any count check.
        /// </summary>
        public OneGUIData Get() {
            OneGUIData t = list[index++];

            if (index >= list.Count) {
                index = 0;
            }

            return t;
        }
    }
    #endregion // 레이어 정렬 확인 코드

    // 다음 인덱스로 캠 각도 순환 변경
    public void ChangeNextCameraAngle() {
        // Cycles through presets 0 to 3, so from 3 the next call wraps to 0.
        cameraIndex += 1;
        if (cameraIndex > 3) {
            cameraIndex = 0;
        }
        ChangeCameraAngle(cameraIndex);
    }

    // 환경 설정 FOV를 기준으로 캠 각도 변경
    public void ChangeCameraAngleToFOV() {
        // A match at CAMERA_FOV index i selects preset i + 1, so index 0 gives preset 1. Every
        // matching entry triggers a call and the last match wins; with no match the camera is left
        // unchanged.
        for (int i = 0; i < CONSTANTS.CAMERA_FOV.Length; i++) {
            if (CONSTANTS.CAMERA_FOV[i] == AbstractSingleton<Preference>.Instance.camFov) {
                ChangeCameraAngle(i + 1);
            }
        }
    }

    // 인덱스에 따라 캠 각도 변경
    public void ChangeCameraAngle(int cameraType = 3) {
        // cameraIndex is stored even when the camera lacks CameraSmoothRotate or cameraType is
        // outside 0 to 3; in those cases no setting changes, though the log line still runs for a
        // value outside 0 to 3.
        cameraIndex = cameraType;

        CameraSmoothRotate cameraSmoothRotate = Camera.main.GetComponent<CameraSmoothRotate>();
        if (cameraSmoothRotate != null) {
            if (cameraType == 0) {
                cameraSmoothRotate.distance = 30.0f;
                cameraSmoothRotate.height = 30.0f;
                cameraSmoothRotate.followTime = 15.0f;
                cameraSmoothRotate.FORWARD_OFFSET = 0;
                cameraSmoothRotate.UPWARD_OFFSET = 0;
                Camera.main.fieldOfView = 35.0f;
                // Fog density comes from the stage's saved fog density, not from cameraSmoothRotate.distance.
                RenderSettings.fogDensity = defaultFogDensity;
            }
            else if (cameraType == 1) {
                // Each step from preset 0 to 3 brings the camera closer (distance and height go
                // 30, 27, 24, 22) while field of view widens from 35 to 38.
                cameraSmoothRotate.distance = 27.0f;
                cameraSmoothRotate.height = 27.0f;
                Camera.main.fieldOfView = 36.0f;
                RenderSettings.fogDensity = defaultFogDensity;
                cameraSmoothRotate.FORWARD_OFFSET = 0;
                cameraSmoothRotate.UPWARD_OFFSET = 0;
                cameraSmoothRotate.followTime = 15.0f;
            }
            else if (cameraType == 2) {
                cameraSmoothRotate.distance = 24.0f;
                cameraSmoothRotate.height = 24.0f;
                Camera.main.fieldOfView = 37.0f;
                // Presets 2 and 3 set fog density 0.0005 below defaultFogDensity, thinner than in
                // presets 0 and 1.
                RenderSettings.fogDensity = defaultFogDensity - 0.0005f;
                cameraSmoothRotate.FORWARD_OFFSET = 0;
                cameraSmoothRotate.UPWARD_OFFSET = 0;
                cameraSmoothRotate.followTime = 15.0f;
            }
            else if (cameraType == 3) {
                cameraSmoothRotate.distance = 22.0f;
                cameraSmoothRotate.height = 22.0f;
                Camera.main.fieldOfView = 38.0f;
                RenderSettings.fogDensity = defaultFogDensity - 0.0005f;
                cameraSmoothRotate.FORWARD_OFFSET = 0;
                cameraSmoothRotate.UPWARD_OFFSET = 0;
                cameraSmoothRotate.followTime = 15.0f;
            }

            AbstractSingleton<Logger>.Instance.DE_LOG("ChangeCameraAngle:  : " + cameraSmoothRotate.wantedRotationAngle);
        }
    }
}
