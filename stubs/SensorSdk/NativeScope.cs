// Stand-in for the native sensor SDK: native memory blocks that live for one call into the program.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Assets.Plugins.SensorSdk.Scripts
{
    internal sealed class NativeScope : IDisposable
    {
        private readonly List<IntPtr> _blocks = new List<IntPtr>();

        private IntPtr Alloc(int bytes)
        {
            IntPtr block = Marshal.AllocHGlobal(Math.Max(1, bytes));
            _blocks.Add(block);
            return block;
        }

        public IntPtr Struct<T>(T value)
        {
            IntPtr block = Alloc(Marshal.SizeOf<T>());
            Marshal.StructureToPtr(value, block, false);
            return block;
        }

        public IntPtr Array<T>(T[] items)
        {
            int size = Marshal.SizeOf<T>();
            IntPtr block = Alloc(size * items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                Marshal.StructureToPtr(items[i], IntPtr.Add(block, size * i), false);
            }
            return block;
        }

        public unsafe IntPtr Blittable<T>(T[] items) where T : unmanaged
        {
            long bytes = (long)sizeof(T) * items.Length;
            IntPtr block = Alloc((int)bytes);
            fixed (T* source = items)
            {
                Buffer.MemoryCopy(source, (void*)block, bytes, bytes);
            }
            return block;
        }

        public CString Text(string text)
        {
            var cString = new CString();
            cString.FromString(text);
            _blocks.Add(cString.data);
            return cString;
        }

        public void Dispose()
        {
            _blocks.ForEach(Marshal.FreeHGlobal);
            _blocks.Clear();
        }
    }
}
