/*
 * NodeCanvas action tasks that save and load persisted state, complete achievements and tick quest
 * counters, each ending successfully in the same call that runs it. SavePersistentState hands
 * saving to the agent's own IPersistentState. SaveState and LoadState choose their storage key the
 * same way. The other tasks act on an object bound through a blackboard parameter.
 */
using NodeCanvas.Framework;
using Eltato.Persistence;
using Eltato.Achievements;
using Eltato.Level;
using Eltato.Persistence.QuestSystem;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Persistence {
    [Category("Eltato/Persistence")]
    [Description("Saves data from a Component that has IPersistentState")]
    public class SavePersistentState : ActionTask<IPersistentState> {

        /// <summary>
        /// Saving is delegated entirely to the agent component, so what gets written is decided by
        /// its SaveState implementation.
        /// </summary>
        protected override void OnExecute() {
            agent.SaveState();
            EndAction(true);
        }

    }

    [Category("Eltato/Persistence")]
    [Description("Tick achievement")]
    public class TickAchievement : ActionTask {

        public BBParameter<AchievementData> achievement;

        protected override string info => $"{name}: {achievement}";

        protected override void OnExecute() {
            achievement.value.Complete();
            EndAction(true);
        }

    }

    [Category("Eltato/Persistence")]
    [Description("Adds a value to an int achievement")]
    public class AddIntAchievement : ActionTask {

        public BBParameter<IntAchievementData> intAchievement;
        /// <summary>
        /// Defaults to 1, so the task works as a plain increment unless another amount is bound.
        /// </summary>
        public BBParameter<int> summedAmount = 1;

        protected override void OnExecute() {
            intAchievement.value.AddAmount(summedAmount.value);
            EndAction(true);
        }
    }

    [Category("Eltato/Persistence")]
    [Description("Save state serialized data of type T")]
    public class SaveState<T> : ActionTask {

        public BBParameter<T> currentState;
        public BBParameter<bool> keyWithRoom = true;

        protected override string info => $"Save State {currentState}";

        protected override void OnExecute() {
			// With keyWithRoom, the key combines the current room's prefab name and the agent's
			// GameObject, so objects with the same name in different rooms get separate entries.
			// Otherwise the key is only the GameObject name.
			if(keyWithRoom.value)
				PersistenceManager.Save(PersistenceManager.GetTypeKey(LevelManager.CurrentRoomInfo.PrefabName, agent.gameObject), currentState.value);
			else
				PersistenceManager.Save(agent.gameObject.name, currentState.value);
			EndAction(true);
        }
    }

    [Category("Eltato/Persistence")]
    [Description("Load state serialized data of type T")]
    public class LoadState<T> : ActionTask {

        public BBParameter<T> defaultState;
        [Header("In")]
        public BBParameter<bool> keyWithRoom = true;

        [Header("Out")]
        public BBParameter<T> currentState;

        protected override string info => $"Load State {currentState}";

        protected override void OnExecute() {
            // Must use the same keyWithRoom setting as the matching SaveState, or the two build
            // different keys and the saved value is not found.
            if(keyWithRoom.value) {
				var key = PersistenceManager.GetTypeKey(LevelManager.CurrentRoomInfo.PrefabName, agent.gameObject);
				currentState.value = PersistenceManager.Load(key, defaultState.value);
            } else {
				currentState.value = PersistenceManager.Load(agent.gameObject.name, defaultState.value);
            }
			EndAction(true);
		}
	}

	[Category("Eltato/Persistence")]
	public class CompleteQuest : ActionTask {

        [RequiredField]
        public BBParameter<QuestCounter> questCounter;

        /// <summary>
        /// The null check is on the parameter wrapper, and when it is null the label falls back to
        /// the bare task name.
        /// </summary>
        protected override string info { get {
                if(questCounter != null)
                    return $"{name}: {questCounter}";
                else
                    return name;
            }
        }

        protected override void OnExecute() {
			questCounter.value.Tick();
			EndAction(true);
		}

	}
}
