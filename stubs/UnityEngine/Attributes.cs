// Stand-in for the Unity engine: serialization attributes, read by Instantiate's copy.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
