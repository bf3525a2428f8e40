// A plain stand-in for the UnityScript (Boo) runtime that Unity ships: only the calls that menuscript and menuscript2 make.
namespace Boo.Lang.Runtime {
    public static class RuntimeServices {
        public static string op_Addition(string left, string right) => left + right;

        public static object Coerce(object value, System.Type type) => System.Convert.ChangeType(value, type);
    }
}

namespace UnityScript.Lang {
    public static class UnityRuntimeServices {
        public static System.Collections.IEnumerator GetEnumerator(object collection) => ((System.Collections.IEnumerable)collection).GetEnumerator();

        // Writes a changed value type back into its collection; the threads enumerated here are objects, so nothing is written.
        public static void Update(System.Collections.IEnumerator enumerator, object current) {
        }
    }
}
