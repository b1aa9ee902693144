using System;

namespace FootbalTycoon.Network
{
	/// <summary>
	/// The server's answer to a download or an upload: MSG holds the save as Base64 of its JSON, TIMESTAMP the
	/// save's server timestamp.
	/// </summary>
	[Serializable]
	public sealed class ResponseDTO
	{
		public string MSG;
		public long TIMESTAMP;
	}
}
