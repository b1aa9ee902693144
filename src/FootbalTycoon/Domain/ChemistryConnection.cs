/*
 * Pairs two player slots and rates the pair by comparing the country and personality sub-types of
 * the players in them. The rating is recomputed on each call from the current slots. A separate
 * check tests whether either slot has a given role.
 */
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
    public class ChemistryConnection : Observable
    {
        public PlayerSlot PlayerOne;
        public PlayerSlot PlayerTwo;

        public ChemistryConnection(PlayerSlot playerOne, PlayerSlot playerTwo)
        {
            PlayerOne = playerOne;
            PlayerTwo = playerTwo;
        }

        public ChemistryConnectionStrengthType GetConnectionType()
        {
            var isSameCountry = !PlayerOne.IsEmpty() &&
                !PlayerTwo.IsEmpty() && PlayerOne.Player.CountryType.GetSubType() == PlayerTwo.Player.CountryType.GetSubType();

            var isSamePersonality = !PlayerOne.IsEmpty() &&
                !PlayerTwo.IsEmpty() && PlayerOne.Player.PersonalityType.GetSubType() == PlayerTwo.Player.PersonalityType.GetSubType();

            // One shared trait gives SemiMatch, both give FullMatch, and neither gives NoMatch. An
            // empty slot makes both flags false, so an empty PlayerTwo always yields NoMatch.
            if (isSameCountry != isSamePersonality) return ChemistryConnectionStrengthType.SemiMatch;
            if (isSameCountry == isSamePersonality && isSameCountry) return ChemistryConnectionStrengthType.FullMatch;

            return ChemistryConnectionStrengthType.NoMatch;
        }

        public bool HasRole(PlayerRole role)
        {
            // Compares the slots' own Role and does not check IsEmpty, so an empty slot with the
            // role still counts.
            return PlayerOne.Role == role || PlayerTwo.Role == role;
        }
    }
}
