/*
 * Declares what a progress window view model must offer: showing and closing it, main text and
 * percentage, and view refreshes.
 */
namespace AlraNex.Connect.Common.Addin.GUI.Contracts;

public interface IExtendedProgressViewModel
{
	void ShowProgressWindow();

	void CloseProgressWindow();

	void SetMainText(string text);

	void SetMainProgress(double percentProgress);

	void ResetMainProgress();

	void UpdateCommandState();

	void RefreshViews();
}
