/*
 * Empty generic MonoBehaviour base whose subclasses each fix T to one concrete type.
 */
using UnityEngine;

namespace Eltato.NodeCanvas.Bind
{
    public class BindReference<T>: MonoBehaviour
    {
        
    }
}
