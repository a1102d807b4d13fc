/*
 * Holds the settings, counters and native handles of a workload that reads raw pointers into a
 * native STPData block, and tears them down. Deinit calls Cleanup unless m_stay_alive_target is
 * set. It then frees every trace buffer in the block and sets the block's trace count to zero.
 * Last, it asks the archive reader to delete extracted files unless m_leave_files is set. Dispose
 * clears the shared NativeMethods.s_log, then destroys and deletes the native log spool.
 */
using System;
using Minotec.BenchmarkUtility;

public partial class STPWorkloadContent : IWorkloadContent, IDisposable
{
  /// <summary>
  /// These offsets describe the layout of the native STPData block: a trace count at byte 4 and
  /// fixed 6664-byte trace entries whose buffer pointer sits 1332 bytes in, so trace t's pointer is
  /// at t*6664 + 1332. They must match the native structure exactly.
  /// </summary>
  private const int TRACE_COUNT_OFFSET = 4;
  private const int TRACE_ENTRY_SIZE = 6664;
  private const int TRACE_BUFFER_OFFSET = 1332;

  private ISettingsParser m_settings_parser;
  private IWorkloadResultBuilder m_result_builder;
  private IArchiveReader m_archive_reader;
  private volatile bool m_cancel;
  private volatile bool m_finish;
  private int m_runtime;
  private int m_metric_idle;
  private unsafe STPData* m_data;
  private string m_MMCSSTask;
  private ITimer m_timer;
  private int m_loops;
  private long m_total_bytes_read;
  private long m_total_bytes_write;
  private long m_total_busy;
  private long m_total_busy_read;
  private long m_total_busy_write;
  private long m_total_access;
  private long m_total_access_read;
  private long m_total_access_write;
  private string m_storage_tech;
  private string m_storage_path;
  private bool m_stay_alive_target;
  private trace_playback_dump m_trace_playback_dump;
  private string m_result_filter;
  private string m_trace_playback_dump_file;
  private bool m_enable_marker;
  private long m_idle_compression;
  private bool m_random_data;
  private bool m_bugged_write_data;
  private string m_virtual_disk_physical_path;
  private string m_virtual_disk_file_name;
  private unsafe void* m_virtual_disk;
  private IntPtr m_virtual_disk_dll;
  private unsafe log_spool* m_log;
  private bool m_log_to_file;
  private string m_log_path;
  private bool m_leave_files;

  public virtual event EventHandler EnterWorkExtra;

  private unsafe void clean_up_log()
  {
    // The shared static is cleared before the spool is destroyed, so it never refers to freed
    // memory.
    NativeMethods.s_log = null;
    log_spool* log = m_log;
    if(log != null)
    {
      NativeMethods.destroy_log_spool(log);
      NativeMethods.delete(log);
    }
  }

  public virtual void Settings(ISettingsParser settings)
  {
    m_settings_parser = settings;
  }

  public virtual WorkloadContentResult SingleInit()
  {
    return WorkloadContentResult.Success;
  }

  protected virtual void raise_EnterWorkExtra(object sender, EventArgs e)
  {
    // Copying the handler to a local keeps an unsubscribe between the null check and the call from
    // leaving a null delegate to invoke.
    EventHandler handler = EnterWorkExtra;
    if(handler != null)
    {
      handler(sender, e);
    }
  }

  public virtual bool Deinit()
  {
    if(!m_stay_alive_target)
    {
      Cleanup();
    }
    // Trace buffers are released whether or not Cleanup ran.
    UnloadTraceFiles();
    IArchiveReader reader = m_archive_reader;
    if(reader != null && !m_leave_files)
    {
      reader.DeleteExtractedFiles();
    }
    return true;
  }

  private unsafe void UnloadTraceFiles()
  {
    // The count is read from the native block on each pass, and trace t's pointer slot is found by
    // offset. For t = 2 the slot is at 2*6664 + 1332 = 14660 bytes.
    for(int t = 0; t < *(int*)((byte*)m_data + TRACE_COUNT_OFFSET); ++t)
    {
      void** buffer = (void**)((byte*)m_data + t * TRACE_ENTRY_SIZE + TRACE_BUFFER_OFFSET);
      // Entries without a buffer are skipped. Freed slots are set to null so the block keeps no
      // pointer to released memory.
      if(*buffer != null)
      {
        NativeMethods.free(*buffer);
        *buffer = null;
      }
    }
    *(int*)((byte*)m_data + TRACE_COUNT_OFFSET) = 0;
  }

  protected virtual void Dispose(bool disposing)
  {
    if(disposing)
    {
      clean_up_log();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
}
