/*
 * Static byte-copy helpers over managed arrays, plus converters between byte buffers and
 * marshalled structures. The copy methods check bounds first and return 0 instead of throwing when
 * a range does not fit; otherwise they return the number of bytes copied. The structure converters
 * stage the data in a block of unmanaged memory sized by Marshal.SizeOf, copy through it and free
 * it before returning.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace MobileClient
{
    public class GameUtility
    {
        public GameUtility()
        {
        }

        /// <summary>
        /// Copies the first nLen bytes from srcBuf to destBuf, and both arrays must be at least
        /// nLen long. A result of 0 means either a failed check or nLen 0.
        /// </summary>
        public static int memcpy(ref byte[] destBuf, ref byte[] srcBuf, int nLen)
        {
            if (destBuf.Length < nLen || srcBuf.Length < nLen)
            {
                return 0;
            }

            for (int i = 0; i < nLen; i++)
            {
                destBuf[i] = srcBuf[i];
            }

            return nLen;
        }

        public static int memcpy_ex(ref byte[] destBuf, int nDestOffset, ref byte[] srcBuf, int nSrcOffset, int nLen)
        {
            // Both offsets must index an existing element, and both ranges must end within their
            // arrays. Example: with destBuf length 8 and nDestOffset 6, nLen 2 copies into 6 and
            // 7, while nLen 3 would end at 9 and returns 0.
            if (nDestOffset > destBuf.Length - 1 || (nDestOffset + nLen) > destBuf.Length
                ||nSrcOffset > srcBuf.Length - 1 || nLen > srcBuf.Length ||(nSrcOffset + nLen) > srcBuf.Length)
            {
                return 0;
            }

            for (int i = 0; i < nLen; i++)
            {
                destBuf[i+nDestOffset] = srcBuf[nSrcOffset + i];
            }

            return nLen;
        }

        public static int memmove_ex(ref byte[] destBuf, int nDestOffset, ref byte[] srcBuf, int nSrcOffset, int nLen)
        {
            // Only the range ends are checked here: destBuf length must be at least nDestOffset +
            // nLen, and srcBuf length at least nSrcOffset + nLen.
            if (destBuf.Length < (nDestOffset + nLen) || srcBuf.Length < (nSrcOffset + nLen))
            {
                //已经超出边界
                return 0;
            }

            for (int i = 0; i < nLen; i++)
            {
                destBuf[nDestOffset + i] = srcBuf[i + nSrcOffset];
            }

            return nLen;
        }

        // 字节流转换到结构体 
        public static object ConvertBytesToStructure<T>(byte[] bytesBuf)
        {
            Int32 size   = Marshal.SizeOf(typeof(T));
            if( bytesBuf.Length < size )
            {
                return null;
            }

            IntPtr buffer = Marshal.AllocHGlobal(size);

            Marshal.Copy(bytesBuf, 0, buffer, size);
            T obj = (T)Marshal.PtrToStructure(buffer, typeof(T));
            Marshal.FreeHGlobal(buffer);

            return obj;
        }

        public static object ConvertBytesToStructure<T>(byte[] bytesBuf,int nOffset,int nLen)
        {
            Int32 size   = Marshal.SizeOf(typeof(T));
            // nLen is compared as an end position. With nOffset 4, nLen 10 and a 6-byte T, 10 - 4
            // = 6 passes and bytes 4 through 9 are read.
            if(((Int32)(nLen - nOffset)) < size )
            {
                return null;
            }

            IntPtr buffer = Marshal.AllocHGlobal(size);

            Marshal.Copy(bytesBuf, nOffset, buffer, size);
            T obj = (T)Marshal.PtrToStructure(buffer, typeof(T));
            Marshal.FreeHGlobal(buffer);

            return obj;
        }

        // 将结构体转换到字节流
        public static int ConvertStructureToBytes<T>(T obj, ref byte[] byteBuf)
        {
            int size = Marshal.SizeOf(obj);
            if( byteBuf.Length < size)
            {
                return 0;
            }

            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(obj, buffer, false);
            //把内存映射转换到字节流
            Marshal.Copy(buffer, byteBuf, 0, size);
            Marshal.FreeHGlobal(buffer);

            return size;
        }

        public static int ConvertStructureToBytes<T>(T obj, ref byte[] byteBuf, int nOffset)
        {
            int size = Marshal.SizeOf(obj);
            // Example: a 12-byte structure written at nOffset 4 needs a byteBuf of at least 16
            // bytes.
            if( byteBuf.Length < nOffset + size)
            {
                return 0;
            }

            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(obj, buffer, false);
            //把内存映射转换到字节流
            Marshal.Copy(buffer, byteBuf, nOffset, size);
            Marshal.FreeHGlobal(buffer);

            return size;
        }

        public static byte[] ConvertStructureToBytes<T>(T obj)
        {
            int len = Marshal.SizeOf(obj);
            byte[] bytearray = new byte[len];
            IntPtr buffer = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(obj, buffer, false);
            //把内存映射转换到字节流
            Marshal.Copy(buffer, bytearray, 0, len);
            Marshal.FreeHGlobal(buffer);

            return bytearray;
        }
    }
}
