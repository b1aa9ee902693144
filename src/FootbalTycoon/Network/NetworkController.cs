using System;
using FootbalTycoon.Network.Commands;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Facebook;
using SyroLio.UI;

namespace FootbalTycoon.Network
{
	/// <summary>
	/// Keeps the progress on the server in step with the device for the Facebook user. On login the newer side
	/// wins: a server save newer than the last one this device knows replaces the local progress, otherwise the
	/// local progress is uploaded.
	/// </summary>
	public sealed class NetworkController : MonoSingleton<NetworkController>
	{
		#region Events

		/// <summary>
		/// Raised when a login or a logout has gone through.
		/// </summary>
		public event Action Succeeded;

		#endregion

		#region Methods

		public void Login()
		{
			MonoCommand.Execute<LoginToServerCommand>()
				.AsyncToken.AddResponder(new Responder<StateCommand>(OnLoggedIn));
		}

		public void Logout()
		{
			MonoCommand.Execute<LogoutFromServerCommand>()
				.AsyncToken.AddResponder(new Responder<StateCommand>(OnLoggedOut));
		}

		/// <summary>
		/// Uploads only while a user is logged in.
		/// </summary>
		public void TryUploadProgress()
		{
			if (!MonoSingleton<FacebookService>.Instance.IsLoggedIn)
			{
				return;
			}

			MonoCommand.Execute<UploadProgressToServerCommand>()
				.AsyncToken.AddResponder(new Responder<StateCommand>(OnProgressUploaded));
		}

		private void OnLoggedIn(StateCommand command)
		{
			UpdatedAppModel.Instance.User.IsFacebookLoged = true;

			MonoCommand.Execute<DownloadTimeStampFromServerCommand>()
				.AsyncToken.AddResponder(new Responder<StateCommand>(OnTimeStampDownloaded));
		}

		/// <summary>
		/// A local timestamp of 0 counts as 1, the value the server's "no save" maps to, as the upload does.
		/// </summary>
		private void OnTimeStampDownloaded(StateCommand command)
		{
			long localTimeStamp = UpdatedAppModel.Instance.User.ServerTimeStamp;
			if ((command as DownloadTimeStampFromServerCommand).TimeStamp > (localTimeStamp != 0 ? localTimeStamp : 1))
			{
				MonoCommand.Execute<DownloadProgressFromServerCommand>()
					.AsyncToken.AddResponder(new Responder<StateCommand>(OnProgressDownloaded));
				return;
			}

			TryUploadProgress();
			ActionUtils.SafeInvoke(Succeeded);
		}

		private void OnProgressDownloaded(StateCommand command)
		{
			var download = command as DownloadProgressFromServerCommand;
			if (download.Dto != null)
			{
				ApplyProgress(download.Dto, download.TimeStamp);
			}

			ActionUtils.SafeInvoke(Succeeded);
		}

		private void OnProgressUploaded(StateCommand command)
		{
			ResponseDTO response = (command as UploadProgressToServerCommand).Dto;
			if (response != null)
			{
				UpdatedAppModel.Instance.User.ServerTimeStamp = response.TIMESTAMP;
				UpdatedAppModel.Instance.User.Save(StorageType.Documents);
			}
		}

		private void OnLoggedOut(StateCommand command)
		{
			UpdatedAppModel.Instance.User.IsFacebookLoged = false;
			UpdatedAppModel.Instance.User.Save(StorageType.Documents);
			ActionUtils.SafeInvoke(Succeeded);
		}

		/// <summary>
		/// Closes the open windows (the settings window saves its settings on close), saves the downloaded parts
		/// over the local ones and loads the loading scene, which builds the model again from the saved parts, as
		/// after a game reset.
		/// </summary>
		private void ApplyProgress(SaveDataDTO dto, long timeStamp)
		{
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();

			dto.User.ServerTimeStamp = timeStamp;
			dto.User.IsFacebookLoged = true;

			dto.User.Save(StorageType.Documents);
			dto.StadiumFacilities.Save(StorageType.Documents);
			dto.Championships.Save(StorageType.Documents);
			dto.Sponsors.Save(StorageType.Documents);
			dto.UserNews.Save(StorageType.Documents);
			dto.Team.Save(StorageType.Documents);
			dto.Fans.Save(StorageType.Documents);
			dto.Trophies.Save(StorageType.Documents);
			dto.Settings.Save(StorageType.Documents);
			dto.AppReviewData.Save(StorageType.Documents);
			dto.InAppData.Save(StorageType.Documents);
			dto.Flurry.Save(StorageType.Documents);
			dto.Offers.Save(StorageType.Documents);
			dto.Loans.Save(StorageType.Documents);
			dto.Investments.Save(StorageType.Documents);
			dto.TransferMarket.Save(StorageType.Documents);

			UIManager.Load(typeof(LoadingScreenSceneController));
		}

		#endregion
	}
}
