/*
 * Callback that supplies the ModuleUI for a given play module type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match
{
    public delegate ModuleUI dgOnGetModuleUI(PlayModuleType moduleType);
}
