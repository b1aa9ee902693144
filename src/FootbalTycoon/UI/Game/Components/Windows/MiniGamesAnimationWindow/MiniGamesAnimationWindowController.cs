/*
 * Pop-up that plays one mini-game animation. On start it takes a ParamsClass from the first
 * argument and loads a prefab whose path ends in the enum name of its AnimationType. It parents
 * the instance under AnimationsContainerGo and starts it with the goal text. When the animator
 * reports that it finished, the window raises its own OnFinished_Event with itself. The window
 * does not close itself, so closing is left to whoever handles that event.
 */
using System;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow
{
	public sealed class MiniGamesAnimationWindowController : PopUpWindowController
	{
		/// <summary>
		/// Member names are formatted into the prefab path, so Goal3 loads
		/// "Game/Components/MiniGames/Animations/Goal3". Renaming a member requires renaming its
		/// prefab.
		/// </summary>
		public enum EMiniGameAnimationType
		{
			Goal1,
			Goal2,
			Goal3,
			Goal4,
			Goal5,
			Goal6,
			Goal7,
			Goal8,
			Miss,
			Celebration1,
			Celebration2,
			Celebration3,
			Celebration4,
			Celebration5,
			Celebration6,
			Celebration7,
			Celebration8,
			Injury,
			FeintLose,
			FeintWin,
			PenaltyDownLeftGoal,
			PenaltyDownLeftSave,
			PenaltyDownRightGoal,
			PenaltyDownRightSave,
			PenaltyMiddleGoal,
			PenaltyMiddleSave,
			PenaltyUpLeftGoal,
			PenaltyUpLeftSave,
			PenaltyUpRightGoal,
			PenaltyUpRightSave,
			TackleWin,
			TackleLose,
		}

		public class ParamsClass
		{
			public readonly EMiniGameAnimationType AnimationType;
			public readonly string                 goalTxt;

			public ParamsClass(EMiniGameAnimationType animationType, string goalTxt)
			{
				AnimationType = animationType;
				this.goalTxt = goalTxt;
			}
		}

		private const string kAnimPrefabFilePathFormat = "Game/Components/MiniGames/Animations/{0}";

		[SerializeField] protected GameObject AnimationsContainerGo;

		public EMiniGameAnimationType AnimationType;

		public ParamsClass Params;

		public event Action<MiniGamesAnimationWindowController> OnFinished_Event;

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);

			// The first argument must be a ParamsClass; an empty array or another type throws here
			// before any prefab is loaded.
			Params = (ParamsClass) args[0];
			AnimationType = Params.AnimationType;
			var animPrefab = SyroLio.UI.PrefabFactory.InstantiatePrefab(string.Format(kAnimPrefabFilePathFormat, AnimationType));
			var animator = animPrefab.GetComponent<MiniGamesAnimator>();
			// Passing false keeps the prefab's local position, rotation and scale relative to the
			// container.
			animator.transform.SetParent(AnimationsContainerGo.transform, false);
			animator.OnFinished_Event += Animator_OnFinished_Handler;
			animator.StartAnimation(Params.goalTxt);
		}

		private void Animator_OnFinished_Handler(MiniGamesAnimator animator)
		{
			// Unsubscribing before relaying means each animator's finish is forwarded once.
			animator.OnFinished_Event -= Animator_OnFinished_Handler;
			OnFinished_Event.SafeInvoke(this);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
		}
	}
}
