/*
 * Base class for weapon special moves. Each move has a mana cost and a list of commands, and
 * supplies its own damage data, which may be null. Title turns the concrete type name into a
 * readable label through GetNiceString.
 */
using System;
using System.Collections.Generic;
using Eltato.BattleSystem;
using Eltato.Data;
using Eltato.Projectiles;
using Eltato.Shared;
using Eltato.Shared.ExtensionMethods;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Eltato.Data
{
    [Serializable]
    public abstract class SpecialMove
    {
        public abstract PlayerDamageData PlayerDamage { get; }
        [SerializeField] private int manaCost;

        public int ManaCost => manaCost;
        public List<SpecialCommand> Commands => commands;

        private string Title => GetType().Name.GetNiceString();

        [SerializeField] 
        private List<SpecialCommand> commands = new();
    }
}
