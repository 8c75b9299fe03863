/*
 * Picks a weighted random subset of advert entries without repeats. GetRandomList sums the
 * weights, seeds System.Random from a cryptographic generator through GetRandomSeed, then
 * repeatedly draws a number within the remaining total and maps it to an entry with
 * GetWeightWhere, removing that entry and its weight before the next draw. The input list is never
 * modified; a working copy is consumed instead.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

    /// <summary>
    /// 随机工具类
    /// </summary>
    public class RandomHelper
    {
        /// <summary>
        /// 从传入的entityList，获取一个随机数量较小的List
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entityList"></param>
        /// <param name="RandomCount"></param>
        /// <returns></returns>
        public static List<Ran_AdvertEntity> GetRandomList<T>(List<Ran_AdvertEntity> entityList, int RandomCount)
            where T : RandomObject
        {
            // In these cases the same list object comes back as is, and null stays null.
            if (entityList == null || entityList.Count <= RandomCount || RandomCount <= 0)
            {
                return entityList;
            }
            
            int totalWeidthCount = 0;

            for (int i = 0; i < entityList.Count;  i++)
            {
                totalWeidthCount = totalWeidthCount + entityList[i].Weight1;
            }

            Random rd = new Random(GetRandomSeed());
            // Draws RandomCount entries by weight; a drawn entry leaves the pool, so none repeats.
            List<Ran_AdvertEntity> list= new List<Ran_AdvertEntity>();
            List<Ran_AdvertEntity> rest = new List<Ran_AdvertEntity>(entityList);
            while (list.Count < RandomCount)
            {
                //获取随机数下标
                int hitValue = rd.Next(1, totalWeidthCount + 1);
                //在权重列表中的下标
                int whereIndex = GetWeightWhere(rest, hitValue);
                totalWeidthCount = totalWeidthCount - rest[whereIndex].Weight1;
                list.Add(rest[whereIndex]);
                rest.RemoveAt(whereIndex);
            }
            return list;
        }

        /// <summary>
        /// 
        /// 返回权重列表在权重列表中的下标
        /// </summary>
        /// <param name="userList"></param>
        /// <param name="randomIndex"></param>
        /// <returns></returns>
        public static int GetWeightWhere(List<Ran_AdvertEntity> userList, int randomIndex)
        {
          
            // If no running sum reaches randomIndex, the loop ends without a match and index 0 is
            // returned.
            int whereIndex = 0;
            int currIndex = 0;

            for (int i = 0; i < userList.Count; i++)
            {
                currIndex = currIndex + userList[i].Weight1;
                if (currIndex < randomIndex) continue;
                whereIndex = i;
                break;
            }
            return whereIndex;
        }

        /// <summary>
        /// 获取一个随机数种子
        /// </summary>
        /// <returns></returns>
        public static int GetRandomSeed()
        {
            byte[] bytes = new byte[4];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

    }
