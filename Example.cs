/*
 * Loads the mod, sets the last area's SID from the first argument or a default, and renders the
 * chapter panel. It then updates a level holding a player and the DirtRoad/MapCutscene entity
 * twenty-one times, screenshotting after the first if asked, prints the resulting state, unloads
 * and renders again.
 */
#:project src/DirtRoad.csproj
#:property PublishAot=false
using System.Reflection;
using Celeste;
using Celeste.Mod.DirtRoad;
using Celeste.Mod.Entities;
using Monocle;
using Steamworks;

DirtRoadModule module = new();
module.Load();
SaveData.Instance.LastArea_Safe.SID = args.FirstOrDefault("uniquesubfolder/evenmoreuniquesubfolder/dirtroad");
OuiChapterPanel panel = new("Chapter 1");
panel.Render();

Level level = new();
Player player = new();
level.Add(player);
// First throws if no type carries this ID.
Type cutscene = typeof(DirtRoadModule).Assembly.GetTypes()
    .First(type => type.GetCustomAttribute<CustomEventAttribute>()?.ID == "DirtRoad/MapCutscene");
level.Add((Entity) Activator.CreateInstance(cutscene)!);
level.Update();
if (args.Contains("screenshot"))
    SteamScreenshots.TriggerScreenshot(); // the player's own
for (int frame = 0; frame < 20; frame++)
    level.Update();
Console.WriteLine($"state {player.StateMachine.State}, locked {player.StateMachine.Locked}, pause lock {level.PauseLock}, "
    + $"screenshots {SteamScreenshots.Taken}, complete {level.Completed}");

module.Unload();
panel.Render();
