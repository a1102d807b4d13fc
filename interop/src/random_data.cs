/*
 * Holds a native byte buffer and a CryptoAPI provider handle, and each next call fills the
 * buffer's first count bytes with random data. Dispose releases the handle and frees the buffer.
 */
using System;

internal class random_data : IDisposable
{
    public static int MAX_SIZE = 1048576;

    unsafe byte *m_data;
    uint m_csp;

    unsafe void ReleaseResources()
    {
        // A zero handle means no provider context is held, so the release is skipped.
        if (m_csp != 0)
            NativeMethods.CryptReleaseContext(m_csp, 0);
        NativeMethods.free(m_data);
    }

    public unsafe void *data()
    {
        return m_data;
    }

    public unsafe void next(uint count)
    {
        NativeMethods.CryptGenRandom(m_csp, count, m_data);
    }

    protected unsafe virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_csp != 0)
                NativeMethods.CryptReleaseContext(m_csp, 0);
            NativeMethods.free(m_data);
            // Cleared so that a second Dispose releases and frees nothing.
            m_csp = 0;
            m_data = null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
