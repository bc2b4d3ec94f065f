/*
 * Event data for closing a window: one flag, ManualClose, set by the constructor and readable or
 * changeable by handlers.
 */
using System;

namespace AlraNex.Connect.Common.Addin.GUI
{
    public class CloseWindowEventArgs : EventArgs
    {
        private bool _manualClose;

        public CloseWindowEventArgs(bool manualClose)
        {
            ManualClose = manualClose;
        }

        public bool ManualClose
        {
            get => _manualClose;
            set => _manualClose = value;
        }
    }
}
