/*
 * Reports whether asynchronous invoking is required and attaches an owner window.
 */
using System.Windows.Forms;

namespace ZalbeTia.Internal
{
    internal interface IAsyncInvoker
    {
        bool AsyncInvokeRequired { get; }

        void AttachOwner(IWin32Window token);
    }
}
