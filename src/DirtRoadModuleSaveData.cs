/*
 * Declares no fields, so the module's save data stores nothing of its own.
 */
namespace Celeste.Mod.DirtRoad;

public class DirtRoadModuleSaveData : EverestModuleSaveData {

    #region Save Data

    

    #endregion

}
