/*
 * Keeps a UserSponsors model current as game time advances, and handles hiring a sponsor.
 * UpdateTime runs three passes in a fixed order: it moves retired sponsors out of the active list,
 * advances the remaining sponsors' clocks and queues their payments, then regenerates the sponsor
 * offer table once its refresh time has passed. Each pass saves the model to documents only when
 * it changed something.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using SyroLio.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FootbalTycoon.UI.Game.Components
{
  public sealed class UserSponsorsController
  {
    private UserSponsors _model;

    public UserSponsorsController(UserSponsors model) => this._model = model;

    public void UpdateTime(DateTime currentDate)
    {
      this.UpdateSponsorRetiredStatus();
      this.UpdateSponsorsPaymentTime(currentDate);
      this.UpdateSponsorsTable(currentDate);
    }

    public void HireSponsor(Sponsor newSponsor, DateTime currentDate)
    {
      // Only one active sponsor per Type is kept, so hiring replaces the first active sponsor of
      // the same type.
      Sponsor sponsor = this._model.ActiveSponsors.FirstOrDefault(s => s.Type == newSponsor.Type);
      if (sponsor != null)
        this._model.ActiveSponsors.Remove(sponsor);
      // The new sponsor's payment schedule starts from the hire date.
      newSponsor.SetNextPaymentTime(currentDate);
      this._model.ActiveSponsors.Add(newSponsor);
      this._model.Save(StorageType.Documents);
    }

    private void UpdateSponsorRetiredStatus()
    {
      List<Sponsor> remainingSponsors = new List<Sponsor>();
      foreach (Sponsor activeSponsor in this._model.ActiveSponsors)
      {
        if (activeSponsor.IsRetired)
          this._model.RetiredSponsors.Add(activeSponsor);
        else
          remainingSponsors.Add(activeSponsor);
      }
      // Equal counts mean no sponsor retired, so the list is left as it was and no save happens.
      if (remainingSponsors.Count == this._model.ActiveSponsors.Count)
        return;
      this._model.ActiveSponsors = remainingSponsors;
      this._model.Save(StorageType.Documents);
    }

    private void UpdateSponsorsPaymentTime(DateTime currentDate)
    {
      bool paymentAdded = false;
      foreach (Sponsor activeSponsor in this._model.ActiveSponsors)
      {
        activeSponsor.UpdateTime(currentDate);
        // The sponsor is appended once for each pending payment and its counter is counted down to
        // zero, so a count of 3 queues the same Sponsor instance three times.
        for (; activeSponsor.PendingPayments > 0; --activeSponsor.PendingPayments)
        {
          this._model.PendingPayments.Add(activeSponsor);
          paymentAdded = true;
        }
      }
      if (!paymentAdded)
        return;
      this._model.Save(StorageType.Documents);
    }

    private void UpdateSponsorsTable(DateTime currentDate)
    {
      // This loop catches up after long time jumps: each pass regenerates the table and saves, and
      // the last table wins. SetNextSponsorTableUpdate has to move the update time forward, or the
      // loop never ends.
      while (currentDate > this._model.NextSponsorsTableUpdate)
      {
        this._model.SponsorsTable = SponsorsService.GetSponsorsTable(this._model.ActiveSponsors, this._model.Fans);
        this._model.SetNextSponsorTableUpdate();
        this._model.IsSponsorsSeen = false;
        this._model.Save(StorageType.Documents);
      }
    }
  }
}
