// Stand-in for Syncfusion.SfPicker.XForms (not served by this registry): a plain list of its items
// that holds the selected one; OK and Cancel are the picker's two footer buttons.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    public enum PickerMode
    {
        Default, Dialog
    }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public class SfPicker : ListView
    {
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPicker), false);

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public event EventHandler<SelectionChangedEventArgs> OkButtonClicked;

        public event EventHandler<SelectionChangedEventArgs> CancelButtonClicked;

        public Color BorderColor { get; set; }

        public Color HeaderBackgroundColor { get; set; }

        public FontAttributes HeaderFontAttribute { get; set; }

        public double HeaderFontSize { get; set; }

        public string HeaderText { get; set; }

        public Color HeaderTextColor { get; set; }

        public PickerMode PickerMode { get; set; }

        public Color SelectedItemTextColor { get; set; }

        public bool ShowFooter { get; set; }

        public bool ShowHeader { get; set; }

        public Color UnSelectedItemTextColor { get; set; }

        /// <summary>The user taps the footer's OK button.</summary>
        public void ClickOk() => OkButtonClicked?.Invoke(this, new SelectionChangedEventArgs());

        /// <summary>The user taps the footer's Cancel button.</summary>
        public void ClickCancel() => CancelButtonClicked?.Invoke(this, new SelectionChangedEventArgs());
    }
}
