/*
 * Defines a disposable contract for a progress display with a main text line and a separate detail
 * bar that takes numeric progress and optional step text.
 */
using System;

using AlraNex.Connect.Common.ApiConnector.Contracts;

namespace AlraNex.Connect.Common.Connector.Contract;

public interface IProgressBarScope : IDisposable
{
    bool IsDisposed { get; }

    void Hide();
    void Show();
    void Show(string text);
    void Update(string text);
    void ShowDetailProgressBar();
    void UpdateDetailProgressBar(double progress);
    void UpdateDetailProgressBar(string stepDetailText, double progress);
    void HideDetailProgressBar();
    /// <summary>
    /// Has the sender-and-arguments shape of an event handler, so it can be attached to an event
    /// that reports ConnectorProgress.
    /// </summary>
    void DetailProgressChanged(object sender, ConnectorProgress e);
}
