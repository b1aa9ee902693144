/*
 * Logs the Facebook user out, then finishes with success from the scheduled update rather than
 * immediately.
 */
using SyroLio.Core;
using SyroLio.Facebook;

namespace FootbalTycoon.Network.Commands
{
	public sealed class LogoutFromServerCommand : StateCommand
	{
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);
		
			MonoSingleton<FacebookService>.Instance.Logout();

			// Arms the update that OnScheduledUpdate answers by finishing the command.
			ScheduleUpdate(1.0f, false);
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			FinishCommand(true);
		}
	}
}
