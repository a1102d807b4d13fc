/*
 * Records a list of storage operations and writes them out as a tagged text file. add_operation
 * appends each operation with its block and size scaled by 512, and with a running timestamp.
 * write_file emits the operations in the order they were added. For each one it writes a type
 * name, the numeric fields and a flag telling whether it continues the previous operation of the
 * same kind. clear empties the list but keeps the running timestamp.
 */
using System.Collections.Generic;
using System.IO;

class trace_playback_dump
{
  /// <summary>
  /// Type codes stored in each operation. write_file names these four and prints any other code as
  /// a plain number.
  /// </summary>
  private static class tracesd2alone_eOperationType
  {
    public const uint DONE = 0;
    public const uint READ = 40;
    public const uint WRITE = 42;
    public const uint FLUSH = 116;
  }

  private List<operation> m_ops;
  /// <summary>
  /// Running sum of every elapsed value added so far. It is stamped onto each new operation and is
  /// not reset by clear.
  /// </summary>
  private uint m_timestamp;
  private class operation
  {
      public operation( uint op_type_, uint ref_op_type_, uint block_, uint size_, uint elapsed_, uint queue_, uint timestamp_)
      {
        op_type = op_type_;
        ref_op_type = ref_op_type_;
        block = block_;
        size = size_;
        elapsed = elapsed_;
        queue = queue_;
        timestamp = timestamp_;
      }
      public uint op_type;
      /// <summary>
      /// Consulted only when op_type is DONE, to name the kind of operation being completed.
      /// </summary>
      public uint ref_op_type;
      public uint block;
      public uint size;
      public uint elapsed;
      public uint queue;
      public uint timestamp;
  }
  public trace_playback_dump()
  {
    m_ops = new List<operation>();
    m_timestamp = 0;
  }

  public void write_file(string filename)
  {
    // File.CreateText creates or overwrites the file, using UTF-8.
    StreamWriter file = File.CreateText(filename);

    try
    {
      // Each tag and each value is written on its own line.
      file.WriteLine("<trace_playback>");

      {
        file.WriteLine("<ops>");

        // Reads and writes are tracked apart so that interleaving them does not break a run of
        // either kind. Other types never count as sequential and leave both trackers unchanged.
        operation prev_read = null;
        operation prev_write = null;
        for(int j=0;j<m_ops.Count;++j)
        {
          operation cur = m_ops[j];

          bool sequential = false;

          if(cur.op_type == tracesd2alone_eOperationType.READ)
          {
            if(prev_read != null)
            {
              // For example, a read at block 1024 with size 4096 makes a following read at 5120
              // sequential.
              sequential = (cur.block == prev_read.block + prev_read.size);
            }
            prev_read = cur;
          }
          else if(cur.op_type == tracesd2alone_eOperationType.WRITE)
          {
            if(prev_write != null)
            {
              sequential = (cur.block == prev_write.block + prev_write.size);
            }
            prev_write = cur;
          }


          file.WriteLine("<op>");
        
          file.WriteLine("<type>");
          {
            switch(cur.op_type)
            {
              case tracesd2alone_eOperationType.READ:
                file.WriteLine("read");
                break;
              case tracesd2alone_eOperationType.WRITE:
                file.WriteLine("write");
                break;
              case tracesd2alone_eOperationType.FLUSH:
                file.WriteLine("flush");
                break;
              case tracesd2alone_eOperationType.DONE:
                {
                  // If the referenced type is none of the three known codes, the line is "done "
                  // with only a trailing space.
                  string output = "done ";
                  switch(cur.ref_op_type)
                  {
                    case tracesd2alone_eOperationType.READ:
                      output += "read";
                      break;
                    case tracesd2alone_eOperationType.WRITE:
                      output += "write";
                      break;
                    case tracesd2alone_eOperationType.FLUSH:
                      output += "flush";
                      break;
                  }

                  file.WriteLine(output);
                }
                break;

              default:
                file.WriteLine(cur.op_type.ToString());
                break;
            }
          }
          file.WriteLine("</type>");

          file.WriteLine("<block>");
          {
            file.WriteLine(cur.block.ToString());
          }
          file.WriteLine("</block>");

          file.WriteLine("<size>");
          {
            file.WriteLine(cur.size.ToString());
          }
          file.WriteLine("</size>");

          file.WriteLine("<elapsed>");
          {
            file.WriteLine(cur.elapsed.ToString());
          }
          file.WriteLine("</elapsed>");

          file.WriteLine("<queue>");
          {
            file.WriteLine(cur.queue.ToString());
          }
          file.WriteLine("</queue>");

          file.WriteLine("<sequential>");
          {
            string output;
            if(sequential)
            {
              output = "1";
            }
            else
            {
              output = "0";
            }
            file.WriteLine(output);
          }
          file.WriteLine("</sequential>");

          file.WriteLine("<timestamp>");
          {
            file.WriteLine(cur.timestamp.ToString());
          }
          file.WriteLine("</timestamp>");

          file.WriteLine("</op>");
        }

        file.WriteLine("</ops>");
      }

      file.WriteLine("</trace_playback>");
    }
    finally
    {
      // The writer is closed also when a write throws.
      file.Close();
    }
  }

  public void clear()
  {
    m_ops.Clear();
  }

  public void add_operation(uint op_type, uint ref_op_type, uint block, uint size, uint elapsed, uint queue )
  {
    // The timestamp includes the current operation's own elapsed time: elapsed values 5 then 3
    // give timestamps 5 and 8.
    m_timestamp += elapsed;
    // Block and size are multiplied by 512 when stored, so block 8 and size 2 become 4096 and
    // 1024. The sequential check in write_file compares these scaled values.
    m_ops.Add( new operation(op_type,ref_op_type,block*512,size*512,elapsed,queue,m_timestamp) );
  }

}
