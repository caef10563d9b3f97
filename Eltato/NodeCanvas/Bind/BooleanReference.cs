/*
 * Closes BindReference over bool as a component class, adding no members.
 */
using UnityEngine;

namespace Eltato.NodeCanvas.Bind
{
    public class BooleanReference : BindReference<bool>
    {
    }
}
