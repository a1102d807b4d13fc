/*
 * Broadcasts workload progress to other windows through a registered Windows message. The
 * constructor registers a message name and keeps its id. Send maps four run event types to the
 * codes 0 to 3 in lParam and puts the workload identifier in wParam. It then broadcasts the
 * message without waiting.
 */
using System.Runtime.InteropServices;
using Minotec.BenchmarkUtility;

namespace BenchmarkClient
{
    internal class WindowMessenger
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "RegisterWindowMessage", SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);
        
        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendNotifyMessage", SetLastError = true)]
        private static extern bool SendNotifyMessage(System.IntPtr hWnd, uint Msg, System.UIntPtr wParam, System.IntPtr lParam);
        
        /// <summary>
        /// With this broadcast handle the message goes to all top-level windows.
        /// </summary>
        private static System.IntPtr HWND_BROADCAST = (System.IntPtr)0xffff;
        private uint m_WindowMessage;
        
        public WindowMessenger(string registrationName)
        {
            // Registering the same name returns the same id in every process, so receivers can
            // find the message by name.
            this.m_WindowMessage = RegisterWindowMessage(registrationName);
        }
        
        public void Send(uint workloadIdentifier, BenchmarkRunEventArgs.Type type)
        {
            System.UIntPtr wParam = (System.UIntPtr)workloadIdentifier;
            System.IntPtr lParam = System.IntPtr.Zero;
            // Any other event type sends nothing.
            bool send = true;
            switch (type)
            {
                case BenchmarkRunEventArgs.Type.BeginSetInit:
                    lParam = new System.IntPtr(0);
                    break;
                case BenchmarkRunEventArgs.Type.EndSetInit:
                    lParam = new System.IntPtr(1);
                    break;
                case BenchmarkRunEventArgs.Type.BeginSetWork:
                    lParam = new System.IntPtr(2);
                    break;
                case BenchmarkRunEventArgs.Type.EndSetWork:
                    lParam = new System.IntPtr(3);
                    break;
                default:
                    send = false;
                    break;
            }
            if (send)
            {
                // SendNotifyMessage does not wait for windows on other threads to handle the
                // message; its result is ignored.
                SendNotifyMessage(HWND_BROADCAST, this.m_WindowMessage, wParam, lParam);
            }
        }
    }
}
