/*
 * Declares no fields; the module names it as its per-session data type.
 */
namespace Celeste.Mod.DirtRoad;

public class DirtRoadModuleSession : EverestModuleSession {

    #region Session Data
    

    #endregion

}
