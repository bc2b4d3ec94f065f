using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace AlraNex.Connect.Common.Controls.ViewModels
{
  /// <summary>
  ///   ViewModel for custom message window.
  /// </summary>
  public class MessageViewModel : ViewModelBase
  {
    private readonly DelegateCommand cancelButtonCommand;
    private readonly string cancelButtonText;

    private readonly string hyperlink;
    private readonly string hyperlinkText;

    private readonly string message;

    private readonly DelegateCommand noButtonCommand;
    private readonly string noButtonText;

    private readonly DelegateCommand okButtonCommand;
    private readonly string okButtonText;

    private readonly string title;

    private readonly bool showHyperlink;
    private readonly bool showCancel;
    private readonly bool showNo;
    private readonly Icon icon;
    private readonly bool showIcon;

    /// <summary>
    ///   Initializes a new instance of the <see cref="MessageViewModel" /> class.
    /// </summary>
    public MessageViewModel()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="MessageViewModel" /> class.
    /// </summary>
    /// <param name="message">The message the shall be presented to the user.</param>
    /// <param name="title">The title that shall be shown in the message windows title header.</param>
    /// <param name="hyperlink">An optional hyperlink that is shown as a clickable hyperlink in the windows message.</param>
    /// <param name="hyperlinkText">The text to present to the windows message window for the hyperlink. If empty the hyperlink is taken as text.</param>
    /// <param name="okButtonText">The optional text for the ok buttons.</param>
    /// <param name="noButtonText">The optional text for the no buttons.</param>
    /// <param name="cancelButtonText">The optional text for the cancel buttons.</param>
    /// <param name="icon">The optional icon to be shown in the house of the windows. If this is null no icon is shown.</param>
    [SuppressMessage(
      "StyleCop.CSharp.MaintainabilityRules",
      "SA1414:Tuple types in signatures should have element names",
      Justification = "Reviewed. Default values cannot be set when using element names")]
    public MessageViewModel(
      string message,
      string title = "Mind Map Importer",
      string hyperlink = "",
      string hyperlinkText = "",
      string okButtonText = "Ok",
      string noButtonText = "",
      string cancelButtonText = "",
      MessageIcon icon = MessageIcon.None)
    {
      // commands
      this.okButtonCommand = new DelegateCommand(this.OnOk);
      // All three commands share OnClose and differ only in the result they report.
      this.cancelButtonCommand = new DelegateCommand(this.OnCancel);
      this.noButtonCommand = new DelegateCommand(this.OnNo);

      this.message = message;
      this.okButtonText = okButtonText;

      this.title = title;

      this.hyperlink = hyperlink;
      // With no link text given, the link address itself is shown as the text.
      if (string.IsNullOrEmpty(hyperlinkText))
      {
        hyperlinkText = hyperlink;
      }

      // A null hyperlink also counts as shown, since only the empty string hides it.
      this.showHyperlink = this.Hyperlink != string.Empty;

      this.hyperlinkText = hyperlinkText;
      this.noButtonText = noButtonText;
      // An empty text hides the button; the defaults "" hide No and Cancel, so only Ok shows.
      this.showNo = noButtonText != string.Empty;

      this.cancelButtonText = cancelButtonText;
      this.showCancel = cancelButtonText != string.Empty;

      // None shows no icon and leaves Icon null.
      this.showIcon = icon != MessageIcon.None;
      switch (icon)
      {
        case MessageIcon.Information:
          this.icon = SystemIcons.Information;
          break;
        case MessageIcon.Question:
          this.icon = SystemIcons.Question;
          break;
        case MessageIcon.Warning:
          this.icon = SystemIcons.Warning;
          break;
        case MessageIcon.Error:
          this.icon = SystemIcons.Error;
          break;
        case MessageIcon.None:
          break;
        default:
          // Guards against enum values outside the defined members.
          throw new ArgumentOutOfRangeException(nameof(icon), icon, null);
      }
    }

    /// <summary>
    /// Carries the chosen result; raised before Close is set so listeners read the result before
    /// the window closes.
    /// </summary>
    public event EventHandler<CustomMessageWindowResult> CloseUi;

    /// <summary>
    ///   Gets the command for the ok button.
    /// </summary>
    public DelegateCommand OkButtonCommand => this.okButtonCommand;

    /// <summary>
    ///   Gets the command for the cancel button.
    /// </summary>
    public DelegateCommand CancelButtonCommand => this.cancelButtonCommand;

    /// <summary>
    ///   Gets the command for the no button.
    /// </summary>
    public DelegateCommand NoButtonCommand => this.noButtonCommand;

    /// <summary>Gets the title to show.</summary>
    public string Title => this.title;

    /// <summary>Gets the message to show.</summary>
    public string Message => this.message;

    /// <summary>Gets the hyperlink in the message.</summary>
    public string Hyperlink => this.hyperlink;

    /// <summary>Gets the hyperlink text in the message.</summary>
    public string HyperlinkText => this.hyperlinkText;

    public bool ShowHyperlink => this.showHyperlink;

    public bool ShowIcon => this.showIcon;

    /// <summary>Gets the ok buttons text.</summary>
    public string OkButtonText => this.okButtonText;

    /// <summary>Gets the cancel buttons text.</summary>
    public string CancelButtonText => this.cancelButtonText;

    /// <summary>Gets the no buttons text.</summary>
    public string NoButtonText => this.noButtonText;

    public bool ShowCancelButton => this.showCancel;

    public bool ShowNoButton => this.showNo;

    public Icon Icon => this.icon;

    /// <summary>Callback method for the ok button.</summary>
    /// <param name="obj">The object sending this callback.</param>
    private void OnOk(object obj)
    {
      // The Ok button reports Yes.
      this.OnClose(CustomMessageWindowResult.Yes);
    }

    /// <summary>Callback method for the no button.</summary>
    /// <param name="obj">The object sending this callback.</param>
    private void OnNo(object obj)
    {
      this.OnClose(CustomMessageWindowResult.No);
    }

    /// <summary>Callback method for the cancel button.</summary>
    /// <param name="obj">The object sending this callback.</param>
    private void OnCancel(object obj)
    {
      this.OnClose(CustomMessageWindowResult.Cancel);
    }

    private void OnClose(CustomMessageWindowResult customMessageWindowResult)
    {
      this.CloseUi?.Invoke(this, customMessageWindowResult);
      // Setting Close lets a bound window close itself.
      this.Close = true;
    }
  }
}
