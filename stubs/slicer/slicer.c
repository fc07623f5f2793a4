/* Stand-in for the slicing applications Netfabb (built as netfabb.exe) and RS Print Studio (built
 * as RSPrintStudio.exe): a native program that only stays running until it is ended, so that the
 * server finds it by its process name. It reads no job package. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
