/*
 * Serialized clip data holding the alpha value an alpha clip applies.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline {
  [Serializable]
  public class PlayerAlphaBehaviour : PlayableBehaviour {
    [SerializeField]
    private float alpha;

    public float Alpha => alpha;
  }
}
