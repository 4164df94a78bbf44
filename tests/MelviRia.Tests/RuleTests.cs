/*
 * Checks the bounds behind the features: which inputs are refused, how the steppers move and where
 * they stop, when layout turns right to left, and where the app goes when the service cannot be
 * reached. It uses the same shared AppFixture as the feature tests. Refusals are counted through
 * captured alert lines, which Reset clears, so each count starts at zero.
 */
using System;
using System.Linq;
using MelviRia.Converters;
using MelviRia.Helpers;
using MelviRia.ViewModels;
using MelviRia.Views;
using MelviRia.Views.CopounViews;
using MelviRia.Views.ErrorsViews;
using MelviRia.Views.MainViews;
using MelviRia.Views.OffersViews;
using MelviRia.Views.Payment;
using Xamarin.Forms;
using Xunit;

namespace MelviRia.Tests
{
    /// <summary>
    /// The rules the features rest on: input checks, steps and bounds, direction, and the error paths.
    /// </summary>
    [Collection("app")]
    public class RuleTests
    {
        /// <summary>
        /// The alert text for any refused input; tests count how often it appears.
        /// </summary>
        private const string Invalid = "Please check the data you entered.";
        private readonly AppFixture app;

        public RuleTests(AppFixture fixture)
        {
            app = fixture;
            app.Reset();
        }

        private static string Mail() => Guid.NewGuid().ToString("N").Substring(0, 8) + "@shop.test";

        /// <summary>
        /// Counts captured alerts containing the message, including ones from earlier in the same
        /// test.
        /// </summary>
        private int Alerts(string message) => app.Lines("alert").Count(alert => alert.Contains(message));

        [Fact]
        public void Sign_in_and_sign_up_refuse_short_or_blank_input_without_asking_the_service()
        {
            var mail = Mail();
            app.Do("GoToOffersPageCommand");
            app.UntilPage<LogInPage>();
            // A three-letter password is refused, and so is one of four spaces, which is set
            // through Set on the view model. That gives two refusals, and the page stays.
            app.Do("Mail=" + mail, "Pass=abc", "LoginCommand");
            app.Set("Pass", "    ");
            app.Do("LoginCommand");
            app.Until(() => Alerts(Invalid) == 2, "two refusals");
            Assert.IsType<LogInPage>(app.Current);

            app.Do("GoToSignupPageCommand");
            app.UntilPage<RegistrationPage>();
            // A two-letter name is refused at sign-up, and the service holds no merchant with that
            // mail.
            app.Do("Name=ab", "Mail=" + mail, "Pass=secret1", "CPass=secret1", "RegistrationCommand");
            app.Until(() => Alerts(Invalid) == 3, "refused sign-up");
            Assert.DoesNotContain(app.Service.Holding("merchants"), merchant => (string)merchant["contactPersonMail"] == mail);
        }

        [Fact]
        public void Coupon_form_needs_a_title_and_description_of_four_letters()
        {
            app.SignIn(Mail());
            app.Do("GoToAddCopounPageCommand");
            app.UntilPage<AddCopounPage>();
            // A three-letter title is refused, and then a good title with a blank description is
            // refused too.
            app.Do("CouponTitle=abc", "OfferDescription=Coats at half price", "GoToCopounInfoPageCommand");
            app.Set("CouponTitle", "Winter sale");
            app.Set("OfferDescription", "    ");
            app.Do("GoToCopounInfoPageCommand");
            app.Until(() => Alerts(Invalid) == 2, "two refusals");
            Assert.IsType<AddCopounPage>(app.Current);
        }

        [Fact]
        public void Discount_steps_by_ten_from_10_to_80_and_quantity_minus_stops_at_one()
        {
            app.SignIn(Mail());
            app.Do("GoToAddCopounPageCommand");
            app.UntilPage<AddCopounPage>();
            var coupon = (AddCopounPageViewModel)app.Current.BindingContext;
            // The discount starts at 10 with a price of 180, and a decrease at 10 changes nothing.
            Assert.Equal((10, 180d), (coupon.DiscountPercentage, coupon.FinalPriceWithDiscount));
            app.Do("DiscountMinCommand");
            Assert.Equal((10, 180d), (coupon.DiscountPercentage, coupon.FinalPriceWithDiscount));
            // Eight increases from 10 would reach 90, but the value stops at 80 with a price of
            // 40. One step down gives 70 and 60.
            for (var step = 0; step < 8; step++)
                app.Do("DiscountPlusCommand");
            Assert.Equal((80, 40d), (coupon.DiscountPercentage, coupon.FinalPriceWithDiscount));
            app.Do("DiscountMinCommand");
            Assert.Equal((70, 60d), (coupon.DiscountPercentage, coupon.FinalPriceWithDiscount));

            // Quantity starts at 0 here, and a decrease at 0 leaves it there. Two increases make
            // 2, and two decreases stop at 1.
            app.Do("DeleteQuantityCommand");
            Assert.Equal(0, coupon.Quantity);
            app.Do("AddQuantityCommand", "AddQuantityCommand", "DeleteQuantityCommand", "DeleteQuantityCommand");
            Assert.Equal(1, coupon.Quantity);
        }

