// Plain stand-in host: the game, its engine, its loader and Steam. A yield lasts a frame (Scene.Update).
using System.Collections;
using Monocle;

namespace Monocle {
    public class Entity {
        private readonly List<Coroutine> coroutines = new();
        public void Add(Coroutine coroutine) => coroutines.Add(coroutine);
        public virtual void Awake(Scene scene) { }
        public void Update() => coroutines.ForEach(coroutine => coroutine.Update());
    }

    public class Coroutine(IEnumerator routine) {
        public void Update() => routine.MoveNext();
    }

    public class Scene {
        public readonly Tracker Tracker = new();
        public void Update() => Tracker.ForEach(entity => entity.Update());

        public void Add(Entity entity) {
            Tracker.Add(entity);
            // Awakes at once; Monocle queues the entity until its next list update.
            entity.Awake(this);
        }
    }

    public class Tracker : List<Entity> {
        public T GetEntity<T>() where T : Entity => this.OfType<T>().FirstOrDefault();
    }

    public class StateMachine {
        public int State;
        public bool Locked;
    }
}

namespace Celeste {
    public class Level : Scene {
        public bool PauseLock, Completed;
        /// <summary>
        /// Sets a flag only; the game's version wipes out and ends the level.
        /// </summary>
        public void CompleteArea(bool wipe, bool skipWipe, bool skipScreen) => Completed = true;
    }

    public class Player : Entity {
        public readonly StateMachine StateMachine = new();
    }

    public abstract class CutsceneEntity : Entity {
        public abstract void OnBegin(Level level);
        public abstract void OnEnd(Level level);
        public void EndCutscene(Level level) => OnEnd(level);

        public override void Awake(Scene scene) {
            base.Awake(scene);
            OnBegin((Level) scene);
        }
    }

    public static class Textbox {
        public static IEnumerator Say(string id) {
            string[] lines = File.ReadAllLines("Dialog/English.txt");
            Console.WriteLine(lines[Array.IndexOf(lines, id + "=") + 1].Trim());
            // Yields nothing; the game's version shows a textbox and waits until it closes.
            return Array.Empty<object>().GetEnumerator();
        }
    }

    public struct AreaKey {
        public string SID;
    }

    public class SaveData {
        public static readonly SaveData Instance = new();
        public AreaKey LastArea_Safe;
    }

    public class OuiChapterPanel(string label) {
        private string chapter = label;
        public void Render() => Console.WriteLine(chapter != null ? chapter : "-");
    }
}

namespace Celeste.Mod {
    public class EverestModuleSettings { }
    public class EverestModuleSession { }
    public class EverestModuleSaveData { }

    public abstract class EverestModule {
        public object _Settings, _Session, _SaveData;
        public abstract Type SettingsType { get; }
        public abstract Type SessionType { get; }
        public abstract Type SaveDataType { get; }
        public abstract void Load();
        public abstract void Unload();
    }

    public enum LogLevel { Verbose, Info }

    public static class Logger {
        private static readonly Dictionary<string, LogLevel> levels = new();
        public static void SetLogLevel(string tag, LogLevel level) => levels[tag] = level;

        public static void Log(LogLevel level, string tag, string text) {
            if (level >= levels.GetValueOrDefault(tag))
                Console.WriteLine($"[{tag}] {text}");
        }
    }
}

namespace Celeste.Mod.Entities {
    public class CustomEventAttribute(string id) : Attribute {
        public readonly string ID = id;
    }
}

namespace Steamworks {
    public struct ScreenshotReady_t { }

    public class Callback<T> {
        internal static Action<T> Handlers;
        public static Callback<T> Create(Action<T> handler) {
            Handlers += handler;
            return new();
        }
    }

    public static class SteamScreenshots {
        public static int Taken;
        public static void TriggerScreenshot() {
            Taken++;
            // Handlers run at once, where Steam delivers this callback later through its callback
            // pump.
            Callback<ScreenshotReady_t>.Handlers?.Invoke(default);
        }
    }
}
