/*
 * Browser contract: close, resize, navigate by page, socket and port, snapshot to file.
 */
using System;

namespace Melmedex.ACT.Interfaces.System
{
    public interface IACTBrowser
    {
        void Close();

        void Resize(Int32 width, Int32 height);

        void NavigateTo(String page, String socket, Int32 port);

        void TakeSnapshot(String filename);
    }
}
