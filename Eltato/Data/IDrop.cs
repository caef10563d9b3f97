/*
 * Describes a drop: coin counts in three denominations, a list of item entries and a list of
 * Transform objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Eltato.Data
{
    public interface IDrop
    {
        int BronzeCoins { get; }
        int SilverCoins { get; }
        int GoldCoins { get; }
        List<ItemDropValue> DroppedItems { get; }

        List<Transform> DroppedObjects { get; }
    }
}
