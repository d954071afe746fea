/* Stand-in for the Windows logon service: the parts of advapi32.dll (LogonUser, ImpersonateLoggedOnUser)
   and kernel32.dll (CloseHandle) that Welneria.Fennodex.Security.ImpersonationContext calls. Mono loads it in
   place of those DLLs through the dllmap in Welneria.Vtk.Backend.dll.config. It logs no one on for real:
   the accounts it knows come from WIN32LOGON_ACCOUNTS="DOM\user:password;..." */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct token { struct token *next; char name[256]; } token;

static token *issued;				/* tokens handed out by LogonUser and not yet closed */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static __thread char acting[256];	/* the user this thread impersonates; "": the process's own user */

static int known(const char *user, const char *domain, const char *password)
{
	const char *list = getenv("WIN32LOGON_ACCOUNTS"), *p = list ? list : "";
	char entry[512];
	size_t n;

	for (; *p; p += n + (p[n] == ';')) {
		n = strcspn(p, ";");
		if (n >= sizeof entry)
			continue;
		memcpy(entry, p, n);
		entry[n] = 0;
		char *pass = strchr(entry, ':'), *name = strchr(entry, '\\');
		if (!pass || (name && name > pass))
			continue;
		*pass++ = 0;
		if (name)
			*name++ = 0;
		if (strcasecmp(name ? name : entry, user) == 0 && strcasecmp(name ? entry : "", domain ? domain : "") == 0
			&& strcmp(pass, password) == 0)
			return 1;
	}
	return 0;
}

/* BOOL LogonUser(LPCSTR user, LPCSTR domain, LPCSTR password, DWORD logonType, DWORD logonProvider, PHANDLE token) */
int LogonUser(const char *user, const char *domain, const char *password, int logonType, int logonProvider, token **out)
{
	*out = NULL;
	if (!user || !password || !known(user, domain, password))
		return 0;
	token *t = calloc(1, sizeof *t);
	snprintf(t->name, sizeof t->name, "%s%s%s", domain ? domain : "", domain && *domain ? "\\" : "", user);
	pthread_mutex_lock(&lock);
	t->next = issued;
	issued = t;
	pthread_mutex_unlock(&lock);
	*out = t;
	return 1;
}

/* A handle it did not issue is taken as the caller's own token (WindowsIdentity.GetCurrent().Token is the uid under Mono). */
int ImpersonateLoggedOnUser(token *h)
{
	token *t;

	pthread_mutex_lock(&lock);
	for (t = issued; t && t != h; t = t->next)
		;
	strcpy(acting, t ? t->name : "");
	pthread_mutex_unlock(&lock);
	return 1;
}

int CloseHandle(token *h)
{
	token **p;
	int found;

	pthread_mutex_lock(&lock);
	for (p = &issued; *p && *p != h; p = &(*p)->next)
		;
	if ((found = *p != NULL))
		*p = h->next;
	pthread_mutex_unlock(&lock);
	if (found)
		free(h);
	return found;
}

/* Not in Windows: lets the tests see whom the calling thread acts as (NULL: the process's own user). */
const char *Win32LogonActingAs(void)
{
	return acting[0] ? acting : NULL;
}
