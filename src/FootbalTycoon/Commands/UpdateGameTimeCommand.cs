/*
 * Advances the in-game clock on a one-second schedule while the scene's user allows it, then
 * updates the transfer market for the current game time.
 */
using SyroLio.Core;

using FootbalTycoon.GameLogic.Tasks;
using FootbalTycoon.UI.Game;
using FootbalTycoon.UI.Game.Components;

namespace FootbalTycoon.Commands
{
    public sealed class UpdateGameTimeCommand : StateWithTypeCommand<GameSceneController>
    {
        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            ScheduleUpdate(1, true);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            // When this flag is false the whole tick is skipped, so neither the clock nor the
            // market moves.
            if(!Controller.Model.User.TimeCanBeUpdated)
                return;

            // Each tick adds GameMinutesPerRealSeconds minutes. For example, a value of 10 moves
            // the clock 10 game minutes per tick.
            MainSingletonController.Instance.UpdateTime(Controller.Model.User.CurrentGameTime.AddMinutes(AppConfig.General.GameMinutesPerRealSeconds));
            MainSingletonController.Instance.UpdateTransferMarket(Controller.Model.User.CurrentGameTime, 1);
        }
    }
}
