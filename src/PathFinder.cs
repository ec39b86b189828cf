using System;
using System.Linq;
using UnityEngine;

namespace Emblem
{
    public static class PathFinder
    {
        public static Transform Probe(string path)
        {
            return ProbeAll(path).FirstOrDefault();
        }

        // Every object at the path, hidden ones too, in sibling order; its first name may stand anywhere
        public static Transform[] ProbeAll(string path)
        {
            var names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0)
                return new Transform[0];

            var found = UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(transform => transform.name == names[0]);
            foreach (var name in names.Skip(1))
                found = found.SelectMany(parent => parent.Cast<Transform>().Where(child => child.name == name));
            return found.ToArray();
        }
    }
}
