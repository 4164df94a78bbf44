/*
 * Copies the ID, title, merchant and validity dates of each coupon into a new list in the same
 * order. All other DTO fields are dropped, and ItemImage is left null.
 */
using System.Collections.Generic;
using System.Linq;
using MelviRia.DTOs;
using MelviRia.Models;

namespace MelviRia.Wrapper
{
    public class Wrapper : IWrapper
    {
        public List<CouponModel> ConvertFromCouponDTOToCouponModel(List<CouponDTO> coupons)
        {
            // An empty list gives an empty list; a null list makes Select throw
            // ArgumentNullException.
            return coupons.Select(coupon => new CouponModel
            {
                ID = coupon.ID,
                Title = coupon.Title,
                MerchantID = coupon.MerchantID,
                ValidFrom = coupon.ValidFrom,
                ValidTo = coupon.ValidTo
            }).ToList();
        }
    }
}
