/*
 * A state command that, once started, periodically saves parts of the app model to Documents
 * storage on a fixed interval.
 */
using UnityEngine;

using SyroLio.Core;
using SyroLio.NotificationCenter;
using SyroLio.Transactions;

using SyroLio.Data;
using SyroLio.Localization;

using Facebook.Unity;

using FootbalTycoon.Configs;
using FootbalTycoon.GameLogic;
using FootbalTycoon.Global.Transactions;
using FootbalTycoon.Notifications;
using FootbalTycoon.Services;
using FootbalTycoon.States;

namespace FootbalTycoon.Commands
{
    public class SaveModelCommand : StateCommand
    {
        /// <summary>
        /// Interval handed to ScheduleUpdate in OnStart; each elapsed interval triggers one
        /// OnScheduledUpdate save pass.
        /// </summary>
        private const float kUpdateRate = 30f; // seconds

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            ScheduleUpdate(kUpdateRate, true);
        }

        /// <summary>
        /// The saves run in the listed order. If one Save throws, the later parts are not written
        /// in that pass.
        /// </summary>
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            // Nothing is written until a user exists. Only these five parts are saved here, each
            // to Documents storage.
            if (null != UpdatedAppModel.Instance.User)
            {
                UpdatedAppModel.Instance.User.    Save(StorageType.Documents);
                UpdatedAppModel.Instance.Flurry.  Save(StorageType.Documents);
                UpdatedAppModel.Instance.Team.    Save(StorageType.Documents);
                UpdatedAppModel.Instance.Fans.    Save(StorageType.Documents);
                UpdatedAppModel.Instance.Investments.Save(StorageType.Documents);
            }
        }
    }
}
