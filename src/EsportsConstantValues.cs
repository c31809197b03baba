/*
 * Inspector-tunable constants for the eSports mode, exposed as read-only properties. They are an
 * arena delivery cost, 200 by default, and a start date split into year, month and day fields.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    public class EsportsConstantValues : MonoBehaviour
    {
        [Header("Delivery")] 
        [SerializeField] 
        private Int32 m_arenaDeliveryCost = 200;
        
        [Header("Date")] 
        [SerializeField]
        private int m_startDateYear = 2020;
        [SerializeField]
        private int m_startDateMonth = 5;
        [SerializeField]
        private int m_startDateDay = 4;

        /// <summary>
        /// Serialized as Int32, which is the same type as int, so the getter returns the value
        /// unchanged.
        /// </summary>
        public int ArenaDeliveryCost
        {
            get { return m_arenaDeliveryCost;}
        }
        
        public int StartDateYear
        {
            get { return m_startDateYear; }
        }
        
        public int StartDateMonth
        {
            get { return m_startDateMonth; }
        }
        
        public int StartDateDay
        {
            get { return m_startDateDay; }
        }
    }
}
