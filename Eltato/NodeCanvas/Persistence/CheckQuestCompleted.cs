/*
 * Condition task that passes when the bound quest counter reports itself completed. It checks the
 * same kind of counter that CompleteQuest ticks.
 */
using UnityEngine;
using NodeCanvas.Framework;
using Eltato.Achievements;
using Eltato.Persistence.QuestSystem;
using ParadoxNotion.Design;

namespace Eltato.NodeCanvas.Persistence {
	[Category("Eltato/Persistence")]
	public class CheckQuestCompleted : ConditionTask {

		[RequiredField]
		public BBParameter<QuestCounter> quest;

		protected override string info => $"Check Quest: {quest}";

		protected override bool OnCheck() {
			return quest.value.QuestIsCompleted();
		}
	}
}
