/*
 * Fetches only the server's timestamp for the logged-in Facebook user. Without a login it finishes
 * with failure at once. Otherwise the Download coroutine requests the configured URL with the
 * access token appended. It stores the parsed reply in Dto and a usable value in TimeStamp, then
 * finishes. Any reply that arrives without a transport or HTTP error finishes with success, even
 * one that could not be parsed.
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
	public sealed class DownloadTimeStampFromServerCommand : StateCommand
	{
		public TimeStampResponseDTO Dto;

		public long TimeStamp;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			if (!MonoSingleton<FacebookService>.Instance.IsLoggedIn)
			{
				FinishCommand(false);
				return;
			}

			Debug.Log("Downloading timestamp is started.");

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
			UnityWebRequest www = UnityWebRequest.Get(AppConfig.General.DownloadTimeStampRequest + AccessToken.CurrentAccessToken.TokenString);
		
			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
				OnDownloaded(false);
				
			}
			else
			{					                
                try {
                	byte[] data = www.downloadHandler.data;
               

                	string responseJson = Encoding.UTF8.GetString(data);
	

                	Debug.Log(responseJson);

                	Dto = JSonSerializer.Deserialize<TimeStampResponseDTO>(responseJson);
                	
                	Debug.Log(Dto.TIMESTAMP);
                	// A reply whose STATUS is "ERR" sets TimeStamp to 1 rather than using the
                	// reply's value; a parse failure below does the same.
                	if(Dto.STATUS == "ERR"){
                		TimeStamp = 1;
                	}
                	else {
                		TimeStamp = Dto.TIMESTAMP;
                	}
                }
                catch (Exception e) {
                	Console.WriteLine(e);
                	TimeStamp = 1;
                	Dto = null;
                }

				OnDownloaded(true);
			}
		}

		private void OnDownloaded(bool isSuccess)
		{
			Debug.Log("Downloading timestamp has been finished with status:" + isSuccess);

			FinishCommand(isSuccess);
		}
	}
}
