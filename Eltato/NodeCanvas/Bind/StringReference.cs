/*
 * Closes BindReference over string as a component class, adding no members.
 */
namespace Eltato.NodeCanvas.Bind
{
    public class StringReference: BindReference<string>
    {
        
    }
}
