using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.TopPanelForMiniGameWindow
{
  /// <summary>
  /// The score bar over a match mini-game: both teams and the score when the mini-game was
  /// reached. The result window closes it when the mini-game finishes.
  /// </summary>
  public sealed class TopPanelForMiniGameWindowController : PopUpWindowController
  {
    /// <summary>
    /// Pop-up arguments: the score and the two teams.
    /// </summary>
    public class ParamsClass
    {
      public readonly int HomeScore;
      public readonly int AwayScore;
      public readonly Team HomeTeam;
      public readonly Team AwayTeam;

      public ParamsClass(int homeScore, int awayScore, Team homeTeam, Team awayTeam)
      {
        HomeScore = homeScore;
        AwayScore = awayScore;
        HomeTeam = homeTeam;
        AwayTeam = awayTeam;
      }
    }

    [SerializeField] private TextMeshProUGUI _homeTeamName;
    [SerializeField] private TextMeshProUGUI _awayTeamName;
    [SerializeField] private TextMeshProUGUI _homeTeamScore;
    [SerializeField] private TextMeshProUGUI _awayTeamScore;

    /// <summary>
    /// Expects a ParamsClass as the first argument.
    /// </summary>
    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);

      ParamsClass parameters = (ParamsClass)args[0];
      _homeTeamName.text = parameters.HomeTeam.Name;
      _awayTeamName.text = parameters.AwayTeam.Name;
      _homeTeamScore.text = parameters.HomeScore.ToString();
      _awayTeamScore.text = parameters.AwayScore.ToString();
    }

    /// <summary>
    /// The caller closes the panel together with its mini-game.
    /// </summary>
    protected override void OnAndroidBackButtonDown()
    {
    }
  }
}
