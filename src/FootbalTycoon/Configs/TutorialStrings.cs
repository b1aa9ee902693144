/*
 * Holds the default English texts for the tutorial: button captions, a step counter, and the step
 * messages for the home screens and the in-match lessons.
 */
namespace FootbalTycoon.Configs
{
	public sealed class TutorialStrings
	{
		/// <summary>
		/// These are button captions for tutorial steps, and none of them take arguments.
		/// </summary>
		public string GotItText = "Got it";
		public string OkText = "OK";
		public string ItSureIsText = "IT SURE IS";
		public string NextText = "Next";

		public string TapTheScreen = "Tap the screen";

		/// <summary>
		/// Takes two arguments; with 3 and 10 it yields "Step 3/10".
		/// </summary>
		public string StepTextFormat = "Step {0}/{1}";
		public string StepFans = "This is how much money your fans pay you after each game";
		/// <summary>
		/// The literal starts on the next line but is still a single string.
		/// </summary>
		public string StepManageIncome =
			"Adjust the income for this facility";
		
		/// <summary>
		/// StepFacility1 to StepFacility4 read as consecutive steps for buying a facility and
		/// setting its price.
		/// </summary>
		public string StepFacility1 = "Click to purchase a pizzeria.";
		public string StepFacility2 = "Click the purchase button.";
		public string StepFacility3 = "Click to the price.";
		public string StepFacility4 = "Move the pricing bar left and right to change the price.";
		/// <summary>
		/// Takes one argument, written inside single quotes that are part of the text.
		/// </summary>
		public string StepPurhaseStadiumFacility = "Buy the '{0}' to earn more money each game";
		public string StepSponsor = "Choose a sponsor plan";
		/// <summary>
		/// This also takes one argument inside literal single quotes.
		/// </summary>
		public string StepPurhaseTrainingFacility = "Buy the '{0}' to train your team fast";
		public string StepLuxuryWindow = "Buy luxury items, increase popularity, raise more money and get rare players";
		/// <summary>
		/// The three colors named here are fixed text.
		/// </summary>
		public string StepTeamChemistry = "These lines show the chemistry level. Red means none. Yellow means weak connection. Green means strong connection.";
		
		/// <summary>
		/// The \n\n pairs leave blank lines that split the welcome into three paragraphs.
		/// </summary>
		public string StepHome0 =
			"Welcome Boss!\n\nIt's time to lead your team to the top of the league.\nWe have a feeling it's coming home, but first... you must learn to master the tools.\n\nSo let's get down to the nitty-gritty of running a football club.";
		/// <summary>
		/// StepHome1 through StepHome9 have no placeholders, so braces added to them would be read
		/// as format items if the text is passed to string.Format.
		/// </summary>
		public string StepHome1 = "This is the League screen, where you can see your standings, fixtures, stats and winning history.";
		public string StepHome2 = "This is the Funds screen, everything about money - is here. P&L of your club, season wages, bank loans, investments and more.. you can find here.";
		public string StepHome3 = "This is the Team Management screen where you can view your squad, choose formations, strategy and game tactics.";
		public string StepHome4 = "This is the Transfer Market - One of the most important screens in the game, this is where you bid and buy new players. Tip: Always seek to buy the best players available on the market before other teams get them.";
		public string StepHome5 = "Sponsors... Easy, here you get to sign contracts with the biggest names in the industry and get money, the more fans you have, the more money those sponsors are going to pay you.";
		public string StepHome6 = "This is the Stadium Facilities screen, where you get to build and upgrade the stadium and area for the benefit of your fans, the better the stadium and facilities are, the more money you'll make from your fans.";
		public string StepHome7 = "This is the Fans Summary screen, where you can see how many fans you have, how much they pay every game and their satisfaction levels from the team, coach, new player recruitment and stadium facilities.";
		public string StepHome8 = "This is the Fitness screen and it is also one of the most important screens in the game. Tip: You MUST practice before every match to maximize your players fitness potential.";
		public string StepHome9 = "This is where you Skip and go to match if you're ready and done everything you need to manage the team before each game, use it only after you are 100% sure you're ready for your next game.";
		/// <summary>
		/// StepHome10, StepGame0, StepGame8 and StepGame10 end with the single ellipsis character
		/// rather than three periods, so the font in use needs that glyph.
		/// </summary>
		public string StepHome10 = "Now let's see how good you are on the field…";
		public string StepHome12 = "Great, now let's practice some dribbling and shooting";
		/// <summary>
		/// The \n\n puts a blank line before the second paragraph.
		/// </summary>
		public string StepHome14 = "That's it Boss! Now let's win this division and become the best team in the world!\n\nDon't forget to train before you skip to match, also it would be wise if you rearrange the strongest players on your team to be on the squad by their fitness rating.";
		public string StepHome15 = "Here's another tip for you boss... If you're lacking money, sell some reserve players, but don't sell too many, we might need them.";
		/// <summary>
		/// This closing home step has no format arguments.
		/// </summary>
		public string StepHome16 = "Oh, and one more thing, It's coming home!";
		
		/// <summary>
		/// StepGame0 to StepGame11 are the in-match lessons: aiming, bending and chipping the ball,
		/// then moving the player and shooting.
		/// </summary>
		public string StepGame0 = "Touch the ball, drag the arrow to aim, then release…";
		public string StepGame1 = "Now touch the centre of the ball to kick it straight";
		public string StepGame2 = "It is also possible to bend the ball, aim to the left of the wall.";
		public string StepGame3 = "To bend the ball right, you need to tap it on the left.";
		public string StepGame4 = "You can add backspin to the ball, aim straight at the wall.";
		public string StepGame5 = "Now tap the ball at the bottom to chip it over the wall.";
		/// <summary>
		/// From StepGame6 on, the lessons turn from kicking to moving the player by touch.
		/// </summary>
		public string StepGame6 = "Touch anywhere on the screen to move the player to this point";
		public string StepGame7 = "You can touch multiple times to change the direction of the player, let's try it, touch the screen on some position then touch it again somewhere else.";
		public string StepGame8 = "Let's practice some kicks…";
		/// <summary>
		/// StepGame9 and StepGame11 both describe shooting by touching inside the goal frame.
		/// </summary>
		public string StepGame9 = "Touch anywhere inside the goal's frame to shoot to this direction.";
		public string StepGame10 = "Now let's try this when you're moving…";
		public string StepGame11 = "When you're ready, touch anywhere inside the frame to score";
	}
}
