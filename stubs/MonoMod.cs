// Plain stand-in for MonoMod's IL cursor and the loader's IL hooks, through Harmony.
using System.Reflection.Emit;
using HarmonyLib;
using MonoMod.Cil;

namespace MonoMod.Cil {
    public enum MoveType { After }

    public class ILContext(IEnumerable<CodeInstruction> instrs) {
        public delegate void Manipulator(ILContext il);
        public readonly List<CodeInstruction> Instrs = instrs.ToList();
    }

    public class ILCursor(ILContext il) {
        private int index;

        public bool TryGotoNext(MoveType moveType, params Func<CodeInstruction, bool>[] predicates) {
            int count = predicates.Length;
            for (int at = index; at + count <= il.Instrs.Count; at++) {
                if (Enumerable.Range(0, count).All(i => predicates[i](il.Instrs[at + i]))) {
                    index = at + count;
                    return true;
                }
            }
            return false;
        }

        public void EmitDelegate<T>(T callback) where T : Delegate =>
            il.Instrs.Insert(index++, CodeInstruction.CallClosure(callback));
    }
}

namespace MonoMod.Utils {
    public static class ILPatternMatching {
        public static bool MatchLdarg0(this CodeInstruction instr) => instr.IsLdarg(0);
        public static bool MatchLdfld<T>(this CodeInstruction instr, string name) =>
            instr.LoadsField(AccessTools.Field(typeof(T), name));

        public static bool MatchBr(this CodeInstruction instr, out object label) {
            // The label gets the operand even when the instruction is no branch; MonoMod's MatchBr
            // leaves it null then.
            label = instr.operand;
            return instr.opcode == OpCodes.Br || instr.opcode == OpCodes.Br_S;
        }
    }
}

namespace IL.Celeste {
    public static class OuiChapterPanel {
        private static readonly Harmony harmony = new("IL.Celeste");
        private static ILContext.Manipulator manipulators;

        public static event ILContext.Manipulator Render {
            add { manipulators += value; Repatch(); }
            remove { manipulators -= value; Repatch(); }
        }

        private static void Repatch() {
            harmony.UnpatchAll(harmony.Id);
            if (manipulators != null)
                harmony.Patch(AccessTools.Method(typeof(global::Celeste.OuiChapterPanel), "Render"),
                    transpiler: new HarmonyMethod(Transpiler));
        }

        private static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions) {
            ILContext il = new(instructions);
            manipulators(il);
            return il.Instrs;
        }
    }
}
