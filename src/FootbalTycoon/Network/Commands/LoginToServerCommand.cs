/*
 * Brings the Facebook service to a logged-in state, one asynchronous step at a time.
 * RecursiveLogin starts initialization and runs again from its callback. Once initialized, it
 * starts a login, and FacebookService_OnLoggedIn finishes the command with that login's outcome.
 * If a user is already logged in, the command finishes with success straight away.
 */
using FootbalTycoon.Domain;
using SyroLio.Core;
using SyroLio.Facebook;
using UnityEngine;
using UnityEngine.Networking;

namespace FootbalTycoon.Network.Commands
{
	public sealed class LoginToServerCommand : StateCommand
	{
		private bool _isNewlyCreated;

		public bool IsNewlyCreated
		{
			get { return _isNewlyCreated; }
		}
		
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			RecursiveLogin();
		}

		/// <summary>
		/// Each branch returns after handing control to a callback, so no more than one service
		/// call is pending at a time.
		/// </summary>
		private void RecursiveLogin()
		{
			if (!MonoSingleton<FacebookService>.Instance.IsInitialized)
			{
				MonoSingleton<FacebookService>.Instance.Initialize(FacebookService_OnInitialized);
				return;
			}

			if (!MonoSingleton<FacebookService>.Instance.IsLoggedIn)
			{
				MonoSingleton<FacebookService>.Instance.Login(FacebookService_OnLoggedIn);
				return;
			}

			FinishCommand(true);
		}

        private void FacebookService_OnInitialized()
        {
            RecursiveLogin();
        }

        private void FacebookService_OnLoggedIn(bool isSuccess)
		{
			if (!isSuccess)
			{
				FinishCommand(false);
				return;
			}

			FinishCommand(true);
		}
	}
}
