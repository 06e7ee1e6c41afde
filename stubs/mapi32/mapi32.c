/*
 * Stand-in for the Windows mail client behind Simple MAPI (MAPI32.DLL), for the print preview's
 * "Send e-mail" under Mono (mapped to libmapi32.so by the dllmap in
 * DevExpress.SolriNex.Controls.dll.config). There is no mail client here: MAPILogon opens a
 * session and MAPISendMail records the message it is given, as the compose window would show it,
 * by appending its subject, body and each attached file (path, name, size) to the file named by
 * $MAPI_LOG (default /tmp/mapi.log).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2

typedef struct {
	uint32_t ulReserved, flFlags, nPosition;
	char *lpszPathName, *lpszFileName;
	void *lpFileType;
} MapiFileDesc;

typedef struct {
	uint32_t ulReserved;
	char *lpszSubject, *lpszNoteText, *lpszMessageType, *lpszDateReceived, *lpszConversationID;
	uint32_t flFlags;
	void *lpOriginator;
	uint32_t nRecipCount;
	void *lpRecips;
	uint32_t nFileCount;
	MapiFileDesc *lpFiles;
} MapiMessage;

static uintptr_t sessions;

uint32_t MAPILogon(uintptr_t ui, const char *profile, const char *password, uint32_t flags, uint32_t reserved, uintptr_t *session) {
	*session = ++sessions;
	return SUCCESS_SUCCESS;
}

uint32_t MAPILogoff(uintptr_t session, uintptr_t ui, uint32_t flags, uint32_t reserved) {
	return SUCCESS_SUCCESS;
}

uint32_t MAPISendMail(uintptr_t session, uintptr_t ui, MapiMessage *msg, uint32_t flags, uint32_t reserved) {
	const char *name = getenv("MAPI_LOG");
	FILE *log = fopen(name && *name ? name : "/tmp/mapi.log", "a");
	if(!log || !msg) return MAPI_E_FAILURE;
	fprintf(log, "subject: %s\nbody: %s\n", msg->lpszSubject ? msg->lpszSubject : "", msg->lpszNoteText ? msg->lpszNoteText : "");
	for(uint32_t i = 0; msg->lpFiles && i < msg->nFileCount; i++) {
		MapiFileDesc *f = &msg->lpFiles[i];
		struct stat st;
		long size = f->lpszPathName && stat(f->lpszPathName, &st) == 0 ? (long)st.st_size : -1;
		fprintf(log, "attachment: %s (%s, %ld bytes)\n", f->lpszPathName ? f->lpszPathName : "", f->lpszFileName ? f->lpszFileName : "", size);
	}
	fprintf(log, "\n");
	fclose(log);
	return SUCCESS_SUCCESS;
}
