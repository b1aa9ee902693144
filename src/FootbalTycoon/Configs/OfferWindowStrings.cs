/*
 * Default English texts for the offer popups, grouped by offer: insider tip, selling a game,
 * bribe, open training, stadium cleaning, website upgrade and the post-match press conference.
 * Each entry is a reassignable public string field. Most body texts are composite format strings
 * whose numbered slots the caller fills, and \n in the regular literals breaks the line.
 */
namespace FootbalTycoon.Configs
{
	public sealed class OfferWindowStrings
	{
		//Insider 		
		public string InsiderOfferTopText = "Listen, I know that AAPL stock is going to go up, It's an insider tip, invest {0}% of what you have, just don't get caught! Understood?";
		/// <summary>
		/// Both insider texts take a percentage in {0}, followed by a literal percent sign: the
		/// share to invest in the Top text, and the share of the balance lost on a fine here.
		/// </summary>
		public string InsiderOfferBotText = "If you'll get caught, you'll get fined and loose {0}% of your balance";
		public string InsiderOfferFineText = "You got fined!\n\n Be careful, chances are always 50/50.";
		public string InsiderOfferOkBtnText = "Invest";
		public string InsiderOfferNoBtnText = "Hell no";

		//Sell The Game
		public string SellGameOfferTopText = "Psst...\n Want to sell your next game?\n I'll pay you {0}, all you have to do is LOSE!\n Got it?";
		/// <summary>
		/// {0} is the fine; the Top text above takes the payment in its own {0}, and neither string
		/// adds a currency or percent sign.
		/// </summary>
		public string SellGameOfferBotText = "If you'll get caught, you'll lose the game AND get fined by {0}";
		public string SellGameOfferFineText = "You lost the game AND got a fine!\n\n Be careful, chances are always 50/50.";
		public string SellGameOfferSuccessText = "Bloody hell, thanks for the money! I'll make sure we lose the next game mate";
		public string SellGameOfferOkBtnText = "Sell the Game";
		public string SellGameOfferNoBtnText = "NO, Thank You";

        //Offer Bribe
        public string BribeOfferTopText = "Decrease fans, Increase money";
		/// <summary>
		/// Needs two arguments, the bribe amount in {0} and the number of lost fans in {1}; a
		/// string.Format call given only one argument would throw a FormatException.
		/// </summary>
		public string BribeOfferBotText = "A businessman from one of the gulf states offered to bribe you with {0}. If you take his offer, you will get caught.\nYou will get to keep the money, but your sleazy dealings will damage your reputation and cost you {1} fans that will abandon the team and no longer support it.";
		public string BribeOfferSecondBotText = "Bloody hell, thanks for the money!";
		public string BribeOfferOkBtnText = "Take The Bribe";
		public string BribeOfferCancelBtnText = "I will keep the fans happy";
		public string BribeOfferScndConfirmText = "Continue";

        //Open traning
        public string TrainingOfferTitleText = "Open training session for fans and the public";
		/// <summary>
		/// Three slots in order: current fans {0}, fans after the session {1} and the cost {2}. For
		/// example, 1000, 1200 and 500 yield 'from: 1000 fans to 1200 fans, but this will cost you
		/// 500'.
		/// </summary>
		public string TrainingOfferDescriptionText = "Fans want to meet the players, play with them and take selfies.\nIf you prepare an invitation for an open training session for fans and the public you will increase your fan base from: {0} fans to {1} fans, but this will cost you {2}";
		public string TrainingOfferAcceptText = "The fans thank you!";
		public string TrainingOfferAcceptBtnTxt = "Invite fans";
		public string TrainingOfferCancelBtnTxt = "Decline offer";

        //cleaning
        public string CleaningStadiumDescription = " Fans are furious! They want cleaner stadium facilities. If you hire a cleaning company to satisfy your fans, it will cost you {0}. But it will grow your fan base from {1} to {2} and it will also increase your winning chances on the next game.";
		/// <summary>
		/// The description above orders its slots differently from the training text: cost first in
		/// {0}, then current fans {1} and new fans {2}. Its leading space is part of the text.
		/// </summary>
		public string CleaningStadiumTitle = "Stadium Facilities Cleaning";
		public string CleaningStadiumOkBtnTxt = "Clean The Facilities";
		public string CleaningStadiumCancelBtnTxt = "Decline Offer";
		public string CleaningStadiumScndConfirmText = "Ok";
		public string CleaningStadiumScndDescription = "Your fans are pleased to see you have decided to hire a cleaning company";

