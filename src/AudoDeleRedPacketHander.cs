/*
 * Drains the player's saved red packet count over real time and removes a matching share of the
 * saved red packet gold with each drop. Each configured tier, keyed by its money index, has a
 * normal and a low drain speed and a min/max count. Refresh does its work at most about once a
 * second. RunDele measures the seconds since the stored timestamp, DeleTime turns them into a drop
 * using GetDeleSpeed, and the timestamp is rewritten only when the count changed or is zero, so
 * leftover seconds keep adding up.
 */
using UnityEngine;
using System.Collections.Generic;
using static SheetManager;
using UnityEngine.Events;

public class AudoDeleRedPacketHander
{
    private float lastRefreshTime;
    private Dictionary<int, RedPacketInfo> redPacketInfos;
    private int ownCount;
    private int remainTime;

    public AudoDeleRedPacketHander(int ownCount, int reserved1, int reserved2)
    {
        this.ownCount = ownCount;
        redPacketInfos = new Dictionary<int, RedPacketInfo>();
        // Each config row becomes a tier keyed by iMoneyIndex; a repeated index would make
        // Dictionary.Add throw, and later lookups by ownCount need a row for that key.
        foreach (RedPacketConfigRow row in SheetManager.RedPacketConfig.GetAll())
        {
            redPacketInfos.Add(row.iMoneyIndex, new RedPacketInfo(row.iMoneyIndex, row.deleSpeed, row.lowDeleSpeed, row.iOneDayMinCount, row.iOneDayMaxCount));
        }
    }

    public void Refresh(int onlineTime, UnityAction onChanged)
    {
        // Draining is held back only while ownCount equals the configured maximum and the online
        // time is still under that tier's countTime.
        if (!CheckIsRunBegion(onlineTime))
            return;
        // For example, a countTime of 600 at 450 seconds online leaves 150; the value can go
        // negative, and DeleTime treats that like zero for tier 0.
        remainTime = SheetManager.RedPacketConfig.FindByownCount(ownCount).countTime - onlineTime;
        // Time.time is in seconds, so the work below runs at most about once a second however
        // often Refresh is called.
        if (Time.time > lastRefreshTime + 1f)
        {
            if (RunDele() && onChanged != null)
                onChanged();
            lastRefreshTime = Time.time;
        }
    }

    private bool RunDele()
    {
        // A missing timestamp is seeded with the current ticks so GetPassTime starts from zero
        // instead of failing in long.Parse.
        if (string.IsNullOrEmpty(DataPool.Player.m_currentRedPacketTime))
            DataPool.Player.m_currentRedPacketTime = System.DateTime.Now.Ticks.ToString();
        int passTime = GetPassTime();
        int beforeRedPacket = DataPool.Player.m_currentRedPacket;
        DeleTime(passTime, ownCount);
        // A count of zero counts as a change on every run, so the gold is cleared and the
        // timestamp moved to now each time.
        if (beforeRedPacket != DataPool.Player.m_currentRedPacket || DataPool.Player.m_currentRedPacket == 0)
        {
            if (DataPool.Player.m_currentRedPacket == 0)
                DataPool.Player.m_currentRedPacketGold = 0;
            else
                DataPool.Player.m_currentRedPacketGold -= ComputeGold(beforeRedPacket - DataPool.Player.m_currentRedPacket, beforeRedPacket);
            // Rewriting the timestamp restarts the elapsed count; when nothing dropped it is kept,
            // so short intervals add up until at least one packet goes.
            DataPool.Player.m_currentRedPacketTime = System.DateTime.Now.Ticks.ToString();
            return true;
        }
        return false;
    }

    private bool CheckIsRunBegion(int onlineTime)
    {
        if (SheetManager.Others.FindByName("RedPacketOwnMaxNum").BaseValueNum == ownCount
            && onlineTime < SheetManager.RedPacketConfig.FindByownCount(ownCount).countTime)
            return false;
        return true;
    }

