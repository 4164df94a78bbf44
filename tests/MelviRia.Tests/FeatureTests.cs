/*
 * Drives each app feature end to end through the shared AppFixture. A test acts with page commands
 * and typed values, waits for pages and alerts, then checks stored settings, view models, live
 * views and what the service holds. Tests that need a merchant use a fresh random mail, so records
 * left by earlier tests in the run do not clash. Reads of views run inside OnMain because the
 * views belong to the host's main thread.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using MelviRia.Helpers;
using MelviRia.Models;
using MelviRia.Views;
using MelviRia.Views.ContentViews;
using MelviRia.Views.CopounViews;
using MelviRia.Views.ErrorsViews;
using MelviRia.Views.MainViews;
using MelviRia.Views.OffersViews;
using MelviRia.Views.Payment;
using MelviRia.Views.UserViews;
using Prism.Navigation;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xunit;

namespace MelviRia.Tests
{
    /// <summary>
    /// One test a feature of the app, driven as a user does on the app the host has started.
    /// </summary>
    [Collection("app")]
    public class FeatureTests
    {
        private readonly AppFixture app;

        public FeatureTests(AppFixture fixture)
        {
            // xUnit builds a new instance for every test, so Reset runs before each one.
            app = fixture;
            app.Reset();
        }

        private static string Mail() => Guid.NewGuid().ToString("N").Substring(0, 8) + "@shop.test";

        /// <summary>
        /// The text of every label below the element, in tree order.
        /// </summary>
        private string[] Labels(Element element) => app.OnMain(() => AppFixture.Descendants(element).OfType<Label>().Select(label => label.Text).ToArray());

        /// <summary>
        /// Opens the page by name as a modal through Prism's navigation service on the main thread,
        /// and blocks until navigation completes.
        /// </summary>
        private void Open(string name) => app.Host.MainThread.InvokeAsync(() => new PageNavigationService(app.Host.CurrentPage).NavigateAsync(name, null, useModalNavigation: true)).Wait();

        [Fact]
        public void Start_applies_the_saved_language_and_opens_the_menu_and_home_page()
        {
            // The language and mail are stored before the restart so startup reads them; Reset has
            // cleared everything else.
            Settings.CurrentLanguage = "fr";
            Settings.Mail = "owner@shop.test";
            app.Host.Restart();

            // After start the main page is the master page, and the home page sits in a navigation
            // page as its detail.
            var master = app.OnMain(() => (MasterPage)app.Host.App.MainPage);
            Assert.Equal("fr", app.OnMain(() => CultureInfo.CurrentUICulture.Name));
            var home = app.OnMain(() => ((NavigationPage)master.Detail).CurrentPage);
            Assert.IsType<MainPage>(home);
            Assert.Equal("Accueil", home.Title);
            var menu = Labels(master.Master);
            Assert.Contains("owner@shop.test", menu);
            // The two-letter labels are taken as the language switches. This relies on no other
            // menu label having exactly two characters.
            Assert.Equal(new[] { "EN", "FR", "AR" }, menu.Where(text => text.Length == 2).ToArray());
            Assert.Contains("Déconnexion", menu);
            // Tappable menu rows are counted as stack layouts that carry a gesture recognizer; the
            // menu is expected to have nine.
            Assert.Equal(9, app.OnMain(() => AppFixture.Descendants(master.Master).OfType<StackLayout>().Count(item => item.GestureRecognizers.Count > 0)));
            // The master page's page line has an empty title in quotes.
            Assert.Contains("MasterPage \"\"", app.Lines("page"));
        }

        [Fact]
        public void Home_asks_a_signed_out_merchant_to_sign_in_and_announces_coming_features()
        {
            // Each guarded command sends a signed-out user to login, and GoBackCommand there
            // returns home before the next command.
            foreach (var command in new[] { "GoToOffersPageCommand", "GoToAddCopounPageCommand", "GoToPaymentPageCommand" })
            {
                app.Do(command);
                app.UntilPage<LogInPage>();
                app.Do("GoBackCommand");
                app.UntilPage<MainPage>();
            }
            // The three commands run back to back without waiting. An alert line holds title,
            // message and button separated by " | ".
            app.Do("GoToMediaPageCommand", "GoToReportsPageCommand", "GoToCustomerFBPageCommand");
            Assert.Equal(3, app.Lines("alert").Count(alert => alert == "MelviRia | This feature is coming soon. | OK"));

            // With no coupons the offers page opens the error page, as the end of the offers test
            // shows, so one running coupon is added first.
            app.AddCoupon("Running", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(7));
            app.SignIn(Mail());
            app.Do("GoToOffersPageCommand");
            app.UntilPage<OffersMainPage>();
            app.Do("GoBackCommand");
            app.UntilPage<MainPage>();
            app.Do("GoToAddCopounPageCommand");
            app.UntilPage<AddCopounPage>();
            app.Do("GoBackCommand");
            app.UntilPage<MainPage>();
            app.Do("GoToPaymentPageCommand");
            app.UntilPage<PaymentMethodsPage>();
        }

        [Fact]
        public void Sign_in_checks_the_input_and_the_password_and_stores_the_merchant()
        {
            var mail = Mail();
            // The merchant is registered through the service, not the app, so this test covers
            // only sign-in.
            app.SignUp(mail);
            app.Do("GoToOffersPageCommand");
            app.UntilPage<LogInPage>();
            app.Do("GoToForgetPasswordCommand");
            app.UntilPage<ResetPasswordPage>();
            app.Do("back");
            app.UntilPage<LogInPage>();
            app.Do("GoToSignupPageCommand");
            app.UntilPage<RegistrationPage>();
            app.Do("back");
            app.UntilPage<LogInPage>();

            // A mail such as "abc" is refused with the input alert.
            app.Do("Mail=abc", "Pass=secret1", "LoginCommand");
            app.UntilAlert("Please check the data you entered.");
            // A wrong password opens the authentication failure page and leaves the user signed
            // out. Retry returns with the mail still filled, so only Pass is set next.
            app.Do("Mail=" + mail, "Pass=wrong-one", "LoginCommand");
            app.UntilPage<AuthenticationFailPage>();
            Assert.False(Settings.IsLoggedIn);
            app.Do("RetryCommand");
            app.UntilPage<LogInPage>();

            app.Do("Pass=secret1", "LoginCommand");
            app.Until(() => app.Host.CurrentPage is MainPage, "home page");
            Assert.True(Settings.IsLoggedIn);
            Assert.Equal(mail, Settings.Mail);
            Assert.Equal("Shop", Settings.Name);
            // The whole merchant record is stored serialized, and its text must include the mail.
            Assert.Contains(mail, Settings.SerializedMerchant);
            // After sign-in the master page is on top of the modal stack.
            Assert.IsType<MasterPage>(app.OnMain(() => app.Host.App.MainPage.Navigation.ModalStack.Last()));
        }

        [Fact]
        public void Sign_up_registers_a_new_mail_once()
        {
            var mail = Mail();
            app.Do("GoToOffersPageCommand");
            app.UntilPage<LogInPage>();
            app.Do("GoToSignupPageCommand");
            app.UntilPage<RegistrationPage>();

            // A confirmation that does not match is refused before anything is stored. The
            // matching attempt alerts, returns to login, and leaves exactly one merchant with that
            // mail and name.
            app.Do("Name=Shop Two", "Mail=" + mail, "Pass=secret1", "CPass=secret2", "RegistrationCommand");
            app.UntilAlert("Please check the data you entered.");
            app.Do("CPass=secret1", "RegistrationCommand");
            app.UntilAlert("Your account has been created.");
            app.UntilPage<LogInPage>();
            Assert.Single(app.Service.Holding("merchants"), merchant => (string)merchant["contactPersonMail"] == mail && (string)merchant["name"] == "Shop Two");

            app.Do("GoToSignupPageCommand");
            app.UntilPage<RegistrationPage>();
            // A second sign-up with the same mail shows "Can't Login!" and then the general error
            // page. Retry goes back to the form, and the service still holds one merchant for that
            // mail.
            app.Do("Name=Shop Two", "Mail=" + mail, "Pass=secret1", "CPass=secret1", "RegistrationCommand");
            app.UntilAlert("Can't Login!");
            app.UntilPage<GeneralErrorPage>();
            app.Do("RetryCommand");
            app.UntilPage<RegistrationPage>();
            Assert.Single(app.Service.Holding("merchants"), merchant => (string)merchant["contactPersonMail"] == mail);

            app.Do("CompleteWithFacebookCommand");
            app.UntilAlert("This feature is coming soon.");
            app.Do("GoToTermsAgreementCommand");
            app.UntilPage<PrivacyPolicyPage>();
        }

        [Fact]
        public void Change_password_needs_the_old_password_and_then_signs_out()
        {
            var mail = Mail();
            app.SignIn(mail);
            app.Do("GoToAccountPageCommand");
            app.UntilPage<ProfilePage>();
            app.Do("GoToChangePasswordPageCommand");
            app.UntilPage<ResetPasswordPage>();
            // The change-password page's first entry asks for the mail.
            Assert.Equal("Mail", app.OnMain(() => AppFixture.Descendants(app.Host.CurrentPage).OfType<Entry>().First().Placeholder));

            // A three-letter current password is refused locally. A wrong one opens the
            // authentication failure page, and the user is still signed in after Retry.
            app.Do("Mail=" + mail, "Pass=abc", "NewPass=newpass1", "LoadingCommand");
            app.UntilAlert("Please check the data you entered.");
            app.Do("Pass=wrong-one", "LoadingCommand");
            app.UntilPage<AuthenticationFailPage>();
            app.Do("RetryCommand");
            app.UntilPage<ResetPasswordPage>();
            Assert.True(Settings.IsLoggedIn);

            // A successful change signs the user out and empties the stored merchant text, and
            // then only the new password signs in.
            app.Do("Pass=secret1", "LoadingCommand");
            app.UntilAlert("Your password has been changed.");
            app.UntilPage<LogInPage>();
            Assert.False(Settings.IsLoggedIn);
            Assert.Equal("", Settings.SerializedMerchant);
            app.Do("Mail=" + mail, "Pass=newpass1", "LoginCommand");
            app.Until(() => Settings.IsLoggedIn, "signed in with the new password");
        }

        [Fact]
        public void Offers_sorts_the_coupons_into_tabs_refreshes_and_deletes()
        {
            // Coupons from earlier tests are cleared so the tabs hold only these. "Running" began
            // yesterday, so it is active; "Ended" finished yesterday, so it is paused. "Same day"
            // starts and ends three days ahead and is expected in both Pending and Draft.
            app.DeleteAllCoupons();
            app.AddCoupon("Running", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(7));
            app.AddCoupon("Ended", DateTime.Now.AddMonths(-1), DateTime.Now.AddDays(-1));
            var day = DateTime.Today.AddDays(3);
            app.AddCoupon("Same day", day, day);
            app.SignIn(Mail());
            app.Do("GoToOffersPageCommand");
            app.UntilPage<OffersMainPage>();
            // ActiveOffersList stays null until the coupons arrive.
            app.Until(() => app.ViewModel.ActiveOffersList != null, "coupons loaded");

            var page = app.Current;
            // Maps each tab's shown title to the list view it hosts.
            var tabs = app.OnMain(() => AppFixture.Descendants(page).OfType<SfTabItem>().ToDictionary(tab => tab.Title, tab => (ListView)tab.Content));
            string[] Titles(string tab) => app.OnMain(() => ((IEnumerable)tabs[tab].ItemsSource).Cast<CouponModel>().Select(coupon => coupon.Title).ToArray());
            Assert.Equal(new[] { "Running" }, Titles("Active offers"));
            Assert.Equal(new[] { "Ended" }, Titles("Paused"));
            Assert.Equal(new[] { "Same day" }, Titles("Pending"));
            Assert.Equal(new[] { "Same day" }, Titles("Draft"));
            // Every tab's first row must be a ViewCell, and the delete step below casts the active
            // tab's first row to one.
            foreach (var list in tabs.Values)
                Assert.IsType<ViewCell>(app.OnMain(() => list.TemplatedItems[0]));

            // "Fresh" started an hour ago, so after the refresh the active tab lists two coupons.
            app.AddCoupon("Fresh", DateTime.Now.AddHours(-1), DateTime.Now.AddDays(2));
            app.OnMain(() => { tabs["Active offers"].RefreshCommand.Execute(null); return 0; });
            app.Until(() => Titles("Active offers").Length == 2, "refreshed");

            var active = tabs["Active offers"];
            app.OnMain(() =>
            {
                // "Running" is selected before the tap and is the coupon that gets deleted. The
                // delete button is the stack layout in the first row holding a "Delete" label, and
                // its tap command is run directly.
                active.SelectedItem = ((IEnumerable)active.ItemsSource).Cast<CouponModel>().First(coupon => coupon.Title == "Running");
                var delete = AppFixture.Descendants(((ViewCell)active.TemplatedItems[0]).View).OfType<StackLayout>()
                    .Single(stack => stack.Children.OfType<Label>().Any(label => label.Text == "Delete"));
                ((TapGestureRecognizer)delete.GestureRecognizers[0]).Command.Execute(null);
                return 0;
            });
            app.UntilAlert("The coupon has been deleted.");
            // Only "Fresh" remains in the list, and the service no longer holds "Running".
            Assert.Equal(new[] { "Fresh" }, Titles("Active offers"));
            Assert.DoesNotContain(app.Service.Holding("coupons"), coupon => (string)coupon["title"] == "Running");

            // With every coupon gone, a refresh opens the general error page.
            app.DeleteAllCoupons();
            app.OnMain(() => { active.RefreshCommand.Execute(null); return 0; });
            app.UntilPage<GeneralErrorPage>();
        }

        [Fact]
        public void Add_coupon_goes_through_the_wizard_and_reaches_the_service()
        {
            app.SignIn(Mail());
            app.Do("GoToAddCopounPageCommand");
            app.UntilPage<AddCopounPage>();
            app.Do("ShowOfferCategoryCommand");
            // ShowOfferCategoryCommand opens this picker. Setting an item and pressing OK copies
            // it into SelectedCategory and closes the picker.
            var picker = app.OnMain(() => app.Host.CurrentPage.FindByName<SfPicker>("OfferCategoryPicker"));
            Assert.True(app.OnMain(() => picker.IsOpen));
            app.OnMain(() => { picker.SelectedItem = "Categories002"; picker.ClickOk(); return 0; });
            Assert.Equal("Categories002", app.ViewModel.SelectedCategory);
            Assert.False(app.OnMain(() => picker.IsOpen));
            // Quantity goes 0, 1, 2, 1, and one discount step raises 10 to 20. The price of 160
            // fits a base of 200 less 20 percent, the same base that gives 180 at 10 percent.
            app.Do("AddQuantityCommand", "AddQuantityCommand", "DeleteQuantityCommand", "DiscountPlusCommand");
            Assert.Equal(1, app.ViewModel.Quantity);
            Assert.Equal(20, app.ViewModel.DiscountPercentage);
            Assert.Equal(160d, app.ViewModel.FinalPriceWithDiscount);

            // Dates are typed as text, and the service later stores validFrom starting with the
            // typed date.
            app.Do("ValidFrom=2026-12-20", "ValidTo=2027-01-10", "CouponTitle=Winter sale", "OfferDescription=Coats at half price", "GoToCopounInfoPageCommand");
            app.UntilPage<AddCopounInfoPage>();
            // The info page shows the signed-in merchant's name, "Shop" from SignUp.
            Assert.Equal("Shop", app.ViewModel.MerchantName);
            app.Do("GoToAddCopounTermsPageCommand");
            app.UntilPage<AddCopounTermsPage>();
            app.Do("GoToAddCopounPreviewPageCommand");
            app.UntilPage<AddCopounPreviewPage>();
            Assert.Equal("Winter sale", app.ViewModel.CurrentCouponTitle);
            // Saving a draft only raises the coming-soon alert; submitting sends the coupon.
            app.Do("SaveCouponToDraftCommand");
            app.UntilAlert("This feature is coming soon.");

            app.Do("SubmitCouponCommand");
            app.UntilAlert("The coupon has been added.");
            // The stored coupon carries the wizard's values. Its merchantID is the id the service
            // gave the signed-in merchant, unlike the fixed 1 that AddCoupon sends.
            var coupon = app.Service.Holding("coupons").Single(item => (string)item["title"] == "Winter sale");
            Assert.Equal("Coats at half price", (string)coupon["description"]);
            Assert.StartsWith("2026-12-20", (string)coupon["validFrom"]);
            Assert.Equal((1, "Categories002", 20), ((int)coupon["quantity"], (string)coupon["category"], (int)coupon["discountPercentage"]));
            var merchantId = (int)app.Service.Holding("merchants").Single(merchant => (string)merchant["contactPersonMail"] == Settings.Mail)["id"];
            Assert.Equal(merchantId, (int)coupon["merchantID"]);
        }

        [Fact]
        public void Side_menu_opens_each_item()
        {
            // While signed out, the account and payment items both lead to login first.
            app.Do("GoToAccountPageCommand");
            app.UntilPage<LogInPage>();
            app.Do("GoBackCommand");
            app.Do("GoToPaymentPageCommand");
            app.UntilPage<LogInPage>();
            app.Do("GoBackCommand");

            app.SignIn(Mail());
            // Each menu command is paired with the page it must show. The check compares exact
            // types, so a subclass would not match.
            var steps = new (string command, Type page)[]
            {
                ("GoToAccountPageCommand", typeof(ProfilePage)), ("GoToPrivacyPageCommand", typeof(PrivacyPolicyPage)),
                ("GoToHomePageCommand", typeof(MainPage)), ("GoToPaymentPageCommand", typeof(PaymentMethodsPage)),
                ("GoToContactUsPageCommand", typeof(ContactUsPage)), ("GoToAboutUsPageCommand", typeof(AboutUsPage)),
            };
            foreach (var (command, page) in steps)
            {
                app.Do(command);
                app.Until(() => app.Host.CurrentPage.GetType() == page, command);
            }
            // History and FAQs have no page yet; each raises one coming-soon alert.
            app.Do("GoToHistoryPageCommand", "GoToFaqsPageCommand");
            Assert.Equal(2, app.Lines("alert").Count(alert => alert.Contains("This feature is coming soon.")));

            // Logging out empties the stored mail and shows login.
            app.Do("GoToLogoutPageCommand");
            app.UntilPage<LogInPage>();
            Assert.False(Settings.IsLoggedIn);
            Assert.Equal("", Settings.Mail);
        }

        [Fact]
        public void Language_relabels_the_app_turns_it_right_to_left_and_is_kept()
        {
            app.SignIn(Mail());
            // ChangeLanguageCommand takes the code as its argument. French retitles the home page
            // and relabels the menu.
            app.Do("ChangeLanguageCommand FR");
            app.Until(() => app.Host.CurrentPage.Title == "Accueil", "French home page");
            Assert.Contains("Déconnexion", Labels(app.OnMain(() => ((MasterPage)app.Host.App.MainPage).Master)));
            app.Do("GoToMediaPageCommand");
            app.UntilAlert("Cette fonctionnalité arrive bientôt.");

            // Arabic turns both the main page and the page shown right to left, and it is saved as
            // "ar".
            app.Do("ChangeLanguageCommand AR");
            app.Until(() => app.Host.CurrentPage.Title == "الرئيسية", "Arabic home page");
            Assert.Equal(FlowDirection.RightToLeft, app.OnMain(() => app.Host.App.MainPage.FlowDirection));
            Assert.Equal(FlowDirection.RightToLeft, app.OnMain(() => app.Host.CurrentPage.FlowDirection));
            Assert.Equal("ar", Settings.CurrentLanguage);
            app.Do("GoToAddCopounPageCommand");
            app.UntilPage<AddCopounPage>();
            // Under Arabic, at least one image on the add-coupon page is mirrored by a 180 degree
            // Y rotation.
            Assert.Equal(180d, app.OnMain(() => AppFixture.Descendants(app.Host.CurrentPage).OfType<Image>().Max(image => image.RotationY)));

            // After a restart the saved language and direction are applied again.
            app.Host.Restart();
            Assert.Equal("الرئيسية", app.Current.Title);
            Assert.Equal(FlowDirection.RightToLeft, app.OnMain(() => app.Host.App.MainPage.FlowDirection));

            app.Do("ChangeLanguageCommand EN");
            app.Until(() => app.Host.CurrentPage.Title == "Home", "English home page");
            Assert.Equal(FlowDirection.LeftToRight, app.OnMain(() => app.Host.App.MainPage.FlowDirection));
        }

        [Fact]
        public void Profile_shows_the_merchant_and_opens_change_password()
        {
            var mail = Mail();
            app.SignIn(mail);
            app.Do("GoToAccountPageCommand");
            app.UntilPage<ProfilePage>();
            // The profile shows the merchant's name and mail as labels.
            var labels = Labels(app.Current);
            Assert.Contains("Shop", labels);
            Assert.Contains(mail, labels);
            app.Do("GoToHistoryPageCommand");
            app.UntilAlert("This feature is coming soon.");
            app.Do("GoToChangePasswordPageCommand");
            app.UntilPage<ResetPasswordPage>();
        }

        [Fact]
        public void Contact_us_sends_the_message_to_the_service()
        {
            var mail = Mail();
            app.SignIn(mail);
            app.Do("GoToContactUsPageCommand");
            app.UntilPage<ContactUsPage>();
            // Sending with empty fields is refused with the input alert.
            app.Do("ContactUsCommand");
            app.UntilAlert("Please check the data you entered.");

            var page = app.Current;
            // The subject and message are typed straight into the page's first two entries. The
            // service then stores them with the signed-in mail, and Subject is emptied after
            // sending.
            app.OnMain(() =>
            {
                var entries = AppFixture.Descendants(page).OfType<Entry>().ToArray();
                entries[0].Text = "Invoice";
                entries[1].Text = "Please send last month's invoice.";
                return 0;
            });
            app.Do("ContactUsCommand");
            app.UntilAlert("Your message has been sent.");
            Assert.Single(app.Service.Holding("messages"), message => (string)message["mail"] == mail
                && (string)message["subject"] == "Invoice" && (string)message["message"] == "Please send last month's invoice.");
            Assert.Equal("", app.ViewModel.Subject);
        }

        /// <summary>Adds a card from the page on screen, and returns to it.</summary>
        private void SaveCard<TPage>(string number) where TPage : Page
        {
            // An expiry of 12/29 and a CVV of 987 pass the card checks. The saved alert is awaited
            // before the return to TPage, the page that opened the form.
            app.Do("GoToAddNewCardCommand");
            app.UntilPage<AddNewCardPage>();
            app.Do("CardNumber=" + number, "ExpiryDate=12/29", "Cvv=987", "SaveCardCommand");
            app.UntilAlert("The card has been saved.");
            app.UntilPage<TPage>();
        }

        /// <summary>The cards the list on screen shows.</summary>
        private string[] ListedCards() =>
            app.OnMain(() => AppFixture.Descendants(app.Host.CurrentPage).OfType<ListView>().Single().ItemsSource.Cast<PaymentMethodModel>().Select(card => card.DisplayedTitle).ToArray());

        [Fact]
        public void Payment_methods_saves_a_valid_card_and_keeps_it()
        {
            app.SignIn(Mail());
            app.Do("GoToPaymentPageCommand");
            app.UntilPage<PaymentMethodsPage>();
            // The list shows only the last four digits behind bullets. The stored methods must
            // hold neither the CVV nor the leading digits.
            SaveCard<PaymentMethodsPage>("4111111111111234");
            Assert.Equal(new[] { "•••• 1234" }, ListedCards());
            app.Do("back");
            app.UntilPage<MainPage>();
            Assert.DoesNotContain("987", Settings.SerializedPaymentMethods);
            Assert.DoesNotContain("4111", Settings.SerializedPaymentMethods);

            // The card survives a restart because it is read back from the settings.
            app.Host.Restart();
            app.Do("GoToPaymentPageCommand");
            app.UntilPage<PaymentMethodsPage>();
            Assert.Equal(new[] { "•••• 1234" }, ListedCards());

            app.Do("GoToAddNewCardCommand");
            app.UntilPage<AddNewCardPage>();
            // A four-digit number is refused, and scanning only raises the coming-soon alert.
            app.Do("CardNumber=4111", "ExpiryDate=12/29", "Cvv=987", "SaveCardCommand");
            app.UntilAlert("Please check the data you entered.");
            app.Do("GoToScanCardCommand");
            app.UntilAlert("This feature is coming soon.");
        }

        [Fact]
        public void Checkout_takes_the_tapped_card_and_steps_the_quantity()
        {
            // The redeem page also needs sign-in.
            app.Do("GoToRedeemPageCommand");
            app.UntilPage<LogInPage>();
            app.Do("GoBackCommand");
            app.SignIn(Mail());
            app.Do("GoToRedeemPageCommand");
            app.UntilPage<RedeemPage>();
            SaveCard<RedeemPage>("5500000000005678");
            Assert.Equal(new[] { "•••• 5678" }, ListedCards());

            // Tapping the first row of the list named "paymentsList" picks that card and opens
            // checkout.
            app.OnMain(() => { app.Host.CurrentPage.FindByName<ListView>("paymentsList").NotifyRowTapped(0); return 0; });
            app.UntilPage<CheckOutPagePage>();
            Assert.EndsWith("5678", (string)app.ViewModel.SelectedPaymentMethod.DisplayedTitle);
            Assert.Equal(1, app.ViewModel.Quantity);
            // Quantity starts at 1 and a decrease never goes below it: 1 stays 1, then 2, 3, 2.
            app.Do("DeleteQuantityCommand");
            Assert.Equal(1, app.ViewModel.Quantity);
            app.Do("AddQuantityCommand", "AddQuantityCommand", "DeleteQuantityCommand");
            Assert.Equal(2, app.ViewModel.Quantity);
            // SwithPaymentCommand goes back to choosing a card.
            app.Do("SwithPaymentCommand");
            app.UntilPage<RedeemPage>();
        }

        [Fact]
        public void Error_pages_close_on_retry()
        {
            // Each error page is opened by name as a modal, and its RetryCommand must return to
            // the home page.
            foreach (var name in new[] { "AuthenticationFailPage", "GeneralErrorPage", "LoginFailPage" })
            {
                Open(name);
                app.Until(() => app.Host.CurrentPage.GetType().Name == name, name);
                app.Do("RetryCommand");
                app.UntilPage<MainPage>();
            }
        }

        [Fact]
        public void Losing_the_network_opens_the_offline_page_until_it_is_back()
        {
            app.Do("GoToAccountVerificationPageCommand");
            app.UntilPage<AccountVerification>();
            // Turning the network on while it is already on leaves the page as it is.
            app.Do("network on");
            Assert.IsType<AccountVerification>(app.Current);

            app.Do("network off");
            app.UntilPage<NoInternetPage>();
            app.Do("network on");
            // When the network returns, the offline page closes and the home page shows with an
            // empty modal stack, even though the verification page was open before.
            app.Until(() => app.Host.CurrentPage is MainPage && app.Host.App.MainPage.Navigation.ModalStack.Count == 0, "offline page closed");
        }

        [Fact]
        public void Account_verification_shows_the_verified_view_then_opens_the_app()
        {
            app.Do("GoToAccountVerificationPageCommand");
            app.UntilPage<AccountVerification>();
            app.Do("LoadingCommand");
            // LoadingCommand shows the busy indicator at once, then moves on to the submit page.
            Assert.True(app.OnMain(() => AppFixture.Descendants(app.Host.CurrentPage).OfType<SfBusyIndicator>().Single().IsBusy));
            app.UntilPage<AccountVerificationSubmit>();
            var verified = app.OnMain(() => AppFixture.Descendants(app.Host.CurrentPage).OfType<AccountVerified>().Single());
            // The verified view is hidden until SubmitCodeCommand. GoToLogInCommand then opens the
            // app with the master page on top.
            Assert.False(app.OnMain(() => verified.IsVisible));
            app.Do("SubmitCodeCommand");
            Assert.True(app.OnMain(() => verified.IsVisible));
            app.Do("GoToLogInCommand");
            app.Until(() => app.Host.CurrentPage is MainPage && app.Host.App.MainPage.Navigation.ModalStack.Last() is MasterPage, "the app opened");
        }
    }
}
