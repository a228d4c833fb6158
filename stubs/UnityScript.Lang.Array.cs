// Stand-in for UnityScript's Array, which no registry serves: a list of objects with the members
// EZParallax calls, on .NET's own collections.
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang {
    public class Array {
        public delegate int Comparison(object x, object y);

        private readonly List<object> items = new List<object>();

        public static implicit operator Array(System.Array builtin) {
            var array = new Array();
            array.items.AddRange(builtin.Cast<object>());
            return array;
        }

        public void Push(object item) => items.Add(item);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();
        public void sort(Comparison comparison) => items.Sort((x, y) => comparison(x, y));

        public System.Array ToBuiltin(System.Type type) {
            var builtin = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                builtin.SetValue(items[i], i);
            return builtin;
        }
    }
}
