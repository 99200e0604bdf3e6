/* Stand-in for the client program CalrezaClient.exe, which is not in these files. It only waits
 * until it is ended. It is native, so that the programs find it by its name CalrezaClient: under
 * Mono a managed program is named mono-sgen. */
#include <unistd.h>

int main(void)
{
    for (;;)
    {
        pause();
    }
}
