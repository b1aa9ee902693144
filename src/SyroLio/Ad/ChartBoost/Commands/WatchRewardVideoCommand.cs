/*
 * Declares a state command that adds nothing to StateCommand.
 */
using JetBrains.Annotations;
using SyroLio.Core;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SyroLio.Ad.ChartBoost.Commands
{
    public sealed class WatchRewardVideoCommand : StateCommand
    {
    }
}
