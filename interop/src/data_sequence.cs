/*
 * Owns a native byte buffer, handed out as a raw pointer by data(), and a CryptoAPI provider
 * handle, and releases both on Dispose.
 */
using System;

class data_sequence : IDisposable
{
  public static int MAX_SIZE = 1024 * 1024;

  private bool m_random;
  private unsafe byte* m_data;
  private uint m_csp;

  private unsafe void clean_up()
  {
    // A zero handle means no provider context is held, so none is released.
    if(m_csp != 0)
    {
      NativeMethods.CryptReleaseContext(m_csp,0);
    }
    NativeMethods.free(m_data);
    // Cleared so that a second clean-up releases and frees nothing.
    m_csp = 0;
    m_data = null;
  }

  public unsafe void* data() { return m_data; }

  protected virtual void Dispose(bool disposing)
  {
    if(disposing)
    {
      clean_up();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
}
