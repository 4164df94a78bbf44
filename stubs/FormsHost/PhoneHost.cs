// Stand-in for the phone: starts the app on a main thread of its own and prints each page it opens
// and each alert it shows. The tests start the app through this same class.
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using MelviRia;
using MelviRia.DependencyServices;
using Prism.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
    public class PhoneHost
    {
        private readonly TextWriter _output;

        private PhoneHost(TextWriter output) => _output = output;

        public MainThread MainThread { get; } = new MainThread();

        public App App { get; private set; }

        /// <summary>The page the user sees.</summary>
        public Page CurrentPage => PageUtilities.GetCurrentPage(App.MainPage);

        public static PhoneHost Start(TextWriter output)
        {
            var host = new PhoneHost(output);
            host.MainThread.Invoke(() =>
            {
                Device.PlatformServices = new PlatformServices(host.MainThread);
                Device.Info = new HostDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                DependencyService.Register<ILocalize, Localize>();
                MessagingCenter.Subscribe<Page, AlertArguments>(host, Page.AlertSignalName, (page, alert) =>
                {
                    host.Print($"alert: {alert.Title} | {alert.Message} | {alert.Cancel}");
                    alert.SetResult(false);
                });
                host.Restart();
            });
            return host;
        }

        /// <summary>The app is closed and opened again, as after a restart of the phone.</summary>
        public void Restart()
        {
            MainThread.Invoke(() =>
            {
                App = new App();
                App.DescendantAdded += (sender, e) => PrintPage(e.Element as Page);
                App.ModalPushed += (sender, e) => PrintPages(e.Modal);
                App.PropertyChanged += async (sender, e) =>
                {
                    if (e.PropertyName != nameof(Application.MainPage))
                        return;
                    // A new main page replaces the whole window: the modal pages above the old one go.
                    while (App.MainPage.Navigation.ModalStack.Count > 0)
                        await App.MainPage.Navigation.PopModalAsync(false);
                    PrintPages(App.MainPage);
                };
                PrintPages(App.MainPage);
            });
        }

        /// <summary>
        /// One line of input: "Name [argument]" runs that command of the page the user sees (or of
        /// a page holding it, such as the side menu), "Name=value" sets a value the page binds,
        /// "network on|off" switches the device's network, "tap list row" taps a row of the named list,
        /// "back" is the device's back key.
        /// </summary>
        public void Execute(string line)
        {
            MainThread.Invoke(() =>
            {
                var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    return;
                if (words[0] == "network")
                {
                    Xamarin.Essentials.Connectivity.Switch(words.ElementAtOrDefault(1) == "off" ? Xamarin.Essentials.NetworkAccess.None : Xamarin.Essentials.NetworkAccess.Internet);
                    return;
                }
                if (words[0] == "back")
                {
                    // Unhandled by the page, the device's back key pops its navigation stack, else the top modal page.
                    if (CurrentPage.SendBackButtonPressed())
                        return;
                    if (CurrentPage.Parent is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 1)
                        navigationPage.PopAsync();
                    else if (App.MainPage.Navigation.ModalStack.Count > 0)
                        App.MainPage.Navigation.PopModalAsync();
                    return;
                }
                if (words[0] == "tap")
                {
                    var row = words[1].Split(' ');
                    CurrentPage.FindByName<ListView>(row[0]).NotifyRowTapped(int.Parse(row[1]));
                    return;
                }
                var assignment = line.Split(new[] { '=' }, 2);
                if (assignment.Length == 2)
                {
                    var context = CurrentPage.BindingContext;
                    var property = context?.GetType().GetProperty(assignment[0].Trim());
                    if (property == null)
                        throw new ArgumentException($"{CurrentPage.GetType().Name} binds no value '{assignment[0].Trim()}'.");
                    property.SetValue(context, Convert.ChangeType(assignment[1].Trim(), property.PropertyType));
                    return;
                }
                for (Element element = CurrentPage; element != null; element = element.Parent)
                {
                    if (element is Page page && page.BindingContext?.GetType().GetProperty(words[0])?.GetValue(page.BindingContext) is ICommand command)
                    {
                        command.Execute(words.ElementAtOrDefault(1));
                        return;
                    }
                }
                throw new ArgumentException($"{CurrentPage.GetType().Name} has no command '{words[0]}'.");
            });
        }

        /// <summary>
        /// What a device's renderer does for a page it shows: the page is enabled on the platform
        /// (so its alerts are sent), and the host prints it.
        /// </summary>
        private void PrintPage(Page page)
        {
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            Print($"page: {page.GetType().Name} \"{page.Title}\"");
        }

        private void PrintPages(Page page)
        {
            PrintPage(page);
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
                PrintPages(child);
        }

        private void Print(string line)
        {
            lock (_output)
                _output.WriteLine(line);
        }
    }
}
