using Celeste.Mod.Entities;
using Monocle;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using MonoMod.Utils;
using System;
using Mono.Cecil;
using Microsoft.Xna.Framework;
using Steamworks;

namespace Celeste.Mod.DirtRoad;

public class DirtRoadModule : EverestModule {

    public static DirtRoadModule Instance { get; private set; }

    public override Type SettingsType => typeof(DirtRoadModuleSettings);
    public static DirtRoadModuleSettings Settings => (DirtRoadModuleSettings) Instance._Settings;

    public override Type SessionType => typeof(DirtRoadModuleSession);
    public static DirtRoadModuleSession Session => (DirtRoadModuleSession) Instance._Session;

    public override Type SaveDataType => typeof(DirtRoadModuleSaveData);
    public static DirtRoadModuleSaveData SaveDataa => (DirtRoadModuleSaveData) Instance._SaveData;

    public DirtRoadModule() {
        Instance = this;
#if DEBUG
        // debug builds use verbose logging
        Logger.SetLogLevel(nameof(DirtRoadModule), LogLevel.Verbose);
#else
        // release builds use info logging to reduce spam in log files
        Logger.SetLogLevel(nameof(DirtRoadModule), LogLevel.Info);
#endif
    }

    public override void Load() {
        IL.Celeste.OuiChapterPanel.Render += OuiChapterPanelOnRender;
    }

    public override void Unload() {
        IL.Celeste.OuiChapterPanel.Render -= OuiChapterPanelOnRender;
    }

    private static void OuiChapterPanelOnRender(ILContext il) {
        ILCursor cursor = new(il);
        if (!cursor.TryGotoNext(MoveType.After, i => i.MatchBr(out _),
            i => i.MatchLdarg0(), i => i.MatchLdfld<OuiChapterPanel>("chapter"))) {
            Logger.Log(LogLevel.Info, "DEBUG", "fuck");
            return;
        }

        string ReplaceTitle(string orig) {
            if (SaveData.Instance.LastArea_Safe.SID == "uniquesubfolder/evenmoreuniquesubfolder/dirtroad")
                return "really! believe me!";
            return orig;
        }

        cursor.EmitDelegate(ReplaceTitle);
    }

}
