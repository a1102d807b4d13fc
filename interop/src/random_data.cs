using System;

internal class random_data : IDisposable
{
    public static int MAX_SIZE = 1048576;

    unsafe byte *m_data;
    uint m_csp;

    unsafe void ReleaseResources()
    {
        uint tempVar = m_csp;
        if (tempVar != 0)
            Module1.CryptReleaseContext(tempVar, 0);
        Module1.free(m_data);
    }

    public unsafe void *data()
    {
        return m_data;
    }

    public unsafe void next(uint count)
    {
        // Overwrites only the first count bytes, which must fit within the buffer's allocated
        // size.
        Module1.CryptGenRandom(m_csp, count, m_data);
    }

    protected unsafe virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            uint tempVar = m_csp;
            // A zero handle means no provider context is held, so release is skipped.
            if (tempVar != 0)
                Module1.CryptReleaseContext(tempVar, 0);
            Module1.free(m_data);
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
