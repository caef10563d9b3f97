using UnityEngine;
using Eltato.Data;

namespace Eltato.NodeCanvas.Bind
{
    /// <summary>
    /// Binds relic item data by type; needs the Eltato.Data namespace for RelicItemData.
    /// </summary>
    public class RelicReference : BindReference<RelicItemData>
    {
    }
}
