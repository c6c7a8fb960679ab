// Stand-in for the older patching API, handing on to HarmonyLib.
using System.Reflection;

namespace Harmony
{
    public class HarmonyMethod : HarmonyLib.HarmonyMethod
    {
        public HarmonyMethod(MethodInfo method) : base(method)
        {
        }
    }

    public class HarmonyInstance
    {
        private HarmonyLib.Harmony harmony;

        public static HarmonyInstance Create(string id)
        {
            return new HarmonyInstance { harmony = new(id) };
        }

        public void Patch(MethodBase original, HarmonyMethod prefix, HarmonyMethod postfix, HarmonyMethod transpiler)
        {
            this.harmony.Patch(original, prefix, postfix, transpiler);
        }
    }
}
