/*
 * Stand-in for Windows' gdi32.dll on X11 (not the real library): exactly the functions that
 * quaravel.WeChat.Core.Util.GDI32 declares, with Windows' signatures. A DC made by CreateDC("DISPLAY")
 * reads the X screen; a memory DC holds a bitmap of COLORREF (0x00BBGGRR) pixels.
 * Built by QQGroup.csproj as libgdi32x11.so; App.config maps gdi32.dll to it off Windows.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <stdlib.h>

#define SRCCOPY 0xcc0020
#define CAPTUREBLT 0x40000000
#define CLR_INVALID 0xFFFFFFFF

typedef struct { int width, height; unsigned int *pixels; } BITMAP;
typedef struct { int screen; BITMAP *selected; } DC;

static Display *display;

/* One colour channel of an X pixel, scaled to 0..255. */
static unsigned int channel(unsigned long pixel, unsigned long mask)
{
    if (!mask) return 0;
    while (!(mask & 1)) { mask >>= 1; pixel >>= 1; }
    return (unsigned int)((pixel & mask) * 255 / mask);
}

static unsigned int colorref(XImage *image, int x, int y)
{
    unsigned long pixel = XGetPixel(image, x, y);
    return channel(pixel, image->red_mask) | channel(pixel, image->green_mask) << 8 | channel(pixel, image->blue_mask) << 16;
}

void *CreateDCA(const char *driver, const char *device, const char *output, void *init)
{
    DC *dc;
    if (!display && !(display = XOpenDisplay(NULL))) return NULL;
    dc = calloc(1, sizeof *dc);
    dc->screen = 1;
    return dc;
}

void *CreateCompatibleDC(void *hdc)
{
    return calloc(1, sizeof(DC));
}

void *CreateCompatibleBitmap(void *hdc, int width, int height)
{
    BITMAP *bitmap;
    if (width <= 0 || height <= 0) return NULL;
    bitmap = calloc(1, sizeof *bitmap);
    bitmap->width = width;
    bitmap->height = height;
    bitmap->pixels = calloc((size_t)width * height, sizeof(unsigned int));
    return bitmap;
}

void *SelectObject(void *hdc, void *object)
{
    DC *dc = hdc;
    void *before = dc->selected;
    dc->selected = object;
    return before;
}

int BitBlt(void *hdest, int xdest, int ydest, int width, int height, void *hsource, int xsource, int ysource, int rop)
{
    DC *dest = hdest, *source = hsource;
    XImage *image = NULL;
    int x, y;
    if (!dest || !source || (rop & ~CAPTUREBLT) != SRCCOPY || dest->screen || !dest->selected) return 0;
    if (source->screen)
    {
        image = XGetImage(display, DefaultRootWindow(display), xsource, ysource, width, height, AllPlanes, ZPixmap);
        if (!image) return 0;
    }
    else if (!source->selected) return 0;
    for (y = 0; y < height; y++)
        for (x = 0; x < width; x++)
        {
            int dx = xdest + x, dy = ydest + y, sx = xsource + x, sy = ysource + y;
            unsigned int color;
            if (dx < 0 || dy < 0 || dx >= dest->selected->width || dy >= dest->selected->height) continue;
            if (image) color = colorref(image, x, y);
            else if (sx < 0 || sy < 0 || sx >= source->selected->width || sy >= source->selected->height) continue;
            else color = source->selected->pixels[sy * source->selected->width + sx];
            dest->selected->pixels[dy * dest->selected->width + dx] = color;
        }
    if (image) XDestroyImage(image);
    return 1;
}

int GetPixel(void *hdc, int x, int y)
{
    DC *dc = hdc;
    unsigned int color;
    if (dc->screen)
    {
        XImage *image = XGetImage(display, DefaultRootWindow(display), x, y, 1, 1, AllPlanes, ZPixmap);
        if (!image) return (int)CLR_INVALID;
        color = colorref(image, 0, 0);
        XDestroyImage(image);
        return (int)color;
    }
    if (!dc->selected || x < 0 || y < 0 || x >= dc->selected->width || y >= dc->selected->height) return (int)CLR_INVALID;
    return (int)dc->selected->pixels[y * dc->selected->width + x];
}

int DeleteObject(void *object)
{
    BITMAP *bitmap = object;
    if (!bitmap) return 0;
    free(bitmap->pixels);
    free(bitmap);
    return 1;
}

int DeleteDC(void *hdc)
{
    if (!hdc) return 0;
    free(hdc);
    return 1;
}