        [Fact]
        public void Flow_direction_is_right_to_left_for_arabic_alone()
        {
            // "ar" gives right to left, null keeps the last direction, and any other code such as
            // "de" gives left to right.
            var home = (MainPageViewModel)app.Current.BindingContext;
            app.OnMain(() => { home.SetFlowDirection("ar"); return 0; });
            Assert.Equal(FlowDirection.RightToLeft, home.AppFlowDirection);
            app.OnMain(() => { home.SetFlowDirection(null); return 0; });
            Assert.Equal(FlowDirection.RightToLeft, home.AppFlowDirection);
            app.OnMain(() => { home.SetFlowDirection("de"); return 0; });
            Assert.Equal(FlowDirection.LeftToRight, home.AppFlowDirection);

            // The converter turns "ar" into a 180 degree rotation and other codes into 0.
            var rotation = new AppFlowDirectionToRotationY();
            Assert.Equal(180d, rotation.Convert("ar", typeof(double), null, null));
            Assert.Equal(0d, rotation.Convert("fr", typeof(double), null, null));

            // After an unknown code, the stored language is "en".
            app.Do("ChangeLanguageCommand XX");
            Assert.Equal("en", Settings.CurrentLanguage);
        }

        [Fact]
        public void A_card_needs_12_to_19_digits_an_MM_YY_expiry_and_a_CVV_of_3_or_4_digits()
        {
            app.SignIn(Mail());
            app.Do("GoToPaymentPageCommand");
            app.UntilPage<PaymentMethodsPage>();
            app.Do("GoToAddNewCardCommand");
            app.UntilPage<AddNewCardPage>();
            // Each entry sets only what changes, so fields keep their earlier values. The four
            // entries are 11 digits (too short), 20 digits (too long), month 13, and a five-digit
            // CVV with the expiry restored. All four are refused, and the saved list stays "[]".
            app.Do("ExpiryDate=12/29", "Cvv=123");
            foreach (var card in new[] { "CardNumber=41111111111", "CardNumber=41111111111111111111", "CardNumber=4111111111111111;ExpiryDate=13/29", "ExpiryDate=12/29;Cvv=12345" })
                app.Do(card.Split(';').Append("SaveCardCommand").ToArray());
            app.Until(() => Alerts(Invalid) == 4, "four refusals");
            Assert.Equal("[]", Settings.SerializedPaymentMethods);

            // 19 digits with a four-digit CVV is accepted, the largest allowed case.
            app.Do("Cvv=1234", "CardNumber=4111111111111111119", "SaveCardCommand");
            app.UntilAlert("The card has been saved.");
            Assert.Contains("1119", Settings.SerializedPaymentMethods);
        }

        [Fact]
        public void An_unreachable_service_fails_sign_in_and_offers_to_error_pages()
        {
            var mail = Mail();
            app.SignIn(mail);
            // With the service stopped, opening offers shows the general error page with exactly
            // one alert, and Retry still reaches the offers page. After a restart and a logout,
            // signing in opens the authentication failure page, and the user is still signed out
            // once the service is back.
            app.WhileServiceIsDown(() =>
            {
                app.Do("GoToOffersPageCommand");
                app.UntilPage<GeneralErrorPage>();
                Assert.Single(app.Lines("alert"));
                app.Do("RetryCommand");
                app.UntilPage<OffersMainPage>();

                app.Host.Restart();
                app.Do("GoToLogoutPageCommand");
                app.UntilPage<LogInPage>();
                app.Do("Mail=" + mail, "Pass=secret1", "LoginCommand");
                app.UntilPage<AuthenticationFailPage>();
            });
            Assert.False(Settings.IsLoggedIn);
        }
    }
}
