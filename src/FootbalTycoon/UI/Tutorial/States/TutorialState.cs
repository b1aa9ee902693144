/*
 * Base class for tutorial states bound to one controller type. It takes the controller from the
 * start arguments and freezes the user's game time while the state runs, then unfreezes it on
 * release. Subclasses call its DecrementTutorialRemainingSteps to save progress.
 */
using SyroLio.Core;
using SyroLio.UI;

namespace FootbalTycoon.UI.Tutorial.States
{
    public abstract class TutorialState<TargetControllerType> : StateWithTypeCommand<TutorialManager> where TargetControllerType : class
    {
        protected TargetControllerType _targetController;

        protected TutorialState() : base()
        {}

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // The second start argument must be the target controller. An argument of another type
            // yields null through the as cast.
            _targetController = args[1] as TargetControllerType;
            MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = true;
        }

        protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();
            MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = false;
        }

        protected TutorialStep DecrementTutorialRemainingSteps()
        {
            // The saved step is looked up by the target controller type, decremented and
            // persisted. The same object is returned so callers can read the new counters.
            TutorialStep step = Controller.GetStep(typeof(TargetControllerType));
            step.DecrementRemainingSteps();
            MonoSingleton<TutorialManager>.Instance.UpdateTutorialData();

            return step;
        }
    }
}
