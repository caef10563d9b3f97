/*
 * Closes BindReference over int as a component class, adding no members.
 */
namespace Eltato.NodeCanvas.Bind
{
    public class IntReference : BindReference<int>
    {
    }
}
