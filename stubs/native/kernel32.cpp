// Stand-in for kernel32.dll on Linux: RtlZeroMemory zeroes the memory it is given.
#include <cstring>

extern "C" {

int RtlZeroMemory(void* destination, int length) {
	if (destination != nullptr && length > 0)
		std::memset(destination, 0, static_cast<size_t>(length));
	return 1;
}

}
