using System;

namespace FootbalTycoon.Network
{
	/// <summary>
	/// The server's answer to a timestamp request: STATUS is "ERR" when it holds no save for the user.
	/// </summary>
	[Serializable]
	public sealed class TimeStampResponseDTO
	{
		public string STATUS;
		public long TIMESTAMP;
	}
}
