// Stand-in for user32.dll on Linux: the window calls the code makes on its own windows (scroll bars,
// tooltip windows, icons). There is no Win32 window manager here, so they do nothing visible:
// CreateWindowEx hands out a fresh handle, the rest report success.
#include <cstdint>
#include <atomic>

typedef void* HWND;
static std::atomic<intptr_t> nextHandle(0x10000);

extern "C" {

int EnableScrollBar(HWND, unsigned int, unsigned int) { return 1; }

int ShowScrollBar(HWND, int, int) { return 1; }

HWND CreateWindowEx(int, const void*, const void*, int, int, int, int, int, HWND, int, int, int) {
	return reinterpret_cast<HWND>(nextHandle.fetch_add(4));
}
HWND CreateWindowExW(int a, const void* b, const void* c, int d, int e, int f, int g, int h, HWND i, int j, int k, int l) {
	return CreateWindowEx(a, b, c, d, e, f, g, h, i, j, k, l);
}

int DestroyWindow(HWND) { return 1; }

intptr_t SendMessage(HWND, int, intptr_t, intptr_t) { return 0; }
intptr_t SendMessageW(HWND h, int m, intptr_t w, intptr_t l) { return SendMessage(h, m, w, l); }

int SetWindowPos(HWND, HWND, int, int, int, int, int) { return 1; }

int DestroyIcon(void*) { return 1; }

}
