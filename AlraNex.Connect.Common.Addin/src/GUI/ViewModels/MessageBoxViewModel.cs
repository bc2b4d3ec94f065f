/*
 * Backs a message window whose whole configuration is fixed at construction and exposed through
 * read-only properties. The full constructor derives each visibility flag from whether its text is
 * non-empty and maps the MessageIcon choice onto a system icon. Each of the three button commands
 * closes the dialog through OnCloseUi with its matching CustomMessageWindowResult, which reaches
 * CloseUi handlers and releases anyone awaiting DialogCloseEvent.
 */
using System;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Controls.ViewModels;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

public class MessageBoxViewModel : DialogViewModelBase<CustomMessageWindowResult>
{
    private readonly DelegateCommand okButtonCommand;
    private readonly DelegateCommand cancelButtonCommand;
    private readonly DelegateCommand noButtonCommand;
    private readonly string title;
    private readonly string message;
    private readonly string hyperlink;
    private readonly string hyperlinkText;
    private readonly bool showHyperlink;
    private readonly bool showIcon;

    private readonly string okButtonText;
    private readonly string cancelButtonText;
    private readonly string noButtonText;
    private readonly bool showCancelButton;
    private readonly bool showNoButton;
    private readonly System.Drawing.Icon icon;

    public DelegateCommand OkButtonCommand
    {
        get { return this.okButtonCommand; }
    }

    public DelegateCommand CancelButtonCommand
    {
        get { return this.cancelButtonCommand; }
    }

    public DelegateCommand NoButtonCommand
    {
        get { return this.noButtonCommand; }
    }

    public string Title
    {
        get { return this.title; }
    }

    public string Message
    {
        get { return this.message; }
    }

    public string Hyperlink
    {
        get { return this.hyperlink; }
    }

    public string HyperlinkText
    {
        get { return this.hyperlinkText; }
    }

    public bool ShowHyperlink
    {
        get { return this.showHyperlink; }
    }

    public bool ShowIcon
    {
        get { return this.showIcon; }
    }

    public string OkButtonText
    {
        get { return this.okButtonText; }
    }

    public string CancelButtonText
    {
        get { return this.cancelButtonText; }
    }

    public string NoButtonText
    {
        get { return this.noButtonText; }
    }

    public bool ShowCancelButton
    {
        get { return this.showCancelButton; }
    }

    public bool ShowNoButton
    {
        get { return this.showNoButton; }
    }

    public System.Drawing.Icon Icon
    {
        get { return this.icon; }
    }

    public MessageBoxViewModel()
    {
    }

    /// <summary>
    /// With only a message given, just the Ok button shows: no and cancel texts default to empty,
    /// so their flags are false, and the link and icon stay hidden.
    /// </summary>
    public MessageBoxViewModel(string message, string title = "Mind Map Importer", string hyperlink = "", string hyperlinkText = "",
        string okButtonText = "Ok",string noButtonText="", string cancelButtonText = "", MessageIcon icon = MessageIcon.None)
    {
        this.okButtonCommand = new DelegateCommand(this.OkButtonExecute);
        this.cancelButtonCommand = new DelegateCommand(this.CancelButtonExecute);
        this.noButtonCommand = new DelegateCommand(this.NoButtonExecute);
        this.message = message;
        this.okButtonText = okButtonText;
        this.title = title;
        this.hyperlink = hyperlink;
        // Falls back to the link itself as display text, e.g. hyperlink "x" with no text displays
        // "x".
        if (string.IsNullOrEmpty(hyperlinkText))
        {
            hyperlinkText = hyperlink;
        }
        // Compared with the empty string, so the default "" hides the link; an empty link still
        // yields empty display text from the fallback above.
        this.showHyperlink = Hyperlink != "";
        this.hyperlinkText = hyperlinkText;
        this.noButtonText = noButtonText;
        // A button is shown exactly when its text is non-empty, e.g. noButtonText "No" gives
        // ShowNoButton true while the default "" hides it.
        this.showNoButton = noButtonText != "";
        this.cancelButtonText = cancelButtonText;
        this.showCancelButton = cancelButtonText != "";
        // The flag is derived separately from the switch below, so None gives false and the Icon
        // property stays null.
        this.showIcon = icon != MessageIcon.None;

        // Each named value maps to the matching System.Drawing system icon; None leaves the field
        // unset, and any other value, such as an integer cast to MessageIcon, throws before
        // construction completes.
        switch (icon)

        {
            case MessageIcon.Information:
                this.icon = System.Drawing.SystemIcons.Information;
                break;
            case MessageIcon.Question:
                this.icon = System.Drawing.SystemIcons.Question;
                break;
            case MessageIcon.Warning:
                this.icon = System.Drawing.SystemIcons.Warning;
                break;
            case MessageIcon.Error:
                this.icon = System.Drawing.SystemIcons.Error;
                break;
            case MessageIcon.None:
                // leave as empty
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(icon), icon, null);
        }
    }

    /// <summary>
    /// The command parameter is ignored; each handler closes the dialog with a fixed result.
    /// </summary>
    private void OkButtonExecute(object parameter)
    {
        this.OnCloseUi(CustomMessageWindowResult.Ok);
    }

    private void NoButtonExecute(object parameter)
    {
        this.OnCloseUi(CustomMessageWindowResult.No);
    }

    private void CancelButtonExecute(object parameter)
    {
        this.OnCloseUi(CustomMessageWindowResult.Cancel);
    }
}
