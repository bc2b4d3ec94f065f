namespace AlraNex.Connect.Common.Addin.ErrorHandling;

/// <summary>
/// A message for the user with an optional link to more information.
/// </summary>
public class ErrorMessage
{
    public string Title { get; set; }

    public string Message { get; set; }

    public string Link { get; set; }

    public string LinkText { get; set; }
}
