/*
 * Stores fixed English dialogue and button captions as public instance fields with initial values,
 * so each new instance starts with the same text. The Slide5 strings are composite format
 * templates with numbered placeholders, plus two word lists. The Slide9 dictionaries map each
 * DivisionType to a multi-line dialogue and to a button caption. The class has no methods, so
 * nothing here selects entries or fills placeholders.
 */
using System.Collections.Generic;
using FootbalTycoon.Enums;
using UnityEngine;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Sealed and made only of field initializers, which run for every new instance, so two
    /// instances hold separate arrays and dictionaries and a change to one does not affect the
    /// other.
    /// </summary>
    public sealed class NonFunctioningSlideStrings
    {
        /// <summary>
        /// Has two positional placeholders and no space after the colon: formatting with
        /// Slide5Greetings[0] and "x" gives "Boss:Hello\nx", so any space before the greeting has
        /// to come from the argument itself.
        /// </summary>
        public string Slide5Text = "Boss:{0}\n{1}";
        /// <summary>
        /// Uses only {0}, and the \n splits the phone line from the Boss reply; string.Format with
        /// no argument for index 0 throws FormatException.
        /// </summary>
        public string Slide5Activation1 = "Phone: Did you hear the terrible news? {0} got injured and we have to replace him urgently before the next match…\nBoss: Damn, that sucks. I’ll have him replaced as soon as possible. We obviously don’t want him to play in that state during the next match.";
        /// <summary>
        /// Needs two arguments, {0} and {1}; with only one supplied, string.Format throws
        /// FormatException because index 1 has no value.
        /// </summary>
        public string Slide5Activation2 = "Phone: This ref is {0}! Did you see how he pulled a red card on {1} for no reason? That guy has really lost the plot...\nBoss: Yeah, I agree, that was not called for. Tell everyone to play more carefully next match.";
        /// <summary>
        /// The single placeholder {0} follows "Listen,", and the \n again separates the two
        /// speakers.
        /// </summary>
        public string Slide5Activation3 = "Phone: Listen, {0}, I don’t know if you had a look at our numbers this season, I mean our financial sheet. It doesn’t look too good, to put it mildly… We may need to sell some reserve players to fund the salaries of our squad.\nBoss: I’ll have a look at it, see what weak players we have and make sure we sell them by the end of the season to cover our losses. We should also buy some new players on the transfer market.";
        /// <summary>
        /// Four entries, valid indices 0 to 3; indexing outside that range throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string[] Slide5Greetings = {"Hello", "Yes, go on...", "Hi, what’s new?", "Good evening, what’s up?"};
        /// <summary>
        /// Three entries, valid indices 0 to 2, so an index that is valid for the four-entry
        /// greetings array can be out of range here.
        /// </summary>
        public string[] Slide5Ref = {"nuts", "crazy", "insane"};

        /// <summary>
        /// Each value is one string built by joining adjacent literals with +, and + adds no
        /// separator. Where a sentence is split across two pieces, as in the C2 and B entries, the
        /// space sits at the start or end of one piece. Every piece but the last in an entry ends
        /// with \n, so each speaker starts on a new line. The indexer throws KeyNotFoundException
        /// for a DivisionType that has no entry.
        /// </summary>
        public Dictionary<DivisionType, string> Slide9Texts = new Dictionary<DivisionType, string>()
        {
            {
                DivisionType.D, 
                "Boss: Division D is no joke, this is going to be a lot harder from now on!\n" +
                "We will need to make sure the team is fully ready to meet this challenge.\n" +
                "Henry: Right. In terms of strategy going forward, may I suggest we get more new players and ditch some low fitness players from our reserves? This will yield some much needed revenue...\n" +
                "Oliver: Boss, why don’t we apply for a bank loan? That way we won’t have to sell our talented youth for a few quid. We need all the talent we can get our hands on right now as the club grows.\n" +
                "BOSS: Alright, I’ll think about it and let you know..."
            },
            {
                DivisionType.C2, 
                "Boss: We made it this far. I can’t say ’m not happy about how this has turned out, but my ambition is to go all the way to the premier league.\n" +
                "Henry: We are just getting started if you ask me....\n" +
                "Oliver: Sorry to be the party pooper, but we need way more money if we are to succeed at this higher level. The other teams have huge pockets and they are physically stronger than us. If we don’t upgrade our team, we’re gonna get annihilated this season.\n" +
                "Boss: I can raise the level of our team if I play my cards right, but I’m actually more concerned about the state of our current stadium facilities. If we" +
                " don’t upgrade them soon, our fans won’t be very supportive going forward. Without fans, this club is history." 
            },
            {
                DivisionType.C, 
                "Boss: Bloody hell, that was a tough one… I’m not sure we can promote from that League. This is getting ridiculously hard...\n" +
                "Henry: I say let’s get a new manager, we can afford it and that would surely improve our chances of winning.\n" +
                "Oliver: I have nothing to say… I like what Alfonso has done with the club, but this league may call for a rather more radical approach. Do what you want, you’re the boss.\n" +
                "Boss: It’s a good idea. I want a full report on our options for a new manager by 8am tomorrow morning. Also include alternative options for improving our club this season so I can decide which route to take."
            },
            {
                DivisionType.B2, 
                "Boss: Well gentlemen, here we are. Does anyone have something clever to say about my managerial skills now? Any shiny pearls of wisdom about my decision making process?\n" +
                "Henry: I knew you’re going to make it all the way to B2 boss. That was nicely played if I may say so… The question is, can you take this club all the way to the Premier League?\n" +
                "Oliver: I must be blunt and admit I honestly doubted you would get us this far.\n" +
                "Boss: Haha, thanks for the support you silly old buggers. I will take this club all the way to the Premier League, you just wait and see. I’ve got some big surprises coming up for you..."
            },
            {
                DivisionType.B, 
                "Boss: It appears we’ve demolished Division B2 and made it all the way to Division B.\n" +
                "Can’t say it was easy… Any suggestions for this coming season?\n" +
                "Henry: Gentlemen, Boss, we need much more money from sponsors and ads, but getting those sponsors means we’ll also need to get way more fans. Sadly, I feel like our fanbase is steadily sinking, so we will need to do much more in this regard.\n" +
                "Oliver: I agree, better sponsors means better passive income for our team and a much more flexible budget to run the club with. Let’s improve the stadium facilities, increase prices on the tickets and club museum and reduce the prices on the beverages to make up for that.\n" +
                "Henry: By the way, one of our ex-managers is leading an opposing team in the division this season. I say this calls for a righteous infliction of retribution and suggest we have him punished, if you know what I mean...\n" +
                "Boss: What exactly do you suggest we do to him? I don’t even want to know what goes on in your twisted little head. What i do want is for you to focus more on " +
                "the football and business side of things and less on fish wifey gossip and petty hooliganism. Now if you don’t mind gentlemen, there is a lot of work we have to take care of..."
            },
            {
                
                DivisionType.A2, 
                "Boss: I’ll have the regular board meeting questions now please. Gentlemen, are we going to make it through this division or is this as far as we can go?\n" +
                "Henry: ...and I’ll have my regular pessimistic view - the state we’re in right now, we’re going to be crying tears as big as October cabbages once this season is over.\n" +
                "Oliver: Yeah yeah whatever you say. I say we can get through this division and bet ya ten grand we’re gonna make it. Are you in or are you out matey?\n" +
                "Boss: Take a chill pill ladies and don’t get your knickers in a twist. I call the shots around here and I say you ain’t seen nothing yet. I’ve taken you this far and there are still quite a few tricks up my sleeve..."
            },
            {
                
                DivisionType.A, 
                "Boss: We’re one step away from being promoted to the national league. Well, not exactly one step, but I can already smell the sweet scent of victory in my nostrils.\n" +
                "Henry: I’m not surprised anymore. We’ve gone through so much already, it would be a real shame if we don’t put everything we’ve got into this in order to promote from this division and eventually conquer the Premier League.\n" +
                "Oliver: Boss, if we sign some new talent onto the team, this shouldn’t be too hard. Let’s get some more money and do it!"
            },
            {
                DivisionType.National, 
                "Boss: I think I’m losing my mind! Tell me this is not some dream… We are actually playing in the National League Division!\n" +
                "Henry: Well to be honest, this wasn’t exactly your dream was it? Your dream was to play in the Premier League Championship and retire happily with loads of money.\n" +
                "Oliver: Ha! You greedy bugger. They give you a finger and you want the whole hand do you? Well, I like this fighting spirit."
            },
            {
                DivisionType.Premier, 
                "Boss: Oh yeah! We did it! We’re in the Premier League boys. Who would have thought we would make it this far?\n" +
                "Henry: Why do I get the feeling you’re celebrating too soon? Who is to say we won’t get demoted back to the National League?\n" +
                "Oliver: Bloody hell mate. We’re in the Premier League and you’re still such a damned pessimist?\n" +
                "Boss: Stop bickering like two silly old women. Now you listen up and you listen well - I’m gonna prove to everyone here in Great Britain and across the world that they were wrong! We’re going to take this Championship boys. It’s coming home - mark my words!"
            },
        };

        /// <summary>
        /// Has the same nine keys as Slide9Texts, D through Premier, so every division with a
        /// dialogue also has a caption. A division missing from one dictionary must be added to
        /// both, or lookups by the same key will succeed in one and throw in the other.
        /// </summary>
        public Dictionary<DivisionType, string> Slide9Buttons = new Dictionary<DivisionType, string>()
        {
            {DivisionType.D, "LET’S PLAY BOSS"},
            {DivisionType.C2, "READY TO WIN"}, 
            {DivisionType.C, "I’M THE BOSS"}, 
            {DivisionType.B2, "WHO’S THE BOSS?"}, 
            {DivisionType.B, "LET’S GET’EM"}, 
            {DivisionType.A2, "PLAY THE GAME"}, 
            {DivisionType.A, "GO TO GAME"},
            {DivisionType.National, "WE CAN DO IT"}, 
            {DivisionType.Premier, "IF YOU WILL IT, IT IS NO DREAM"},
        };
        
        /// <summary>
        /// These captions contain no placeholders, so unlike the Slide5 templates they can be shown
        /// as-is without formatting.
        /// </summary>
        public string ButtonTextOk = "OK";
        public string ButtonTextTransferMarket = "TRANSFER MARKET";
        public string ButtonTextFireCoach = "FIRE COACH";
        public string ButtonTextTeamMangment = "TEAM MANAGMENT";
        public string ButtonTextFunds = "FUNDS";
        /// <summary>
        /// Plain caption like the others above; changing the text here changes only this instance's
        /// value, not other instances.
        /// </summary>
        public string ButtonTextGameOver = "GAME OVER";
    }
}
