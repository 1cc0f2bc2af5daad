/* Stand-in for kernel32.dll on this machine: GetDiskFreeSpaceW from statvfs.
   Every Windows drive name maps to this machine's one file system, "/". */
#include <sys/statvfs.h>

int GetDiskFreeSpaceW(const void *lpRootPathName, int *lpSectorsPerCluster, int *lpBytesPerSector,
                      int *lpNumberOfFreeClusters, int *lpTotalNumberOfClusters)
{
    struct statvfs st;
    if (statvfs("/", &st) != 0)
        return 0;
    *lpSectorsPerCluster = 1;
    *lpBytesPerSector = (int)st.f_frsize;
    *lpNumberOfFreeClusters = (int)st.f_bavail;
    *lpTotalNumberOfClusters = (int)st.f_blocks;
    return 1;
}