        //Upgrated Internet 
        public string UpgradedInternetTitle = "Upgraded Internet Website + \n Fans Forum";
		/// <summary>
		/// A literal dollar sign precedes {0}, so the cost goes in as a bare number; {1} and {2}
		/// are the fan counts before and after, and the button texts split their words with \n.
		/// </summary>
		public string UpgradedInternetDescription = "Your fans say it's time to upgrade your old Internet website and Fans forum. This will cost you ${0}. If you do it, your fanbase will increase from {1} fans to {2} fans";
		public string UpgradedInternetScndDescription = "You have upgraded your club's website. \n The fans are delighted with the new website!";
		public string UpgradedInternetOkBtnTxt = "Build the \n website";
		public string UpgradedInternetCancelBtnTxt = "Decline \n offer";
		public string UpgradedInternetScndOkBtnTxt = "Continue";

        //Press conference 
        public string PressConferenceQuestionWinnerTxt1 = "We noticed you were busy on your phone during the game. What was the match result?";
		/// <summary>
		/// Alternative questions for a won match; the Description and WinnerTxt below both put a
		/// literal dollar sign before the {0} prize.
		/// </summary>
		public string PressConferenceQuestionWinnerTxt2 = "We noticed you were busy on your phone during the game. Which player scored a goal?";
		public string PressConferenceQuestionWinnerTxt3 = "We noticed you were not too focused on the game today. Do you even remember which team you played against?";
		public string PressConferenceTitle = "Press conference";
		public string PressConferenceDescription = "A Sport Reporter wants to interview you after the match, answer correctly and you will be awarded with ${0}";
		public string PressConferenceWinnerTxt = "Hooray! You won ${0}.";
		public string PressConferenceLooserTxt = "Mate, you should really pay a bit more attention when your team plays...";
		/// <summary>
		/// Verbatim literal, so a backslash here would not be an escape. {0} is a winning-chance
		/// percent and {1} a fan count, matching the Txt1 buttons and AffectTxt1 replies below,
		/// where the criticise reply shows +{0} fans with no percent sign.
		/// </summary>
		public string PressConferenceDescriptionLooserTxt1 = @"A Sports Reporter wants to hear your opinion about the team. If you choose to support the team, you will be awarded with {0}% winning chance on your next match. If you criticize them, you will get {1} fans. ";
		/// <summary>
		/// {0} is a winning-chance percent and {1} a fans percent.
		/// </summary>
		public string PressConferenceDescriptionLooserTxt2 = @"A Sports Reporter wants to gauge your opinion about team morale. If you think morale has been affected, your winning chance in the next game will increase by +{0}% as your players will want to prove you wrong. If you think morale has not been affected, you will get +{1}% fans for backing your team during difficult times.  ";
		/// <summary>
		/// Loss and draw questions come in pairs by suffix: Txt1 leads to the support-or-criticise
		/// choice, and Txt2 leads to the morale choice.
		/// </summary>
		public string PressConferenceLooserQuestionTxt1 = "How do you feel about your terrible loss right at the start of the season?";
		public string PressConferenceDrawQuestionTxt1 = "How do you feel about the mediocre performance of the team at the start of the season?";
		public string PressConferenceLooserQuestionTxt2 = "Do you think this loss at the beginning of the season will affect team morale going forward?";		
		public string PressConferenceDrawQuestionTxt2 = "Do you think this match outcome at the beginning of the season will affect team morale going forward?";		
		public string PressConferenceLooserAcceptBtnTxt1 = "Support the team";
		public string PressConferenceLooserCancelBtnTxt1 = "Criticise the team";
		public string PressConferenceLooserAcceptBtnTxt2 = "I think this loss will definitely damage team morale";
		public string PressConferenceLooserCancelBtnTxt2 = "I think this loss will not affect my team's spirit";
		/// <summary>
		/// AcceptAffectTxt1 and AcceptAffectTxt2 carry the same text; of the cancel replies, only
		/// the Txt2 one adds a percent sign after {0}.
		/// </summary>
		public string PressConferenceLooserAcceptAffectTxt1 = "Thanks for supporting your team. You got +{0}% winning chance on your next match";
		public string PressConferenceLooserCancelAffectTxt1 = "Your fans appreciate your honesty and positive criticism. You got +{0} fans.";
		public string PressConferenceLooserAcceptAffectTxt2 = "Thanks for supporting your team. You got +{0}% winning chance on your next match";
		public string PressConferenceLooserCancelAffectTxt2 = "Your fans appreciate your honesty and positive criticism. You got +{0}% fans.";
		public string PressConferenceNobody = "Nobody";
    }
}
