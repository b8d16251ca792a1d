using System.Collections.Generic;
using UnityEngine;
public partial class GameDB : AbstractSingleton<GameDB> {
    public partial struct SAppearancePart {
        /// <summary>
        /// Writes the part as one JSON object. name, partName and resourceList are always written.
        /// The optional strings are written only when non-empty and resetChildTransform only when
        /// true, so a reader finds those keys missing rather than empty or false.
        /// </summary>
        public static void WriteObject(SAppearancePart par, LitJson.JsonWriter writer) {
            writer.WriteObjectStart();
            writer.WritePropertyName("name");
            writer.Write(par.name);
            writer.WritePropertyName("partName");
            writer.Write(par.partName);
            if (!string.IsNullOrEmpty(par.baseModel)) {
                writer.WritePropertyName("baseModel");
                writer.Write(par.baseModel);
            }
            writer.WritePropertyName("resourceList");
            // The list is handed to LitJson's mapper on the same writer, so it is nested as the
            // value of "resourceList" inside the open object.
            LitJson.JsonMapper.ToJson(par.resourceList, writer);
            if (!string.IsNullOrEmpty(par.animPrefix)) {
                writer.WritePropertyName("animPrefix");
                writer.Write(par.animPrefix);
            }
            if (!string.IsNullOrEmpty(par.attackPrefix)) {
                writer.WritePropertyName("attackPrefix");
                writer.Write(par.attackPrefix);
            }
            if (par.resetChildTransform) {
                writer.WritePropertyName("resetChildTransform");
                writer.Write(par.resetChildTransform);
            }
            // effectPosition is nested under this check, so a position set without an
            // effectResource is left out of the output.
            if (par.effectResource != null) {
                writer.WritePropertyName("effectResource");
                LitJson.JsonMapper.ToJson(par.effectResource, writer);
                if (par.effectPosition != null) {
                    writer.WritePropertyName("effectPosition");
                    LitJson.JsonMapper.ToJson(par.effectPosition, writer);
                }
            }
            writer.WriteObjectEnd();
        }
    }
    /// <summary>
    /// Per-stage appearance data: which display objects to show and which sound to play.
    /// HPPercentage is the only number stored and is always written out.
    /// </summary>
    public struct SAppearance {
        public int HPPercentage;
        // 显示的图元
        public System.Collections.Generic.List<string> shownObjects;
        // 获得形象时播放的音乐
        public string sound;
        // 是否循环
        public bool loop;

        /// <summary>
        /// Sets every field to its empty value; it is needed before reuse because a struct copy
        /// carries the old list reference and sound.
        /// </summary>
        public void Init() {
            HPPercentage = 0;
            shownObjects = null;
            sound = null;
            loop = false;
        }
        /// <summary>
        /// HPPercentage and shownObjects are always written. loop is written only inside the sound
        /// branch and only when true, so a looping flag without a sound is not saved.
        /// </summary>
        public static void WriteObject(SAppearance par, LitJson.JsonWriter writer) {
            writer.WriteObjectStart();
            writer.WritePropertyName("HPPercentage");
            writer.Write(par.HPPercentage);
            writer.WritePropertyName("shownObjects");
            LitJson.JsonMapper.ToJson(par.shownObjects, writer);
            if (!string.IsNullOrEmpty(par.sound)) {
                writer.WritePropertyName("sound");
                writer.Write(par.sound);
                if (par.loop) {
                    writer.WritePropertyName("loop");
                    writer.Write(par.loop);
                }
            }
            writer.WriteObjectEnd();
        }
    }

