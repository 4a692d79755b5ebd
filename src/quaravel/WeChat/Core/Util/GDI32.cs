using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace quaravel.WeChat.Core.Util
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public Int32 Left;
        public Int32 Top;
        public Int32 Right;
        public Int32 Bottom;
    }

    public static class GDI32
    {
        public const int SRCCOPY = 0xcc0020;
        public const int CAPTUREBLT = 0x40000000;
        [DllImport("gdi32.dll")]
        public static extern int GetPixel(
           IntPtr hdc,    // handle to DC
           int nXPos,     // x-coordinate of pixel
           int nYPos      // y-coordinate of pixel
        );
        [DllImport("gdi32.dll", EntryPoint = "CreateDCA")]
        public static extern IntPtr CreateDC(
        string lpDriverName,
        string lpDeviceName,
        string lpOutput, IntPtr lpInitData);

        [DllImport("gdi32.dll")]
        public static extern int DeleteDC(
             IntPtr hdc       // device context handle
       );
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(
         IntPtr hdc,         // handle to DC
         int nWidth,      // width of bitmap, in pixels
         int nHeight      // height of bitmap, in pixels
        );

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(
            IntPtr hdc        // handle to DC
            );
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(
          IntPtr hdc,        // handle to DC
          IntPtr hObject    // object handle
        );

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(
          IntPtr hObject   // handle to graphic object
        );

        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        public static extern bool BitBlt(
               IntPtr hObject,
               int nXDest,   // x-coord of destination upper-left corner(目标图平移坐标的X) 
               int nYDest,   // y-coord of destination upper-left corner(目标图平移坐标的Y) 
               int nWidth,  // width of destination rectangle(目标矩形的宽度) 
               int nHeight, // height of destination rectangle (目标矩形的高度)
               IntPtr hObjectSource,   // handle to source DC(原图的坐标的句柄) 
               int nXSrc,  // x-coordinate of source upper-left corner(平移原图的X坐标) 
               int nYSrc,  // y-coordinate of source upper-left corner(平移原图的Y坐标)
               int dwRop  // raster operation code(光栅的处理数值)
        );
    }
}
