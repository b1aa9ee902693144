using FootbalTycoon.Domain;
using SyroLio.Core;
using SyroLio.UI;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.NewsWindow
{
    /// <summary>
    /// Badge on the news button: the count of unread news, hidden when there is none.
    /// </summary>
    public sealed class NewsCountIndicator : MGComponentWithModel<UserNews>
    {
        [SerializeField] private GameObject _badge;
        [SerializeField] private TextMeshProUGUI _count;

        protected override void OnStart()
        {
            base.OnStart();
            Model = MonoSingleton<AppController>.Instance.Model.UserNews;
        }

        protected override void OnModelChanged(UserNews model)
        {
            _badge.SetActive(model.UnreadNews.Count > 0);
            _count.text = model.UnreadNews.Count.ToString();
        }
    }
}
