/*
 * State of one serial ad step: whether its reward is gained, when its wait ends, the time left, a
 * remaining wait rate, an expiry flag, the full wait time and its table row.
 */
using System;
using UnityEngine;

namespace Common
{
    public interface SerialADInfo
    {
        int serialADID { get; }
        string name { get; }
        bool isGainedReward { get; }
        DateTime waitFinishTime { get; }
        TimeSpan remainingWaitTime { get; }
        float remainingWaitTimeRate { get; }
        bool isExpiredWaitTime { get; }
        TimeSpan waitTime { get; }

        SerialADTableData serialADTableData { get; }
    }
}