    /// <summary>
    /// Double-precision copy of one curve key. The constructor takes the tangents first, unlike
    /// UnityEngine.Keyframe, which takes time and value first.
    /// </summary>
    public struct SKeyframeData {
        public double inTangent;
        public double outTangent;
        public double time;
        public double value;
        public SKeyframeData(float inTangent, float outTangent, float time, float value) {
            this.inTangent = inTangent;
            this.outTangent = outTangent;
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// Plain-data snapshot of an AnimationCurve, so the curve can be stored as fields of numbers
    /// and later rebuilt by SetCurveBody.
    /// </summary>
    public struct SCurveData {
        public SKeyframeData[] keys;
        public int postWrap;
        public int preWrap;
        public SCurveData(AnimationCurve original) {
            // A curve with no keys leaves keys null. The wrap modes are still copied, but
            // SetCurveBody ignores them when there are no keys.
            if (original.keys != null && original.keys.Length > 0) {
                var originalKeys = original.keys;
                keys = new SKeyframeData[originalKeys.Length];
                for (int i = 0; i < original.keys.Length; ++i) {
                    keys[i] = new SKeyframeData(original.keys[i].inTangent,
                                                original.keys[i].outTangent,
                                                original.keys[i].time,
                                                original.keys[i].value);
                }
            } else {
                keys = null;
            }
            // Wrap modes are stored as their integer enum values and cast back to
            // UnityEngine.WrapMode when the curve is rebuilt.
            postWrap = (int)original.postWrapMode;
            preWrap = (int)original.preWrapMode;
        }
    }
    public partial struct SAttackResource {
        public string animation;
        public double hitFrame;  // 伤害的时间
        public double moveFrame;    // 位移时间
        public double moveDistance; // 位移距离
        public double moveDuration; // 位移持续时间
        public bool moveToTarget;   // 是否是想要移动到目标
        public bool moveMe;   // 是否只移动我
        public string effectResource;   // 技能效果
        public string effectPosition;   // 技能效果在什么位置释放
        public string endEffectResource; // 攻击结束时候的效果
        public bool placeOnWorld; // 施放的特效会停留在世界上么？
        public double startTime;    // 施法后播放效果的时间
        public double duration;     // 施法效果持续多久
        public string sound;        // 技能音效
        public string soundFemale;  // 女性技能音效
        public double soundTime;    // 音效播放时间
        public string effectResource2; // 双技能效果
        public string effectPosition2; // 双特效效果施放位置
        public bool placeOnWorld2;  // 施放的第二个特效会停留在世界上么？
        public double startTime2;   // 第二个施法效果播放的时间
        /// <summary>
        /// Runtime curve rebuilt from sMoveCurve by Prepare; Prepare overwrites any value held
        /// here.
        /// </summary>
        public UnityEngine.AnimationCurve moveCurve; // 移动曲线
        public SCurveData sMoveCurve; // 序列化过的版本
        public string targetEffectResource;   // 目标技能效果
        public bool targetPlaceOnWorld; // 施放的特效会停留在世界上么？
        public double targetEffectDuration;     // 施法效果持续多久
        public string targetEndEffectResource; // 攻击结束时候的效果
        public bool targetEffectLink; // 目标特效是否会需要跟目标的位置关联
        public string firstTargetEffectResource;   // 第一目标技能效果
        public bool firstTargetPlaceOnWorld; // 施放的特效会停留在世界上么？
        public double firstTargetEffectDuration;     // 施法效果持续多久
        public string firstTargetEndEffectResource; // 攻击结束时候的效果
        public bool firstTargetEffectLink;// 目标特效是否会需要跟目标的位置关联
        // 是否只使用节点的地面位置
        public bool onlyUseNodePosition;
        public UnityEngine.Vector3 tempWorldPosition;
        public bool shakeCamera;        // 是否震动摄像机
        public double shakeCameraDecay;    // 摄像机震动衰减系数
        public bool shakeCameraAtFirst; // 最开始的时候是否震动摄像机
        public double shakeCameraDecayAtFirst; // 开始时摄像机震动衰减系数
        public bool effectLink; // 技能效果是否需要跟技能关联
        public float realSkillDuration; // 计算得到技能
        public UnityEngine.GameObject linkTarget; // 技能使用时将效果挂在目标上的对象
        public bool flyToTarget; // 飞行特效是否需要飞到目标
        public bool fixFlyTargetPos; // 修正目标跟随点
        public int effectCount; // 特效个数
        public float effectRadius; // 特效半径
        public string bulletEffectResource; // 飞行特效
        public double bulletStartTime; // 相应的飞行特效开始支援

        public double hitFrame2;  // 第二段伤害
        public double bulletStartTime2; // 第二段飞行特效开始时间
        public double hitFrame3;  // 第三段伤害
        public double bulletStartTime3; // 第三段飞行特效开始时间
        public string groundTargetEffectResource; // 地面特效
        public double groundTargetEffectStartTime; // 地面特效开始时间
        public double groundTargetEffectDuration; // 地面特效持续时间
        public string groundTargetEffectSound; // 地面特效音效

        public int testSkillID; // 用于测试的cheat技能
        public string desc; // 描述
        public AnimationCurve forwardCurve; // 向前的速度变化量
        public AnimationCurve upwardCurve; // 向上的速度变化量
        public AnimationCurve rightwardCurve; // 向右的速度变化量
        public SCurveData sForwardCurve;
        public SCurveData sUpwardCurve;
        public SCurveData sRightwardCurve; // 向右的速度变化量
        public double baseAnimSpeed; // 动画基础播放速度
        public string bulletFinishedCallbackMethod;
        public string bulletFinishedCallbackData;
        public string beHitSound;
        public int currentActionIndex; // 当前动作的id
        public double canCancelTime; // 能否换招的时间点
        /// <summary>
        /// Stays 0 in a struct that never went through Init or SetSpeedScale; GetPlaybackSpeed
        /// treats that as 1.
        /// </summary>
        float modifiedPlaybackSpeed; // 修改的播放速度值
        // 伤害检查方式
        public ActionDurationType checkEffectDuration;
        public List<AbstractLogic> multiTargets; // 攻击中涉及到的多个目标
        // 播放时候返回修改过的数值
        public float GetPlaybackSpeed() {
            // Any non-positive stored value reads as normal speed, e.g. 0 gives 1.0 while 1.5
            // gives 1.5.
            return (modifiedPlaybackSpeed > 0f) ? modifiedPlaybackSpeed : 1.0f;
        }
        /// <summary>
        /// Resets the action to defaults. These are not all zero: effectCount becomes 1, the
        /// playback speed becomes 1 and the damage check uses ANIMATION. The serialized curves,
        /// moveCurve and groundTargetEffectSound are not assigned here and keep their values.
        /// </summary>
        public void Init() {
            animation = null;
            hitFrame = 0.0;
            moveFrame = 0.0;
            moveDistance = 0.0;
            moveDuration = 0.0;
            moveToTarget = false;
            moveMe = false;
            effectResource = null;
            effectPosition = null;
            endEffectResource = null;
            startTime = 0.0;
            duration = 0.0;
            sound = null;
            soundFemale = null;
            beHitSound = null;
            soundTime = 0.0;
            placeOnWorld = false;
            modifiedPlaybackSpeed = 1.0f;
            checkEffectDuration = ActionDurationType.ANIMATION;
            effectResource2 = null;
            effectPosition2 = null;
            startTime2 = 0.0;
            placeOnWorld2 = false;
            targetEffectResource = null;
            targetPlaceOnWorld = false;
            targetEffectDuration = 0.0;
            targetEndEffectResource = null;
            targetEffectLink = false;
            firstTargetEffectResource = null;
            firstTargetPlaceOnWorld = false;
            firstTargetEffectDuration = 0.0;
            firstTargetEndEffectResource = null;
            firstTargetEffectLink = false;
            tempWorldPosition = Vector3.zero;
            onlyUseNodePosition = false;
            shakeCamera = false;
            shakeCameraDecay = 0.0;
            shakeCameraAtFirst = false;
            shakeCameraDecayAtFirst = 0.0;
            effectLink = false;
            realSkillDuration = 0.0f;
            linkTarget = null;
            multiTargets = null;
            flyToTarget = false;
            fixFlyTargetPos = false;
            effectCount = 1;
            effectRadius = 0.0f;
            testSkillID = 0;
            desc = null;
            forwardCurve = null;
            upwardCurve = null;
            rightwardCurve = null;
            bulletEffectResource = null;
            bulletStartTime = 0.0;
            groundTargetEffectResource = null;
            groundTargetEffectStartTime = 0.0;
            groundTargetEffectDuration = 0.0;
            bulletFinishedCallbackMethod = null;
            bulletFinishedCallbackData = null;
            baseAnimSpeed = 0.0;
            currentActionIndex = 0;
            canCancelTime = 0.0;
            hitFrame2 = 0.0;
            bulletStartTime2 = 0.0;
            hitFrame3 = 0.0;
            bulletStartTime3 = 0.0;
        }
        /// <summary>
        /// Rebuilds a Unity curve from its stored form and casts each double back to float. The
        /// Keyframe argument order is time, value, inTangent, outTangent. With no keys the output
        /// is null and the wrap modes are not applied.
        /// </summary>
        private void SetCurveBody(ref SCurveData original, out AnimationCurve curve) {
            curve = null;
            if (original.keys != null && original.keys.Length > 0) {
                var keyframes = new UnityEngine.Keyframe[original.keys.Length];
                for (int i = 0; i < original.keys.Length; ++i) {
                    keyframes[i] = new UnityEngine.Keyframe((float)original.keys[i].time,
                                                            (float)original.keys[i].value,
                                                            (float)original.keys[i].inTangent,
                                                            (float)original.keys[i].outTangent);
                }
                curve = new AnimationCurve(keyframes);
                curve.postWrapMode = (UnityEngine.WrapMode)original.postWrap;
                curve.preWrapMode = (UnityEngine.WrapMode)original.preWrap;
            }
        }
        /// <summary>
        /// Turns all four serialized curves into runtime AnimationCurves. It must run after the
        /// s*Curve fields are filled and before anything reads the curves. A curve whose stored
        /// data has no keys becomes null.
        /// </summary>
        public void Prepare() {
            SetCurveBody(ref sForwardCurve, out forwardCurve);
            SetCurveBody(ref sUpwardCurve, out upwardCurve);
            SetCurveBody(ref sRightwardCurve, out rightwardCurve);
            SetCurveBody(ref sMoveCurve, out moveCurve);
        }
        // 飞行特效有特殊的速度修正
        public void SetSpecNeedChange(float rate) {
            if (flyToTarget) {
                // 遍历自己所有跟时间有关的参数减掉命中帧
                // notice:有的飞行类型特效的 bulletStartTime也是0
                if (!string.IsNullOrEmpty(bulletEffectResource)) {
                    if (rate != 1.0f) {
                        // A hit at or before its launch time has no flight interval and keeps its
                        // value; each of the three stages is checked against its own launch time.
                        if (hitFrame > bulletStartTime) {
                            hitFrame = (hitFrame - bulletStartTime) * rate + bulletStartTime;
                        }
                        if (hitFrame2 > bulletStartTime2) {
                            hitFrame2 = (hitFrame2 - bulletStartTime2) * rate + bulletStartTime2;
                        }
                        if (hitFrame3 > bulletStartTime3) {
                            hitFrame3 = (hitFrame3 - bulletStartTime3) * rate + bulletStartTime3;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rescales timings for a changed animation speed by dividing them by scale. For example,
        /// scale 2 turns hitFrame 0.6 into 0.3. moveDuration, canCancelTime, the target and ground
        /// effect durations and groundTargetEffectStartTime are not divided. Repeated calls
        /// compound, while the stored playback speed keeps only the latest scale.
        /// </summary>
        public void SetSpeedScale(float scale) {
            if (scale > 0.0f) {
                hitFrame /= scale;
                moveFrame /= scale;
                startTime /= scale;
                startTime2 /= scale;
                duration /= scale;
                soundTime /= scale;
                bulletStartTime /= scale;
                hitFrame2 /= scale;
                bulletStartTime2 /= scale;
                hitFrame3 /= scale;
                bulletStartTime3 /= scale;
                modifiedPlaybackSpeed = scale;
            } else {
                // A zero or negative scale would divide by zero or flip signs, so the timings and
                // playback speed are left unchanged and only an error is logged.
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Wrong scale factor applied.");
            }
        }
        // 使用第二个特效释放属性组织新的action
        public SAttackResource GetEffect2() {
            var ret = new SAttackResource();
            ret.Init();
            ret.effectResource = effectResource2;
            ret.placeOnWorld = placeOnWorld2;
            ret.effectPosition = effectPosition2;
            ret.duration = duration;
            ret.startTime = (startTime2 == 0) ? startTime : startTime2;
            return ret;
        }
        // 使用目标释放特效使用属性组织新的action
        public SAttackResource GetTargetEffect() {
            var ret = new SAttackResource();
            ret.Init();
            ret.effectResource = targetEffectResource;
            ret.placeOnWorld = targetPlaceOnWorld;
            ret.duration = targetEffectDuration;
            ret.endEffectResource = targetEndEffectResource;
            ret.effectLink = targetEffectLink;
            return ret;
        }
        // 使用目标释放特效使用属性组织新的action
        public SAttackResource GetFirstTargetEffect() {
            var ret = new SAttackResource();
            ret.Init();
            ret.effectResource = firstTargetEffectResource;
            ret.placeOnWorld = firstTargetPlaceOnWorld;
            ret.duration = firstTargetEffectDuration;
            ret.endEffectResource = firstTargetEndEffectResource;
            ret.effectLink = firstTargetEffectLink;
            return ret;
        }

        /// <summary>
        /// The ground effect always stays in the world. The parameter shadows the duration field
        /// and is used only when groundTargetEffectDuration is not positive, e.g. 0 with an
        /// argument of 1.5 gives 1.5. The start time and sound of the ground effect are not copied
        /// into the result.
        /// </summary>
        public SAttackResource GetGroundTargetEffect(float duration) {
            var ret = new SAttackResource();
            ret.Init();
            ret.effectResource = groundTargetEffectResource;
            ret.placeOnWorld = true;
            ret.duration = (groundTargetEffectDuration > 0.0) ?
                groundTargetEffectDuration : duration;
            return ret;
        }

    }
}
