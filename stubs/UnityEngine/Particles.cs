// Stand-in for the Unity engine: particle effects. Plain: no particle is drawn; systems and emitters keep their
// settings.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public bool enableEmission { get; set; } = true;

        public void Play() { }

        public void Play(bool withChildren) { }

        public void Clear(bool withChildren) { }

        public void Emit(int count) { }

        public float playbackSpeed { get; set; } = 1f;
    }

    /// <summary>Unity 4's legacy particles.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public bool useWorldSpace { get; set; }

        public void Emit() { }

        public void Emit(int count) { }

        public void ClearParticles() { }
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
    }
}
