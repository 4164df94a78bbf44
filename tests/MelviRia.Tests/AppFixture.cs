/*
 * Starts a coupon service at the app's service address and the app on a phone host whose output is
 * captured, once for the whole run, and gives tests helpers to drive and observe both. Tests act
 * with Do and Set and read views and view models on the host's main thread through OnMain. They
 * wait with Until, which polls and reports the captured "page" and "alert" lines when it gives up.
 * Stored settings, network state, host and output are shared by every test, so the shown test
 * classes call Reset in their constructors. Parallel runs are turned off for the assembly so no
 * two tests touch this shared state at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using CouponService;
using FormsHost;
using MelviRia.Helpers;
using Microsoft.AspNetCore.Builder;
using Plugin.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelviRia.Tests
{
    /// <summary>
    /// Every class marked with Collection("app") shares one AppFixture instance for the run.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// The app on the stand-in phone host, and the service stand-in, started once for the run.
    /// </summary>
    public class AppFixture : IDisposable
    {
        /// <summary>
        /// Holds all text the host writes. Reset clears it and Lines parses it, both under a lock
        /// on this same writer.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();
        /// <summary>
        /// Not readonly because WhileServiceIsDown replaces it with a freshly created application.
        /// </summary>
        private WebApplication _service;

        /// <summary>
        /// The environment variable is set first so settings written during startup go to the
        /// temporary folder. The service is started before the host so it is already listening when
        /// the app starts.
        /// </summary>
        public AppFixture()
        {
            // Settings go to a folder of the run's own, not the user's.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "MelviRia.Tests." + Guid.NewGuid()));
            Service = new CouponServer();
            // The second argument receives lines from the service, and this lambda ignores them.
            _service = Service.Create(ConstantValues.TeltenoServiceUrl, line => { });
            // Blocking on StartAsync keeps the constructor synchronous, since xUnit builds
            // fixtures without awaiting them.
            _service.StartAsync().GetAwaiter().GetResult();
            Host = PhoneHost.Start(_output);
        }

        public PhoneHost Host { get; }

        public CouponServer Service { get; }

        /// <summary>
        /// Relative paths such as "/api/Coupon/AddNewCoupon" resolve against the service address,
        /// so tests seed and clear data directly without going through the app.
        /// </summary>
        public HttpClient Http { get; } = new HttpClient { BaseAddress = new Uri(ConstantValues.TeltenoServiceUrl) };

        public void Dispose() => _service.StopAsync().GetAwaiter().GetResult();

        /// <summary>Runs the action while the service is unreachable; it keeps what it held.</summary>
        public void WhileServiceIsDown(Action action)
        {
            // Only the WebApplication is stopped and rebuilt. Service, the CouponServer, stays the
            // same object, so its held data is there afterwards.
            _service.StopAsync().GetAwaiter().GetResult();
            // The finally block restarts the service even when an assertion inside the action
            // fails, so later tests still find it running.
            try
            {
                action();
            }
            finally
            {
                _service = Service.Create(ConstantValues.TeltenoServiceUrl, line => { });
                _service.StartAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>Sets a value the page on screen binds, as typing into its entry does.</summary>
        public void Set(string name, object value) =>
            Host.MainThread.Invoke(() => Host.CurrentPage.BindingContext.GetType().GetProperty(name).SetValue(Host.CurrentPage.BindingContext, value));

        /// <summary>A clean start: no stored values, the network on, the app opened again.</summary>
        public void Reset()
        {
            // Stored values are cleared and the network restored before the restart, so the app
            // starts signed out and online. The output is cleared last, so lines printed during
            // the restart do not count toward the next test's alerts.
            CrossSettings.Current.Clear();
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                Connectivity.Switch(NetworkAccess.Internet);
            Host.Restart();
            lock (_output)
                _output.GetStringBuilder().Clear();
        }

        /// <summary>
        /// Returns the text after "kind: " on each captured line that starts with it, with a
        /// trailing carriage return dropped. For example, reading "alert: MelviRia | This feature
        /// is coming soon. | OK" with kind "alert" gives "MelviRia | This feature is coming soon. |
        /// OK". ToList copies the lines while the lock is held.
        /// </summary>
        public IEnumerable<string> Lines(string kind)
        {
            lock (_output)
                return _output.ToString().Split('\n').Where(line => line.StartsWith(kind + ": ")).Select(line => line.Substring(kind.Length + 2).TrimEnd('\r')).ToList();
        }

        /// <summary>
        /// The result is returned only after Invoke finishes, so the function's value reaches the
        /// caller through the captured local. Tests wrap work that has no value by returning 0.
        /// </summary>
        public T OnMain<T>(Func<T> function)
        {
            T result = default(T);
            Host.MainThread.Invoke(() => result = function());
            return result;
        }

        public Page Current => OnMain(() => Host.CurrentPage);

        /// <summary>Waits until the condition, read on the main thread, holds.</summary>
        public void Until(Func<bool> condition, string what)
        {
            // Polls every 50 ms for up to 15000 ms, about 300 checks. It then throws with the type
            // of the page on screen and every captured page and alert line, to show where the app
            // stopped.
            for (var waited = 0; waited < 15000; waited += 50)
            {
                if (OnMain(condition))
                    return;
                Thread.Sleep(50);
            }
            throw new TimeoutException($"{what}: still not so on {Current.GetType().Name}; shown: {string.Join("; ", Lines("page").Concat(Lines("alert")))}");
        }

        public void UntilPage<TPage>() where TPage : Page => Until(() => Host.CurrentPage is TPage, "page " + typeof(TPage).Name);

        /// <summary>
        /// Any alert containing the message matches, including one shown earlier in the same test.
        /// </summary>
        public void UntilAlert(string message) => Until(() => Lines("alert").Any(alert => alert.Contains(message)), "alert " + message);

        /// <summary>What a user does on the page shown: "Command [argument]" or "Value=text".</summary>
        public void Do(params string[] lines)
        {
            // Lines go to the host one at a time in the given order, so a value set by "Mail=..."
            // is in place before a following "LoginCommand".
            foreach (var line in lines)
                Host.Execute(line);
        }

        /// <summary>
        /// Dynamic, so tests read view-model properties by name. Only fetching the binding context
        /// happens on the main thread; the property reads that follow run on the calling thread.
        /// </summary>
        public dynamic ViewModel => OnMain(() => Host.CurrentPage.BindingContext);

        /// <summary>A merchant registered on the service and signed in through the app.</summary>
        public void SignIn(string mail, string password = "secret1")
        {
            // Registers through the service, then reaches the login page through the home page's
            // offers command, which sends a signed-out user there. It waits until the settings say
            // signed in and the home page is back.
            SignUp(mail, password);
            Do("GoToOffersPageCommand");
            UntilPage<Views.MainViews.LogInPage>();
            Do("Mail=" + mail, "Pass=" + password, "LoginCommand");
            Until(() => Settings.IsLoggedIn && Host.CurrentPage is Views.MainPage, "signed in");
        }

        public void SignUp(string mail, string password = "secret1")
        {
            Http.PostAsJsonAsync("/api/Merchant/RegistNewMerchant", new { name = "Shop", contactPersonMail = mail, hashedPassword = password }).GetAwaiter().GetResult();
        }

        public void AddCoupon(string title, DateTime validFrom, DateTime validTo)
        {
            // Every coupon added here belongs to merchant 1, whoever is signed in.
            Http.PostAsJsonAsync("/api/Coupon/AddNewCoupon", new { title, validFrom, validTo, merchantID = 1 }).GetAwaiter().GetResult();
        }

        public void DeleteAllCoupons()
        {
            // Holding("coupons") lists what the service stores, and each coupon is deleted by id
            // through the HTTP API.
            foreach (var coupon in Service.Holding("coupons"))
                Http.DeleteAsync("/api/Coupon/DeleteCoupon/" + coupon["id"]).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Walks the logical tree depth-first, yielding each child before that child's own
        /// descendants. The element itself is not included. Callers run it inside OnMain because it
        /// reads live views.
        /// </summary>
        public static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }
    }
}
