/*
 * Checks the GDI wrappers. A borderless window of a known colour is painted at a fixed screen
 * spot, part of it is copied from a display DC into a memory bitmap, and pixels are compared in
 * both before every handle is released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using quaravel.WeChat.Core.Util;

namespace QQGroup.Tests
{
    public class GDI32Tests
    {
        [Test]
        public void ScreenRegionCopiedToAMemoryBitmapKeepsItsColour()
        {
            using (var Window = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual,
                Bounds = new Rectangle(100, 100, 120, 120), BackColor = Color.FromArgb(0x12, 0x34, 0x56) })
            {
                Window.Show();
                // About 400 ms of message pumping gives the window time to paint before the screen
                // is read.
                for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                IntPtr Screen = GDI32.CreateDC("DISPLAY", null, null, IntPtr.Zero);
                IntPtr Memory = GDI32.CreateCompatibleDC(Screen);
                IntPtr Bitmap = GDI32.CreateCompatibleBitmap(Screen, 40, 40);
                IntPtr Before = GDI32.SelectObject(Memory, Bitmap);
                // The 40 by 40 copy starts at screen point 140,140, inside a window spanning 100
                // to 220, so every copied pixel has the window colour.
                Assert.That(GDI32.BitBlt(Memory, 0, 0, 40, 40, Screen, 140, 140, GDI32.SRCCOPY | GDI32.CAPTUREBLT), Is.True);
                // GetPixel returns a COLORREF with red in the low byte, so RGB 0x12, 0x34, 0x56
                // reads back as 0x563412.
                Assert.That(GDI32.GetPixel(Memory, 20, 20), Is.EqualTo(0x563412));
                Assert.That(GDI32.GetPixel(Screen, 150, 150), Is.EqualTo(0x563412));
                // The old bitmap is selected back so the new bitmap is no longer held by a DC when
                // it is deleted.
                GDI32.SelectObject(Memory, Before);
                Assert.That(GDI32.DeleteObject(Bitmap), Is.True);
                Assert.That(GDI32.DeleteDC(Memory), Is.Not.Zero);
                Assert.That(GDI32.DeleteDC(Screen), Is.Not.Zero);
            }
        }
    }
}
