// Stand-in for the native sensor SDK: the structs it exchanges with the program, in native layout.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Assets.Plugins.SensorSdk.Scripts
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SdkPoint
    {
        public float x, y, z;
        public byte r, g, b, a;

        public bool Valid() => !(float.IsNaN(x) || float.IsNaN(y) || float.IsNaN(z));
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkPosition
    {
        public float x, y, z;
        public ulong timeStamp;

        public override string ToString() => $"({x}, {y}, {z}) t:{timeStamp}";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkPointCloud
    {
        public IntPtr data;
        public uint size;

        public override string ToString() => $"size:{size}";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkTriangle
    {
        public uint index0, index1, index2;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkTriangleFacet
    {
        public IntPtr data;
        public uint size;

        public override string ToString() => $"size:{size}";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkRgbImage
    {
        public uint width, height;
        public IntPtr data;

        public override string ToString() => $"{width}x{height}";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkDepthImage
    {
        public uint width, height;
        public IntPtr data;

        public override string ToString() => $"{width}x{height}";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SlamStatus
    {
        [MarshalAs(UnmanagedType.I1)] public bool isValid;
        public uint frameCount;

        public override string ToString() => $"isValid:{isValid} frameCount:{frameCount}";
    }

    /// <summary>Native UTF-8 text: pointer and byte count.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CString
    {
        public IntPtr data;
        public ulong size;

        public void FromString(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            data = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, data, bytes.Length);
            Marshal.WriteByte(data, bytes.Length, 0);
            size = (ulong)bytes.Length;
        }

        public override string ToString()
        {
            if (data == IntPtr.Zero || size == 0) return string.Empty;
            byte[] bytes = new byte[size];
            Marshal.Copy(data, bytes, 0, (int)size);
            return Encoding.UTF8.GetString(bytes);
        }

        public string Log() => $"CString size:{size} text:{ToString()}";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TConfig
    {
        public const int MaxCompressedTypes = 4;
        public CString topic;
        public CString type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxCompressedTypes)]
        public CString[] compressedTypeList;
        public uint compressedTypeListCount;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TSetting
    {
        public CString topic;
        public CString compressedType;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TVersion
    {
        public CString version;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SdkDeviceInfo
    {
        public CString uuid;
        public uint eventType;
        [MarshalAs(UnmanagedType.I1)] public bool isOpen;
    }
}
