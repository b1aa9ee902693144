/*
 * Uploads the whole app model to the server. Upload first stamps the user with the current time
 * and Facebook id. It then packs sixteen model parts into a SaveDataDTO and posts it as JSON in a
 * form. The URL takes the user's server timestamp and the access token. The server's reply is
 * parsed into Dto before OnUploaded finishes the command. Dto is meaningful only after the command
 * has finished.
 */
using System;
using System.Collections;
using System.Text;
using FootbalTycoon.Domain;
using Facebook.Unity;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.Networking;

namespace FootbalTycoon.Network.Commands
{
	public sealed class UploadProgressToServerCommand : StateCommand
	{
		/// <summary>
		/// The server's reply, including its TIMESTAMP; null when the reply could not be parsed.
		/// </summary>
		public ResponseDTO Dto;
		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			Debug.Log("Uploading progress is started.");

			StartCoroutine(Upload());
		}
		
		/// <summary>
		/// Null gives null; otherwise the object is serialized to JSON with the same flag as the
		/// upload and encoded as UTF-8 bytes.
		/// </summary>
		private byte[] ObjectToByteArray(object obj)
		{
			if (obj == null)
				return null;

			string json = JSonSerializer.Serialize(obj, true);
			return Encoding.UTF8.GetBytes(json);
		}

		private IEnumerator Upload()
		{
			// Prepare to save
        	UpdatedAppModel model = MonoSingleton<AppController>.Instance.Model; 
        	// These stamps are set before serialization, so the uploaded save carries the upload
        	// time and the user's Facebook id.
        	MonoSingleton<AppController>.Instance.Model.User.LastUpdate = DateTime.Now;                
        	UpdatedAppModel.Instance.User.FacebookId = AccessToken.CurrentAccessToken.UserId;
	        long timeStamp = model.User.ServerTimeStamp;
        	// A stored timestamp of 0 is sent as 1.
        	timeStamp = timeStamp != 0 ? timeStamp : 1;
       
     
			SaveDataDTO dto = new SaveDataDTO
			(
				model.User, 
				model.StadiumFacilities, 
				model.Championships, 
				model.Sponsors, 
				model.UserNews,
				model.Team, 
				model.Fans, 
				model.Trophies, 
				model.Settings, 
				model.AppReviewData,
				model.InAppData,
				model.Flurry,
				model.Offers,
				model.Loans,
				model.Investments,
				model.TransferMarket
			);
			
				
			string json = JSonSerializer.Serialize(dto, true);	
				
			// The serialized save travels in the form field "data".
			WWWForm form = new WWWForm();
			form.AddField("data", json);
			Debug.Log(model.User.ServerTimeStamp);

			// The timestamp fills the URL template's first placeholder and the access token is
			// appended after it.
			UnityWebRequest www = UnityWebRequest.Post(string.Format(AppConfig.General.UploadSaveDataRequest, timeStamp) + AccessToken.CurrentAccessToken.TokenString, form);
			www.chunkedTransfer = true;

			yield return www.SendWebRequest();
			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
				Debug.Log(www.downloadHandler.text);
				OnUploaded(false);
			}
			else
			{
				Debug.Log(www.downloadHandler.text);

				try {
                	byte[] data = www.downloadHandler.data;

                	string responseJson = Encoding.UTF8.GetString(data);
	

                	Debug.Log(responseJson);

                	Dto = JSonSerializer.Deserialize<ResponseDTO>(responseJson);
                	Debug.Log(Dto.TIMESTAMP);
                }
                catch (Exception e) {
                	Console.WriteLine(e);
                	Dto = null;
                }
		
				OnUploaded(true);
				
			}

		}






		private void OnUploaded(bool isSuccess)
		{
			Debug.Log("Uploading progress has been finished with status:" + isSuccess);

			FinishCommand(true);
		}
	}
}
