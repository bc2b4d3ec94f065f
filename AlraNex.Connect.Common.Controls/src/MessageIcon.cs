namespace AlraNex.Connect.Common.Controls
{
  /// <summary>
  /// The icon a message window shows; None shows none.
  /// </summary>
  public enum MessageIcon
  {
    None,
    Information,
    Question,
    Warning,
    Error,
  }
}
