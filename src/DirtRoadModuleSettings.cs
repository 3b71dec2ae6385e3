/*
 * Declares no options; the module names it as its settings type.
 */
namespace Celeste.Mod.DirtRoad;

public class DirtRoadModuleSettings : EverestModuleSettings {

    #region Options

    

    #endregion
}
