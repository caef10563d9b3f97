/*
 * Holds tuning values for the Bandit enemy as an asset the Create menu can produce, with fields
 * grouped under headers for small jumps, big jump, dash, steal and trail. Field initializers only
 * seed newly created assets; when a saved asset loads, its serialized values replace them.
 */
using UnityEngine;
using Eltato.Effects;

namespace Eltato.Data
{
    [CreateAssetMenu(menuName = "Scriptable Objects/Settings Areas/City/Bandit", fileName = "Bandit")]
    public class BanditSettings : EnemyData
    {
        public float DeathDuration = 3;
        public float PatrolTimeToTurn = 2.5f;
        [Range(0.01f, 1)] public float FlipUpdateTime = 0.2f;

        [VectorSlider(1, 8)] public Vector2 PatrolSpeedRange = new Vector2(3, 4);
        [VectorSlider(1, 8)] public Vector2 FollowSpeedRange = new Vector2(3.5f, 4.5f);
        [VectorSlider(1, 8)] public Vector2 RunSpeedRange = new Vector2(3.5f, 4.5f);

        [Header("Small Jumps")]
        public int SmallJumpsAmount = 2;
        [VectorSlider(-2, 2)] public Vector2 SmallJumpXRange = new Vector2(-1, 1);
        [VectorSlider(2, 6)] public Vector2 SmallJumpYRange = new Vector2(3, 4);

        [Header("Big Jump")]
        [VectorSlider(-2, 2)] public Vector2 BigJumpXRange = new Vector2(-1, 1);
        [VectorSlider(2, 6)] public Vector2 BigJumpYRange = new Vector2(4, 5);

        [Header("Dash")]
        public AnimationCurve DashCurve = new AnimationCurve(new Keyframe(0, 0, Mathf.Sqrt(3), Mathf.Sqrt(3)),
                                                             new Keyframe(1, 1, 0, 0));
        [Range(0.2f, 1)] public float DashDuration = 0.5f;
        [Range(1, 8)] public float DashDistance = 4;

        [Header("Steal")]
        [VectorSlider(0.001f, 1)] public Vector2 StealPercentage = new Vector2(0.15f, 0.2f);

        [Header("Trail Generator")]
        public TrailData TrailData = new TrailData(0.05f, 0.5f, 1);
    }
}
