/*
 * Hands an Action delegate to the UI, either synchronously or asynchronously.
 */
using System;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IActionDispatcher
    {
        void UICallDelegate(Action action);
        void UICallDelegateAsync(Action action);
    }
}
