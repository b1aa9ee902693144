/*
 * Shows one table row that groups the sponsor offers of a single sponsor type. Setting the cell
 * model gives each child SponsorController a SponsorModel and marks the user's current sponsor of
 * that type as active. A click on a child is passed upward through SponsorClicked together with
 * this cell, so a listener knows both the row and the offer.
 */
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable;
using LinqTools;
using SyroLio.Core;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable
{
    public sealed class GroupedSponsorsCellController : TableCellController<GroupedSponsorsCellModel>
    {
        /// <summary>
        /// Gets this cell and the child that was clicked.
        /// </summary>
        public Action<GroupedSponsorsCellController, SponsorController> SponsorClicked;

        [SerializeField]
        private TextMeshProUGUI _caption;

        [SerializeField]
        private TextMeshProUGUI _sponsorsCaption;

        [SerializeField]
        private TextMeshProUGUI _offerCaption;

        [SerializeField]
        private TextMeshProUGUI _fansRequiredCaption;

        [SerializeField]
        private SponsorController[] _sponsors;

        public SponsorController[] Sponsors
        {
            get
            {
                return _sponsors;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            _sponsorsCaption.text = AppConfig.Texts.SponsorsWindow.SponsorsCaption;
            _offerCaption.text = AppConfig.Texts.SponsorsWindow.OfferCaption;
            _fansRequiredCaption.text = AppConfig.Texts.SponsorsWindow.FansRequiredCaption;
            // Child subscriptions added here are removed in OnReleaseResources.
            foreach (var sponsor in _sponsors)
            {
                sponsor.SponsorClicked += OnSponsorClicked;
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            foreach (var sponsor in _sponsors)
            {
                sponsor.SponsorClicked -= OnSponsorClicked;
            }
        }

        protected override void OnCellModelChanged(GroupedSponsorsCellModel cellModel)
        {
            _caption.text = AppConfig.Texts.SponsorTypeNames[cellModel.SponsorType];
            // Only as many controllers as the model has sponsors get updated, and there must be at
            // least that many controllers. With 3 sponsors and 4 controllers, the fourth keeps its
            // previous model.
            for (int i = 0; i < cellModel.Sponsors.Count; i++)
            {
                // An offer counts as active when IsSameSponsor matches it to the user's current
                // sponsor of this type.
                _sponsors[i].Model = new SponsorModel(cellModel.Sponsors[i], cellModel.Sponsors[i].IsSameSponsor(cellModel.ActiveSponsor));
            }
        }

        /// <summary>
        /// An empty model changes nothing, so the cell keeps whatever it showed before.
        /// </summary>
        protected override void OnApplyEmptyCellModel()
        {
            return;
        }

        #region Events

        private void OnSponsorClicked(SponsorController sponsor)
        {
            ActionUtils.SafeInvoke(SponsorClicked, this, sponsor);
        }

        #endregion
    }

    public sealed class GroupedSponsorsCellModel : TableCellModel
    {
        public Enums.SponsorType SponsorType;
        public List<Domain.Sponsor> Sponsors;
        public Domain.UserSponsors UserSponsors;

        /// <summary>
        /// Looked up from UserSponsors on every read rather than stored, so it follows changes to
        /// the user's sponsors.
        /// </summary>
        public Domain.Sponsor ActiveSponsor
        {
            get
            {
                return UserSponsors.GetSponsorOfType(SponsorType);
            }
        }

        public GroupedSponsorsCellModel()
        {
        }

        public GroupedSponsorsCellModel(IEnumerable<Domain.Sponsor> sponsors, Domain.UserSponsors userSponsors, Enums.SponsorType sponsorType)
        {
            // The given sequence is copied into a new list once, so it is not enumerated again
            // later.
            Sponsors = sponsors.ToList();
            UserSponsors = userSponsors;
            SponsorType = sponsorType;
        }

        /// <summary>
        /// The source model arrives as the first data argument; its Sponsors list is shared by
        /// reference, not copied.
        /// </summary>
        protected override void OnModelDataWasLoaded(params object[] data)
        {
            GroupedSponsorsCellModel cellModel = (GroupedSponsorsCellModel)data[0];
            Sponsors = cellModel.Sponsors;
            UserSponsors = cellModel.UserSponsors;
            SponsorType = cellModel.SponsorType;
        }
    }

    public sealed class GroupedSponsorsCompositeCell : CompositeCell { }
}
