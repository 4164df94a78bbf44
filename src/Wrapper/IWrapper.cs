/*
 * Maps the service's coupon records to the models the offers page shows.
 */
using System.Collections.Generic;
using MelviRia.DTOs;
using MelviRia.Models;

namespace MelviRia.Wrapper
{
    public interface IWrapper
    {
        List<CouponModel> ConvertFromCouponDTOToCouponModel(List<CouponDTO> coupons);
    }
}
