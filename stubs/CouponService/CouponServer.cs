// Stand-in for the app's online service (not available here): the routes of the app's Refit
// interfaces, with merchants, coupons and contact messages kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace CouponService
{
    public class CouponServer
    {
        public const string DefaultUrl = "http://localhost:5080";

        private readonly List<JsonObject> merchants = new List<JsonObject>();
        private readonly List<JsonObject> coupons = new List<JsonObject>();
        private readonly List<JsonObject> messages = new List<JsonObject>();
        private readonly object gate = new object();
        private int nextId = 1;

        /// <summary>What the service holds, as JSON: merchants, coupons and contact messages.</summary>
        public JsonArray Holding(string what)
        {
            lock (gate)
                return new JsonArray((what == "merchants" ? merchants : what == "coupons" ? coupons : messages).Select(item => item.DeepClone()).ToArray());
        }

        public WebApplication Create(string url, Action<string> log)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();

            app.Use(async (context, next) =>
            {
                await next();
                log($"{context.Request.Method} {context.Request.Path} -> {context.Response.StatusCode}");
            });

            JsonObject Answer(JsonNode result) => new JsonObject { ["isError"] = false, ["result"] = result };
            string Text(JsonObject body, string name) => body[name]?.GetValue<string>();

            app.MapPost("/api/Merchant/RegistNewMerchant", (JsonObject merchant) =>
            {
                lock (gate)
                {
                    if (string.IsNullOrEmpty(Text(merchant, "contactPersonMail"))
                        || merchants.Any(m => Text(m, "contactPersonMail") == Text(merchant, "contactPersonMail")))
                        return Answer(false);
                    merchant["id"] = nextId++;
                    merchants.Add(merchant);
                    return Answer(true);
                }
            });

            app.MapPost("/api/Merchant/ContactUs", (JsonObject message) =>
            {
                lock (gate)
                    messages.Add(message);
                return Answer(true);
            });

            app.MapPost("/api/Register/MerchantLogin", (JsonObject login) =>
            {
                lock (gate)
                {
                    var merchant = merchants.FirstOrDefault(m => Text(m, "contactPersonMail") == Text(login, "email")
                                                                 && Text(m, "hashedPassword") == Text(login, "password"));
                    if (merchant == null)
                        return Answer(null);
                    var answer = merchant.DeepClone().AsObject();
                    answer.Remove("hashedPassword");
                    return Answer(answer);
                }
            });

            app.MapPost("/api/Register/MerchantChangePassword", (JsonObject change) =>
            {
                lock (gate)
                {
                    var merchant = merchants.FirstOrDefault(m => Text(m, "contactPersonMail") == Text(change, "email")
                                                                 && Text(m, "hashedPassword") == Text(change, "oldPassword"));
                    if (merchant == null || string.IsNullOrEmpty(Text(change, "newPassword")))
                        return Answer(false);
                    merchant["hashedPassword"] = Text(change, "newPassword");
                    return Answer(true);
                }
            });

            app.MapGet("/api/Coupon/GetAllCoupons", () =>
            {
                lock (gate)
                    return Answer(new JsonArray(coupons.Where(c => (c["isDeleted"]?.GetValue<int>() ?? 0) == 0).Select(c => c.DeepClone()).ToArray()));
            });

            app.MapPost("/api/Coupon/AddNewCoupon", (JsonObject coupon) =>
            {
                lock (gate)
                {
                    coupon["id"] = nextId++;
                    coupons.Add(coupon);
                    return Answer(true);
                }
            });

            app.MapDelete("/api/Coupon/DeleteCoupon/{id:int}", (int id) =>
            {
                lock (gate)
                    return Answer(coupons.RemoveAll(c => c["id"].GetValue<int>() == id) > 0);
            });

            return app;
        }
    }
}
