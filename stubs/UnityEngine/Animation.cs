// Stand-in for the Unity engine: animation. Plain: nothing moves. There is no art, so every clip a model is asked
// for is there and empty (length 0): an Animation keeps a state for each clip name it is asked for and remembers
// what it plays. AnimationCurve is real: it evaluates between its keys with their tangents.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once, Loop, ClampForever }

    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }

    public enum AnimationBlendMode { Blend }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public int intParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public float length { get { return 0f; } }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        readonly List<Transform> mixingTransforms = new List<Transform>();

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public AnimationClip clip { get; }
        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float weight { get; set; }
        public AnimationBlendMode blendMode { get; set; }

        public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }

        public void RemoveMixingTransform(Transform mix) { mixingTransforms.Remove(mix); }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public AnimationCullingType cullingType { get; set; }

        /// <summary>The state of the clip of that name; each name asked for has an (empty) clip.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState(clip != null && clip.name == name ? clip : new AnimationClip { name = name });
                return state;
            }
        }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>Plays the clip alone: its state is enabled and weighs fully, the others stop.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            foreach (AnimationState other in states.Values)
                if (other != state) other.enabled = false;
            state.enabled = true;
            state.weight = 1f;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys { get; }
        public int length { get { return keys.Length; } }
        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        /// <summary>The cubic Hermite curve through the keys; before the first and after the last key it holds or loops.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            Keyframe first = keys[0], last = keys[keys.Length - 1];
            float span = last.time - first.time;
            if (span > 0f && (time < first.time && preWrapMode == WrapMode.Loop || time > last.time && postWrapMode == WrapMode.Loop))
                time = first.time + ((time - first.time) % span + span) % span;
            if (time <= first.time) return first.value;
            if (time >= last.time) return last.value;
            int i = 1;
            while (keys[i].time < time) i++;
            Keyframe a = keys[i - 1], b = keys[i];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
