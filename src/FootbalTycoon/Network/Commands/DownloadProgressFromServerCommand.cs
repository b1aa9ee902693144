/*
 * Downloads the saved game for the logged-in Facebook user. OnStart finishes the command with
 * failure if no one is logged in. Otherwise it starts the Download coroutine. That coroutine
 * appends the current access token to the configured URL and unwraps the reply into Dto and
 * TimeStamp. OnDownloaded then finishes the command with the request's status. Callers should read
 * Dto and TimeStamp only after the command has finished.
 */
using System;
using System.Collections;
using System.Text;
using FootbalTycoon.Domain;
using Facebook.Unity;
using SyroLio.Core;
using SyroLio.Facebook;
using UnityEngine;
using UnityEngine.Networking;

namespace FootbalTycoon.Network.Commands
{
	public sealed class DownloadProgressFromServerCommand : StateCommand
	{
		/// <summary>
		/// Null when the reply could not be parsed, even though the command still finishes with
		/// success in that case.
		/// </summary>
		public SaveDataDTO Dto;
		public long TimeStamp;


		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			if (!MonoSingleton<FacebookService>.Instance.IsLoggedIn)
			{
				FinishCommand(false);
				return;
			}

			Debug.Log("Downloading progress is started.");

			// Start downloading
			StartCoroutine(Download());
		}
		
		/// <summary>
		/// Returns default(T) for null data; otherwise reads the bytes as UTF-8 JSON.
		/// </summary>
		public T FromByteArray<T>(byte[] data)
		{
			if (data == null)
				return default(T);
			
			string json = Encoding.UTF8.GetString(data);
			return JSonSerializer.Deserialize<T>(json);
		}

		private IEnumerator Download()
		{
			UnityWebRequest www = UnityWebRequest.Get(AppConfig.General.DownloadSaveDataRequest + AccessToken.CurrentAccessToken.TokenString);
			Debug.Log("0");
		
			yield return www.SendWebRequest();
			Debug.Log("1");
			// Only transport and HTTP errors count as failure; a bad body is handled inside the
			// try below.
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
				OnDownloaded(false);
				
			}
			else
			{
				Debug.Log("2");
                
                try {
                	byte[] data = www.downloadHandler.data;
               

                	string responseJson = Encoding.UTF8.GetString(data);
	

                	Debug.Log(responseJson);

                	ResponseDTO response = JSonSerializer.Deserialize<ResponseDTO>(responseJson);
              
                	// MSG holds the save as Base64 of UTF-8 JSON, so it is decoded twice: first
                	// Base64 to bytes, then bytes to text.
                	byte[] saveDataBytes = Convert.FromBase64String(response.MSG);

                	string saveDataJson = Encoding.UTF8.GetString(saveDataBytes);



                	Dto = JSonSerializer.Deserialize<SaveDataDTO>(saveDataJson);
                	TimeStamp = response.TIMESTAMP;
                }
                catch (Exception e) {
                	Console.WriteLine(e);
                	Dto = null;
                }

				OnDownloaded(true);
			}
		}

		private void OnDownloaded(bool isSuccess)
		{
			Debug.Log("Downloading progress has been finished with status:" + isSuccess);

			FinishCommand(isSuccess);
		}
	}
}
