/*
 * Holds a single Speed value, default 3, for the SmallSpider enemy as a Create-menu asset.
 */
using UnityEngine;

namespace Eltato.Data 
{
    [CreateAssetMenuAttribute(menuName = "Scriptable Objects/Settings Areas/Cave/SmallSpider", fileName = "SmallSpider")]
    public partial class SmallSpiderSettings : EnemyData 
    {
        public float Speed = 3f;
    }
}
