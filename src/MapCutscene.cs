/*
 * Runs a map-event cutscene that freezes the player, shows dialog, then picks a follow-up line by
 * whether Steam reported a screenshot since the cutscene woke; if not, it triggers nine
 * screenshots itself first. The static callback is created once and sets a static flag that each
 * Awake clears. Ending completes the area.
 */
using System.Collections;
using Celeste.Mod.Entities;
using Monocle;
using Steamworks;

namespace Celeste.Mod.DirtRoad;

[CustomEvent("DirtRoad/MapCutscene")]
public class MapCutscene : CutsceneEntity {
    private static Callback<ScreenshotReady_t> ScreenshotReady;
    private static bool ManualScreenshotted;
    
    public override void Awake(Scene scene) {
        base.Awake(scene);
        ManualScreenshotted = false;
        if (ScreenshotReady == null)
            ScreenshotReady = Callback<ScreenshotReady_t>.Create(OnScreenshotReady);
    }
    
    private static void OnScreenshotReady(ScreenshotReady_t callback) {
        ManualScreenshotted = true;
    }

    public override void OnBegin(Level level) {
        Add(new Coroutine(Cutscene(level)));
    }

    private IEnumerator Cutscene(Level level) {
        Player player = level.Tracker.GetEntity<Player>();
        // Without a player the coroutine stops here and EndCutscene is never called.
        if (player == null)
            yield break;

        player.StateMachine.State = 11;
        player.StateMachine.Locked = true;
        // PauseLock keeps the pause menu from opening during the cutscene.
        level.PauseLock = true;
        
        yield return Textbox.Say("uniquedialogid_incrediblecutscene_dialog");

        if (ManualScreenshotted)
        {
            yield return Textbox.Say("dirtroad_bunny_ss");
        } else
        {
            for (int i = 0; i < 9; i++)
            {
                SteamScreenshots.TriggerScreenshot();
                // Waits 0.3 seconds after each of the nine triggers.
                yield return 0.3f;
            }
            yield return Textbox.Say("dirtroad_bunny_ss2");
        }

        EndCutscene(level);
    }

    public override void OnEnd(Level level) {
        level.CompleteArea(false, false, false);
    }
}
