/*
 * The inputs of the scene object the player stands at: the interact press and the directions
 * pushed while interacting.
 */
using System;
using UnityEngine;

namespace Eltato.Inputs
{
    public class SceneObjectsInput : InputHandler
    {
        public event Action OnInteract;
        public event Action<Vector2> OnDirectionalInteract;

        public SceneObjectsInput(bool active) : base(active)
        {
            ListenPressed("Player/Interact", () => OnInteract?.Invoke());
            Listen("Player/Move", action => OnDirectionalInteract?.Invoke(action.value));
        }
    }
}
