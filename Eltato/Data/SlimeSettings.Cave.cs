/*
 * Holds the Slime enemy's move and rotation speeds; CreateAssetMenuAttribute is the full name of
 * the same Unity attribute the other assets use.
 */
using UnityEngine;

namespace Eltato.Data 
{
    [CreateAssetMenuAttribute(menuName = "Scriptable Objects/Settings Areas/Cave/Slime", fileName = "Slime")]
    public partial class SlimeSettings : EnemyData 
    {
        [Range(0.3f, 2)] public float MoveSpeed = 1;
        [Range(5, 200)] public float RotationSpeed = 60;
    }
}
