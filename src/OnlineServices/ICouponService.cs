/*
 * Declares the coupon routes of the online service. Refit builds the client for it at run time,
 * and every answer is wrapped in Metadata.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelviRia.DTOs;
using Refit;

namespace MelviRia.OnlineServices
{
    public interface ICouponService
    {
        [Get("/api/Coupon/GetAllCoupons")]
        Task<Metadata<List<CouponDTO>>> GetAllCoupons();

        [Post("/api/Coupon/AddNewCoupon")]
        Task<Metadata<bool>> AddNewCoupon([Body] CouponDTO coupon);

        /// <summary>Result: false when no such coupon exists.</summary>
        [Delete("/api/Coupon/DeleteCoupon/{id}")]
        Task<Metadata<bool>> DeleteCoupon(int id);
    }
}
