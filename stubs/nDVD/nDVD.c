/*
 * Stand-in for the nDVD player (nDVD.exe beside nDVDControl.exe). Built as a native program so
 * that its process is named "nDVD", as nDVDControl's Timer1 looks for. It notes each start with
 * its arguments in nDVD.log beside itself, then plays until it is stopped (kill).
 */
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

int main(int argc, char **argv)
{
	char log[4096];
	ssize_t length = readlink("/proc/self/exe", log, sizeof(log) - 16);
	if (length > 0) {
		log[length] = '\0';
		char *slash = strrchr(log, '/');
		strcpy(slash + 1, "nDVD.log");
		FILE *file = fopen(log, "a");
		if (file) {
			fprintf(file, "%ld started, pid %d:", (long)time(NULL), (int)getpid());
			for (int i = 1; i < argc; i++)
				fprintf(file, " %s", argv[i]);
			fprintf(file, "\n");
			fclose(file);
		}
	}
	for (;;)
		pause();
}
