/*
 * Turns an attack-resource struct into a JSON object through LitJson, and looks up attack entries
 * by key, either in a given skill table or in another character's table. Write walks the fields in
 * a fixed order and emits most of them only when they hold a non-default value. Several groups are
 * nested under a parent field and are written only when that parent is set. TryGet reads the
 * skills dictionary of an SCharacterResourceData fetched from the GameDB singleton. That struct
 * holds per-character data, and its Reset clears it.
 */
using System;
using System.Collections.Generic;
using LitJson;

public partial class GameDB : AbstractSingleton<GameDB>
{
    public partial struct SAttackResource
    {
        /// <summary>
        /// Emits exactly one JSON object. Strings appear only when non-empty, floats only when
        /// strictly greater than zero, and bools only when true, so a negative value such as
        /// hitFrame = -0.5 is dropped just like zero. The exceptions are animation (always
        /// written), the bullet pair under flyToTarget, and the last three properties, which
        /// compare against their own sentinels.
        /// </summary>
        public static void Write(SAttackResource valueData, JsonWriter writer)
        {
            writer.WriteObjectStart();
            if (!string.IsNullOrEmpty(valueData.desc))
            {
                writer.WritePropertyName("desc");
                writer.Write(valueData.desc);
            }
            // animation has no guard, so it appears in every object even when it is null or empty.
            writer.WritePropertyName("animation");
            writer.Write(valueData.animation);
            if (valueData.hitFrame > 0.0f)
            {
                writer.WritePropertyName("hitFrame");
                writer.Write(valueData.hitFrame);
            }
            if (valueData.hitFrame2 > 0.0f)
            {
                writer.WritePropertyName("hitFrame2");
                writer.Write(valueData.hitFrame2);
            }
            if (valueData.hitFrame3 > 0.0f)
            {
                writer.WritePropertyName("hitFrame3");
                writer.Write(valueData.hitFrame3);
            }
            // Every move field is gated on moveDuration. With moveDuration = 0, a set
            // moveDistance, moveCurve, moveToTarget or moveMe is not written at all.
            if (valueData.moveDuration > 0.0f)
            {
                writer.WritePropertyName("moveDuration");
                writer.Write(valueData.moveDuration);
                if (valueData.moveDistance > 0.0f)
                {
                    writer.WritePropertyName("moveDistance");
                    writer.Write(valueData.moveDistance);
                }
                if (valueData.moveFrame > 0.0f)
                {
                    writer.WritePropertyName("moveFrame");
                    writer.Write(valueData.moveFrame);
                }
                if (valueData.moveCurve != null)
                {
                    writer.WritePropertyName("moveCurve");
                    // The curve is wrapped in SCurveData and handed to JsonMapper with the same
                    // writer, so it becomes the nested value of the property name written just
                    // before.
                    SCurveData curveData = new SCurveData(valueData.moveCurve);
                    JsonMapper.ToJson(curveData, writer);
                }
                if (valueData.moveToTarget)
                {
                    writer.WritePropertyName("moveToTarget");
                    writer.Write(valueData.moveToTarget);
                }
                if (valueData.moveMe)
                {
                    writer.WritePropertyName("moveMe");
                    writer.Write(valueData.moveMe);
                }
            }
            // effectPosition and endEffectResource are written only under a non-empty
            // effectResource. onlyUseNodePosition additionally needs a non-empty effectPosition,
            // making it two levels deep.
            if (!string.IsNullOrEmpty(valueData.effectResource))
            {
                writer.WritePropertyName("effectResource");
                writer.Write(valueData.effectResource);
                if (!string.IsNullOrEmpty(valueData.effectPosition))
                {
                    writer.WritePropertyName("effectPosition");
                    writer.Write(valueData.effectPosition);
                    if (valueData.onlyUseNodePosition)
                    {
                        writer.WritePropertyName("onlyUseNodePosition");
                        writer.Write(valueData.onlyUseNodePosition);
                    }
                }
                if (!string.IsNullOrEmpty(valueData.endEffectResource))
                {
                    writer.WritePropertyName("endEffectResource");
                    writer.Write(valueData.endEffectResource);
                }
            }
            // The second effect group has the same gating. startTime2, effectPosition2 and
            // placeOnWorld2 are dropped whenever effectResource2 is empty, whatever their own
            // values.
            if (!string.IsNullOrEmpty(valueData.effectResource2))
            {
                writer.WritePropertyName("effectResource2");
                writer.Write(valueData.effectResource2);
                if (valueData.startTime2 > 0.0f)
                {
                    writer.WritePropertyName("startTime2");
                    writer.Write(valueData.startTime2);
                }
                if (!string.IsNullOrEmpty(valueData.effectPosition2))
                {
                    writer.WritePropertyName("effectPosition2");
                    writer.Write(valueData.effectPosition2);
                }
                if (valueData.placeOnWorld2)
                {
                    writer.WritePropertyName("placeOnWorld2");
                    writer.Write(valueData.placeOnWorld2);
                }
            }
            // startTime and duration sit at top level and are written regardless of whether any
            // effect resource is present.
            if (valueData.startTime > 0.0f)
            {
                writer.WritePropertyName("startTime");
                writer.Write(valueData.startTime);
            }
            if (valueData.duration > 0.0f)
            {
                writer.WritePropertyName("duration");
                writer.Write(valueData.duration);
            }
            if (!string.IsNullOrEmpty(valueData.beHitSound))
            {
                writer.WritePropertyName("beHitSound");
                writer.Write(valueData.beHitSound);
            }
            if (!string.IsNullOrEmpty(valueData.sound))
            {
                writer.WritePropertyName("sound");
                writer.Write(valueData.sound);
            }
            if (!string.IsNullOrEmpty(valueData.soundFemale))
            {
                writer.WritePropertyName("soundFemale");
                writer.Write(valueData.soundFemale);
            }
            if (valueData.soundTime > 0.0f)
            {
                writer.WritePropertyName("soundTime");
                writer.Write(valueData.soundTime);
            }
            if (valueData.placeOnWorld)
            {
                writer.WritePropertyName("placeOnWorld");
                writer.Write(valueData.placeOnWorld);
            }
            // The ground-target timing and sound are kept only alongside a non-empty
            // groundTargetEffectResource.
            if (!string.IsNullOrEmpty(valueData.groundTargetEffectResource))
            {
                writer.WritePropertyName("groundTargetEffectResource");
                writer.Write(valueData.groundTargetEffectResource);
                if (valueData.groundTargetEffectStartTime > 0.0f)
                {
                    writer.WritePropertyName("groundTargetEffectStartTime");
                    writer.Write(valueData.groundTargetEffectStartTime);
                }
                if (valueData.groundTargetEffectDuration > 0.0f)
                {
                    writer.WritePropertyName("groundTargetEffectDuration");
                    writer.Write(valueData.groundTargetEffectDuration);
                }
                if (!string.IsNullOrEmpty(valueData.groundTargetEffectSound))
                {
                    writer.WritePropertyName("groundTargetEffectSound");
                    writer.Write(valueData.groundTargetEffectSound);
                }
            }
            // The target-effect settings (world placement, duration, end effect, link) are emitted
            // only when targetEffectResource is non-empty.
            if (!string.IsNullOrEmpty(valueData.targetEffectResource))
            {
                writer.WritePropertyName("targetEffectResource");
                writer.Write(valueData.targetEffectResource);
                if (valueData.targetPlaceOnWorld)
                {
                    writer.WritePropertyName("targetPlaceOnWorld");
                    writer.Write(valueData.targetPlaceOnWorld);
                }
                if (valueData.targetEffectDuration > 0.0f)
                {
                    writer.WritePropertyName("targetEffectDuration");
                    writer.Write(valueData.targetEffectDuration);
                }
                if (!string.IsNullOrEmpty(valueData.targetEndEffectResource))
                {
                    writer.WritePropertyName("targetEndEffectResource");
                    writer.Write(valueData.targetEndEffectResource);
                }
                if (valueData.targetEffectLink)
                {
                    writer.WritePropertyName("targetEffectLink");
                    writer.Write(valueData.targetEffectLink);
                }
            }
            // The first-target group mirrors the target group field for field, with its own
            // independent gating.
            if (!string.IsNullOrEmpty(valueData.firstTargetEffectResource))
            {
                writer.WritePropertyName("firstTargetEffectResource");
                writer.Write(valueData.firstTargetEffectResource);
                if (valueData.firstTargetPlaceOnWorld)
                {
                    writer.WritePropertyName("firstTargetPlaceOnWorld");
                    writer.Write(valueData.firstTargetPlaceOnWorld);
                }
                if (valueData.firstTargetEffectDuration > 0.0f)
                {
                    writer.WritePropertyName("firstTargetEffectDuration");
                    writer.Write(valueData.firstTargetEffectDuration);
                }
                if (!string.IsNullOrEmpty(valueData.firstTargetEndEffectResource))
                {
                    writer.WritePropertyName("firstTargetEndEffectResource");
                    writer.Write(valueData.firstTargetEndEffectResource);
                }
                if (valueData.firstTargetEffectLink)
                {
                    writer.WritePropertyName("firstTargetEffectLink");
                    writer.Write(valueData.firstTargetEffectLink);
                }
            }
            // shakeCameraDecay is written only while shakeCamera is true, so a positive decay on a
            // false flag is not written.
            if (valueData.shakeCamera)
            {
                writer.WritePropertyName("shakeCamera");
                writer.Write(valueData.shakeCamera);
                if (valueData.shakeCameraDecay > 0.0f)
                {
                    writer.WritePropertyName("shakeCameraDecay");
                    writer.Write(valueData.shakeCameraDecay);
                }
            }
            // The at-first shake flag carries its own decay, gated the same way as the regular
            // shake.
            if (valueData.shakeCameraAtFirst)
            {
                writer.WritePropertyName("shakeCameraAtFirst");
                writer.Write(valueData.shakeCameraAtFirst);
                if (valueData.shakeCameraDecayAtFirst > 0.0f)
                {
                    writer.WritePropertyName("shakeCameraDecayAtFirst");
                    writer.Write(valueData.shakeCameraDecayAtFirst);
                }
            }
            if (valueData.effectLink)
            {
                writer.WritePropertyName("effectLink");
                writer.Write(valueData.effectLink);
            }
            // All bullet data is nested under flyToTarget. Inside it, bulletEffectResource and
            // bulletStartTime are written unconditionally, even when empty or zero. The extra
            // start times need values above zero, and the three curves need to be non-null.
            if (valueData.flyToTarget)
            {
                writer.WritePropertyName("flyToTarget");
                writer.Write(valueData.flyToTarget);
                if (valueData.fixFlyTargetPos)
                {
                    writer.WritePropertyName("fixFlyTargetPos");
                    writer.Write(valueData.fixFlyTargetPos);
                }
                writer.WritePropertyName("bulletEffectResource");
                writer.Write(valueData.bulletEffectResource);
                writer.WritePropertyName("bulletStartTime");
                writer.Write(valueData.bulletStartTime);
                if (valueData.bulletStartTime2 > 0.0f)
                {
                    writer.WritePropertyName("bulletStartTime2");
                    writer.Write(valueData.bulletStartTime2);
                }
                if (valueData.bulletStartTime3 > 0.0f)
                {
                    writer.WritePropertyName("bulletStartTime3");
                    writer.Write(valueData.bulletStartTime3);
                }
                if (valueData.forwardCurve != null)
                {
                    writer.WritePropertyName("forwardCurve");
                    SCurveData forwardCurve = new SCurveData(valueData.forwardCurve);
                    JsonMapper.ToJson(forwardCurve, writer);
                }
                if (valueData.upwardCurve != null)
                {
                    writer.WritePropertyName("upwardCurve");
                    SCurveData upwardCurve = new SCurveData(valueData.upwardCurve);
                    JsonMapper.ToJson(upwardCurve, writer);
                }
                if (valueData.rightwardCurve != null)
                {
                    writer.WritePropertyName("rightwardCurve");
                    SCurveData rightwardCurve = new SCurveData(valueData.rightwardCurve);
                    JsonMapper.ToJson(rightwardCurve, writer);
                }
            }
            // Any nonzero id is written, negative ones included.
            if (valueData.testSkillID != 0)
            {
                writer.WritePropertyName("testSkillID");
                writer.Write(valueData.testSkillID);
            }
            // The sentinel here is 1.0, not zero. It is an exact float comparison, so 0 and 1.0001
            // are both written and only exactly 1.0 is omitted.
            if (valueData.baseAnimSpeed != 1.0f)
            {
                writer.WritePropertyName("baseAnimSpeed");
                writer.Write(valueData.baseAnimSpeed);
            }
            // The sentinel here is -1. A value of 0 counts as real data and is written; only
            // exactly -1.0 is left out.
            if (valueData.canCancelTime != -1.0f)
            {
                writer.WritePropertyName("canCancelTime");
                writer.Write(valueData.canCancelTime);
            }
            // Closes the object opened at the top. The caller must have the writer at a point
            // where a value is expected, for example right after a property name or inside an
            // array.
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A key with exactly one hyphen, such as "boss-slash", splits into ["boss", "slash"]. The
        /// lookup then searches for "slash" in the skills of the character data returned for
        /// "boss". Keys with no hyphen, or with two or more (for example "a-b-c" yields three
        /// parts), are searched whole in the skillDB argument.
        /// </summary>
        public static bool TryGet(string key, Dictionary<string, SAttackResource> skillDB, out SAttackResource outputData)
        {
            var name = key;
            // A null key throws here, because Split is called on it before any check.
            var splits = name.Split(new[]{'-'});
            if(splits.Length==2)
            {
                // key is replaced before the character lookup. If GetData fails, "slash" is still
                // searched in the caller's skillDB, not the full "boss-slash".
                key = splits[1];
                SCharacterResourceData data;
                if (AbstractSingleton<GameDB>.Instance.GetData (splits [0], out data))
                {
                    // data.skills may itself be null; the null check below then reports failure.
                    skillDB = data.skills;
                }
            }
            // With no table, outputData is set to a default struct because an out parameter must
            // be assigned on every path. False tells the caller that this value is not a real
            // entry.
            if (skillDB != null)
            {
				return skillDB.TryGetValue (key, out outputData);
            }
            else
            {
                outputData = new SAttackResource();
                return false;
            }
        }
    }
    public partial struct SCharacterResourceData
    {
        /// <summary>
        /// Sets every field declared here to empty, zero or null. name becomes string.Empty, while
        /// the sound and effect strings become null. Because this is a struct method, it clears
        /// only the variable it is called on, not copies made earlier. scale is reset to 0, not 1.
        /// </summary>
        public void Reset()
        {
            name=string.Empty;
            walkSpeed=0.0f;
            scale=0.0f;
            runSpeed=0.0f;
            animationType=0;
            this.appearance=null;
            this.skills=null;
            deathSound=null;
            deathSoundFemale=null;
            appearEffect=null;
            textureChangeMap=null;
        }
        public string name;
	    public double walkSpeed;
	    public double runSpeed;
	    public double scale;
	    public int animationType;
        /// <summary>
        /// Skill name to attack data. TryGet searches this map when given a hyphenated
        /// "character-skill" key.
        /// </summary>
        public Dictionary<string, SAttackResource> skills;
        public List<SAppearance> appearance;
        public string deathSound;
        public string deathSoundFemale;
        public string appearEffect;
        /// <summary>
        /// A two-level string-keyed map whose inner values are strings; Reset drops the whole
        /// structure rather than clearing it.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> textureChangeMap;
}
}
