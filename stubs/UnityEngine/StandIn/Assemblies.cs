// Stand-in for the Unity engine: the player's scripts, as Unity knows every script of the build. Not Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    static class Assemblies
    {
        /// <summary>The loaded assemblies and, loaded on demand, every assembly they reference.</summary>
        internal static List<Assembly> All()
        {
            var all = AppDomain.CurrentDomain.GetAssemblies().ToList();
            for (int i = 0; i < all.Count; i++)
                foreach (AssemblyName r in all[i].GetReferencedAssemblies())
                {
                    if (all.Any(a => a.GetName().Name == r.Name)) continue;
                    try { all.Add(Assembly.Load(r)); } catch (Exception) { }
                }
            return all;
        }
    }
}
