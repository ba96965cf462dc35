// Stand-in for shell32.dll on Linux. There is no Windows shell: ShellExecuteEx (used to open a file's
// property sheet) reports success without showing anything, SHChangeNotify has nobody to notify, and
// SHGetFileInfo has no shell icons to give (it clears the result and returns 0, the shell's failure value).
#include <cstring>
#include <cstdint>

extern "C" {

// Layout of SHELLEXECUTEINFO as the callers marshal it.
struct ShellExecuteInfo {
	int cbSize;
	int fMask;
	void* hwnd;
	const char* lpVerb;
	const char* lpFile;
	const char* lpParameters;
	const char* lpDirectory;
	int nShow;
	void* hInstApp;
};

int ShellExecuteEx(ShellExecuteInfo* info) {
	if (info == nullptr)
		return 0;
	info->hInstApp = reinterpret_cast<void*>(static_cast<intptr_t>(42));   // > 32: success
	return 1;
}
int ShellExecuteExW(ShellExecuteInfo* info) { return ShellExecuteEx(info); }

void SHChangeNotify(int, unsigned int, const void*, const void*) {}

intptr_t SHGetFileInfo(const void*, unsigned int, void* psfi, unsigned int cbFileInfo, unsigned int) {
	if (psfi != nullptr)
		std::memset(psfi, 0, cbFileInfo);
	return 0;
}
intptr_t SHGetFileInfoW(const void* a, unsigned int b, void* c, unsigned int d, unsigned int e) { return SHGetFileInfo(a, b, c, d, e); }

}
