/*
 * Clip data whose exposed transform reference is resolved into a stored 2D position; if it
 * resolves to null, Position keeps its previous value.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline {
  [Serializable]
  public class PlayerMovementBehaviour : PlayableBehaviour {
    [SerializeField]
    private ExposedReference<Transform> position;

    public Vector2 Position { get; private set; }

    public void ResolveAll(IExposedPropertyTable resolver) {
      var transform = position.Resolve(resolver);

      if (transform != null)
        Position = transform.position;
    }
  }
}
