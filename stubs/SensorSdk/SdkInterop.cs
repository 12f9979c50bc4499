// Stand-in for the native sensor SDK: callback types and interop helpers.
using System;
using System.Runtime.InteropServices;

namespace Assets.Plugins.SensorSdk.Scripts
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void ActionReceiveData(IntPtr position, IntPtr pointCloud, IntPtr slamPointCloud,
        IntPtr triangleFacet, IntPtr rgbImage, IntPtr depthImage, IntPtr slamStatus);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void GetFileTopics(IntPtr topics, uint size, ulong startTimestampNs, ulong endTimestampNs);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void GetArrayInfo(IntPtr data, uint size);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void GetInfo(IntPtr info);

    /// <summary>Marks a static method that native code calls back.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
    }

    public static class CPlusPlusUtil
    {
        public static bool IsValidPointer(IntPtr pointer) => pointer != IntPtr.Zero;
    }
}
