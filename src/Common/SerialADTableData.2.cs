/*
 * Table row for one serial ad step: wait time, reward id, an isLast flag, and display text.
 */
using System;

namespace Common
{
    public interface SerialADTableData
    {
        int serialADID { get; }
        TimeSpan waitTime { get; }
        int rewardID { get; }
        bool isLast { get; }

        string name { get; }
        string description { get; }
        string iconPath { get; }
    }
}
