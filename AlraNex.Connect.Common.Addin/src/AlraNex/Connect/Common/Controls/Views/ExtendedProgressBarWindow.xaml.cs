/*
 * Code-behind for the WPF progress window; it only loads the XAML layout.
 */
using System.Windows;

namespace AlraNex.Connect.Common.Controls.Views;

/// <summary>
///     Interaktionslogik für ExtendedProgressBarWindow
/// </summary>
public partial class ExtendedProgressBarWindow : Window
{
    public ExtendedProgressBarWindow()
    {
        InitializeComponent();
    }
}
