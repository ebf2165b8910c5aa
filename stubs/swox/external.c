/* Stand-in for external.dll of the SWOX host program, which starts GalneVia: it hands over the
 * job parameters from the environment and appends each result line to the file SWOX_RESULT. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void copy(char *buffer, const char *name, const char *unset)
{
	const char *value = getenv(name);
	strncpy(buffer, value ? value : unset, 250);
	buffer[250] = '\0';
}

void GetLegacyDllGlobalsYBill(char *job, char *filename, char *username, char *password,
	char *destination, char *via, char *logFile)
{
	/* A program that SWOX did not start gets the job "*". */
	copy(job, "SWOX_JOB", "*");
	copy(filename, "SWOX_FILENAME", "");
	copy(username, "SWOX_USERNAME", "");
	copy(password, "SWOX_PASSWORD", "");
	copy(destination, "SWOX_DESTINATION", "");
	copy(via, "SWOX_VIA", "");
	copy(logFile, "SWOX_LOGFILE", "");
}

void WriteResult(const char *logline, const char *result, int flags)
{
	const char *path = getenv("SWOX_RESULT");
	FILE *file;
	if (!path || !(file = fopen(path, "a")))
		return;
	fprintf(file, "%s\t%s\n", logline, result);
	fclose(file);
}