    private void DeleTime(int passTime, int count)
    {
        // speed is seconds per packet; for example, 95 seconds at a speed of 30 gives a drop of 3.
        float speed = GetDeleSpeed(count, DataPool.Player.m_currentRedPacket);
        int deleCount = (int)(passTime / speed);
        if (count == 0 && (DataPool.Player.m_currentRedPacket - deleCount <= 0 || remainTime <= 0))
        {
            DataPool.Player.m_currentRedPacket = 0;
            return;
        }
        // A non-positive speed refills the count to this tier's maxCount less a random 10 to 49.
        // Otherwise the count drops only while it stays at or above minCount; below that it falls
        // to the next lower tier's maxCount, or to zero for tier 0.
        if (speed <= 0f)
            DataPool.Player.m_currentRedPacket = redPacketInfos[count].maxCount - Random.Range(10, 50);
        else if (redPacketInfos[count].minCount <= DataPool.Player.m_currentRedPacket - deleCount)
            DataPool.Player.m_currentRedPacket -= deleCount;
        else if (count - 1 >= 0)
            DataPool.Player.m_currentRedPacket = redPacketInfos[count - 1].maxCount;
        else
            DataPool.Player.m_currentRedPacket = 0;
    }

    private int ComputeGold(int deleCount, int totalCount)
    {
        if (deleCount == 0)
            return 0;
        // The share is taken of the whole pool; e.g. 2 of 200 packets with 150 gold gives 1. An
        // empty pool has no share.
        int gold = totalCount == 0 ? 0 : deleCount * DataPool.Player.m_currentRedPacketGold / totalCount;
        // Random.Range with ints excludes its upper bound, so 0 to 19 is subtracted.
        return gold - Random.Range(0, 20);
    }

    private float GetDeleSpeed(int count, int redPacket)
    {
        float speed = 0f;
        // Tier 0 with time left spreads the countdown over the count plus 100; for example, 600
        // seconds and 200 packets give 2 seconds per packet.
        if (count == 0 && remainTime > 0)
        {
            speed = remainTime / (redPacket + 100f);
        }
        else if (redPacketInfos[count].IsContion(redPacket))
        {
            speed = redPacketInfos[count].deleSpeed;
        }
        else
        {
            // Otherwise the first tier whose range holds the count decides; if none does, the
            // speed stays 0 and DeleTime refills the count.
            foreach (KeyValuePair<int, RedPacketInfo> pair in redPacketInfos)
            {
                if (pair.Value.IsContion(redPacket))
                {
                    if (pair.Key >= count)
                    {
                        if (count == 0 && remainTime > 0)
                        {
                            speed = (float)remainTime / (float)redPacket;
                        }
                        else
                        {
                            // A spent remainTime field is refilled from the matching tier's
                            // countTime, and the excess over this tier's maxCount is drained over
                            // it; for example, 300 seconds, 120 packets and a maxCount of 100 give
                            // 300 / 21, about 14.3 seconds per packet.
                            if (remainTime <= 0)
                                remainTime = SheetManager.RedPacketConfig.FindByownCount(pair.Key).countTime;
                            speed = (float)remainTime / (float)(redPacket - redPacketInfos[count].maxCount + 1);
                        }
                    }
                    else
                    {
                        speed = pair.Value.lowDeleSpeed;
                    }
                    break;
                }
            }
        }
        return speed;
    }

    private int GetPassTime()
    {
        // The stored string holds DateTime ticks; the difference is truncated to whole seconds.
        System.DateTime startTime = new System.DateTime(long.Parse(DataPool.Player.m_currentRedPacketTime));
        return (int)System.DateTime.Now.Subtract(startTime).TotalSeconds;
    }

    public class RedPacketInfo
    {
        public int ownCount;
        public int deleSpeed;
        public int lowDeleSpeed;
        public int minCount;
        public int maxCount;

        public RedPacketInfo(int ownCount, int deleSpeed, int lowDeleSpeed, int minCount, int maxCount)
        {
            this.ownCount = ownCount;
            this.deleSpeed = deleSpeed;
            this.lowDeleSpeed = lowDeleSpeed;
            this.minCount = minCount;
            this.maxCount = maxCount;
        }

        /// <summary>
        /// The range is open below and closed above: with a minCount of 10 and a maxCount of 50, 10
        /// is outside and 50 inside.
        /// </summary>
        public bool IsContion(int count)
        {
            if (count > minCount && count <= maxCount)
                return true;
            return false;
        }
    }
}
