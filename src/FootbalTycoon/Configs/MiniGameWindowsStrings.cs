/*
 * Holds the default English instruction and result texts for the match mini-games;
 * ThrowInWindPower is the only field that takes a format argument.
 */
namespace FootbalTycoon.Configs
{
	public sealed class MiniGameWindowsStrings
	{
		// Key events
		public string GoalText = "GOAL!!!";
		/// <summary>
		/// Both result texts are fixed, with no placeholders.
		/// </summary>
		public string MissedText = "MISSED!";
        
        // Penalty
		public string ReadyText = "Ready";
		/// <summary>
		/// TapToStopLinesOnGreenBarText and TapToStopLineOnGreenBarText differ only in "lines"
		/// versus "line", so keep the two apart when editing them.
		/// </summary>
		public string TapToStopLinesOnGreenBarText = "Tap to stop the lines on the green hit-bar";
        
		// Tackles
		public string ChooseLeftOfRightText = "Choose the left or right arrow to feint";
		public string TapOnXAsFastAsYouCanText = "Tap on the X as fast as you can to save the goal";
		public string TapOnXNawText = "Tap on the X now";
        
		// Long shot
		public string TapOnOneRedTargetsText = "Tap on one of the red targets to score a goal";
		public string TapToStopLineOnGreenBarText = "Tap to stop the line on the green hit-bar";
		public string TapRedDotOnBallText = "Tap the red dot on the ball to score";
        
		// Free kick
		public string PowerText = "Power";
		public string AccuracyText = "Accuracy";
		public string MovePlayersText = "Move players into position to score a goal";
		public string TackleText = "Tap when the ball reaches the red line to save the goal";
        
		// Corners, Throw ins
		public string ThrowInArrowText = "Move the arrow to aim and throw the ball.";
		public string ThrowInPowerText = "Stop the bar at the right point to pass to a player.";
		/// <summary>
		/// Takes one argument, placed before the km/h unit; ThrowInNoWind is the fixed text used in
		/// place of it when there is no wind.
		/// </summary>
		public string ThrowInWindPower = "{0}km/h Wind";
		public string ThrowInNoWind = "No Wind";
	}
}
