// 스탯 항목들.
using UnityEngine;

namespace Game
{
    public class StatManager : MonoBehaviour
    {
        public static StatManager INSTANCE = null;

        public string[] items;

        void Awake()
        {
            INSTANCE = this;
        }

        /// <summary>
        /// StatsUpController loops this many times and needs one label per item.
        /// </summary>
        public int GetItemsCount()
        {
            return items.Length;
        }
    }
}
