/*
 * Holds one company record as plain settable properties, with no validation or logic.
 */
using System;

namespace JKPLC_Programmer
{
    class CompanyModel
    {
        public int companyId { get; set; }
        public string companyName { get; set; }
        public string companyEmail { get; set; }
        /// <summary>
        /// Registration and expiry are stored separately, and nothing here checks their order.
        /// </summary>
        public DateTime comRegisteredAt { get; set; }
        public DateTime comExpiredAt { get; set; }
        public bool comAllowStatus { get; set; }
        public string comToken { get; set; }
    }
}
