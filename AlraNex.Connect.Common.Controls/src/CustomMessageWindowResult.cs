namespace AlraNex.Connect.Common.Controls
{
  /// <summary>
  /// The button a message window was closed with. The OK button reports Yes; Ok and OkButton name the
  /// same answer, and CancelButton the same as Cancel.
  /// </summary>
  public enum CustomMessageWindowResult
  {
    Yes,
    No,
    Cancel,
    Ok = Yes,
    OkButton = Yes,
    CancelButton = Cancel,
  }
}
