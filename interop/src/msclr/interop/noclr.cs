/*
 * Provides marshaling helpers. A context disposes the objects collected in its list, and two
 * handle classes free native memory on Dispose: one through NativeMethods.free_buffer, the other
 * an HGlobal copy of a string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    // --- marshal_context ---

    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Clean-up walks the list in insertion order and disposes only the entries that implement
        /// IDisposable. Other entries are passed over.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void clean_up()
        {
            foreach( object item in _clean_up_list )
            {
                IDisposable i = item as IDisposable;
                if( i != null )
                    i.Dispose();
            }
        }

        protected virtual void Dispose( bool disposing )
        {
            if( disposing )
            {
                clean_up();
            }
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }
    }
}

// --- auto_handle ---

internal class NativeBufferHandle : msclr.interop.context_node_base, IDisposable
{
    private unsafe sbyte* _ptr;

    private unsafe void clean_up()
    {
        NativeMethods.free_buffer( _ptr );
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose( bool disposing )
    {
        // The buffer is freed whether disposing is true or false.
        clean_up();
    }

    public void Dispose()
    {
        Dispose( true );
        GC.SuppressFinalize( this );
    }
}

// --- auto_wide_to_ansi(string) ---

internal class HGlobalStringHandle : msclr.interop.context_node_base, IDisposable
{
    private IntPtr _ip;

    public unsafe HGlobalStringHandle( char** _to_object, string _from_object )
    {
        // Copies the string into unmanaged memory as null-terminated UTF-16 and writes that
        // address through the caller's pointer. A null string gives IntPtr.Zero, so the caller
        // receives a null pointer.
        _ip = Marshal.StringToHGlobalUni( _from_object );

        *_to_object = (char*)_ip.ToPointer();
    }

    private void clean_up()
    {
         // The zero check covers the null-string case, where nothing was allocated.
         if( _ip != IntPtr.Zero ) 
            Marshal.FreeHGlobal( _ip );
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose( bool disposing )
    {
        clean_up();
    }

    public void Dispose()
    {
        Dispose( true );
        GC.SuppressFinalize( this );
    }
}
