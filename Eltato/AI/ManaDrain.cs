/*
 * Drains the player's mana toward its owner. For Duration seconds after it is enabled, every
 * SpawnOrbsTime seconds it takes a random share of the player's current mana (OrbManaPercentAmount,
 * a fraction range) and sends it as a pooled orb from the player to the owner. An orb leaves away
 * from the owner at OrbSpeed, turns toward it at OrbRotationSpeed degrees per second, and goes back
 * to its pool once within OrbDisappearDistance of it.
 */
using System.Collections.Generic;
using Eltato.ObjectPooling;
using Eltato.Player.References;
using Eltato.Shared.ExtensionMethods;
using UnityEngine;

namespace Eltato.AI
{
    public class ManaDrain : MonoBehaviour
    {
        [SerializeField] private Transform orbPrefab;

        private readonly List<Orb> orbs = new List<Orb>();
        private float time;
        private float spawnTimer;

        public Transform Owner { get; set; }
        public Vector2 OrbManaPercentAmount { get; set; }
        public float SpawnOrbsTime { get; set; }
        public float OrbSpeed { get; set; }
        public float OrbRotationSpeed { get; set; }
        public float OrbDisappearDistance { get; set; }
        public float Duration { get; set; }

        private class Orb
        {
            public Transform transform;
            public Vector2 direction;
        }

        private void OnEnable()
        {
            time = 0;
            spawnTimer = 0;
        }

        private void Update()
        {
            MoveOrbs();

            time += Time.deltaTime;
            if (time > Duration) return;
            spawnTimer += Time.deltaTime;
            if (spawnTimer < SpawnOrbsTime) return;
            spawnTimer -= SpawnOrbsTime;
            SpawnOrb();
        }

        private void SpawnOrb()
        {
            PlayerReference.DrainMana(PlayerReference.Attributes.CurrentMP * OrbManaPercentAmount.RandomRange());

            var orb = orbPrefab.SpawnPooledObject(PlayerReference.PlayerCenter.position);
            var away = (Vector2)(orb.position - Owner.position);
            orbs.Add(new Orb { transform = orb, direction = away.normalized });
        }

        private void MoveOrbs()
        {
            foreach (var orb in orbs.ToArray())
            {
                var toOwner = (Vector2)(Owner.position - orb.transform.position);
                if (toOwner.magnitude <= OrbDisappearDistance)
                {
                    orb.transform.ReturnToPool();
                    orbs.Remove(orb);
                    continue;
                }

                var maxTurn = OrbRotationSpeed * Time.deltaTime;
                var turn = Mathf.Clamp(Vector2.SignedAngle(orb.direction, toOwner), -maxTurn, maxTurn);
                orb.direction = Quaternion.Euler(0f, 0f, turn) * orb.direction;
                orb.transform.position += (Vector3)(orb.direction * (OrbSpeed * Time.deltaTime));
            }
        }
    }
}
