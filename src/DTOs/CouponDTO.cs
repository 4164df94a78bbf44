/*
 * A coupon as the online service sends and receives it, with a title for each language. Wrapper
 * keeps only its ID, title, merchant and validity dates for display and drops the rest.
 */
using System;

namespace MelviRia.DTOs
{
    public class CouponDTO
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string TitleEn { get; set; }

        public string TitleFr { get; set; }

        public string Description { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidTo { get; set; }

        public int Quantity { get; set; }

        public string Category { get; set; }

        public int DiscountPercentage { get; set; }

        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// An int rather than a bool, so it goes over the wire as a number.
        /// </summary>
        public int IsDeleted { get; set; }

        public int MerchantID { get; set; }
    }
}
