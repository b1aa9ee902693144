/*
 * Contract for an observable championship team: it exposes identity, name, formation and jersey,
 * computes total fitness from a pregame bonus, a random modifier and the opponent's formation,
 * moves between divisions, and takes in match results.
 */
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
    public interface IChampionshipTeam : IObservable
    {
        #region fields

        string Id { get; }
        int GetTotalTeamFitness(float pregameBonus, float gameRandomModifier, FormationType opponentFormation);
        string Name { get; }
        FormationType Formation { get; }
        Jersey Jersey { get; }

        #endregion

        #region methods

        List<string> GetScorablePlayers();
        void PromoteDivision(DivisionType newDivision);
        void DemoteDivision(DivisionType newDivision);
        void ContinueDivision(DivisionType newDivision);
        void ApplyMatchResult(MatchResult matchResult);
        void UpdateMatchResult(MatchResult matchResult);

        #endregion
    }
}
