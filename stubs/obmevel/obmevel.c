/*
 * Stand-in for the native obmevel library: the USB driver and one board, so that the Jalvavans library,
 * obmevelManager and the tests run where neither can be had. It is not the driver. The board is described by
 * environment variables, read again whenever they change:
 *   OBMEVEL_SERIAL   serial number (unset: no board attaches)
 *   OBMEVEL_ID       device ID; MEZZANINE_FULL (129) starts the board in firmware upgrade mode
 *   OBMEVEL_VERSION  firmware version
 *   OBMEVEL_PRODUCT  USB product string
 *   OBMEVEL_FIRMWARE file that a firmware upgrade writes the bytes it is given to, as they are
 * A reboot detaches every handle; the board's next open finds it in (or back out of) firmware upgrade mode.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MEZZANINE_FULL 129

enum { OK, NOTATTACHED, TIMEOUT, INVALIDARG, UNSUPPORTED, FILEERROR };
static const char *descriptions[] = {
	"Function completed successfully.",
	"Device is not attached.",
	"Timed out waiting for the device to attach.",
	"Invalid argument passed to function.",
	"Not supported outside firmware upgrade mode.",
	"Could not write the firmware.",
};

typedef int (*attach_handler)(void *handle, void *user);
typedef struct { int boot; attach_handler onAttach; void *user; } handle;

static char description[4096];
static int present, serial, id, version, upgradeMode;
static int boot = 1; /* a handle is attached while its boot is the board's */
static char product[256];

static const char *env(const char *name)
{
	const char *value = getenv(name);
	return value ? value : "";
}

static void describe(void)
{
	char now[sizeof description];
	snprintf(now, sizeof now, "%s|%s|%s|%s|%s", env("OBMEVEL_SERIAL"), env("OBMEVEL_ID"),
		env("OBMEVEL_VERSION"), env("OBMEVEL_PRODUCT"), env("OBMEVEL_FIRMWARE"));
	if (strcmp(now, description) == 0)
		return;
	strcpy(description, now);
	present = getenv("OBMEVEL_SERIAL") != NULL;
	serial = atoi(env("OBMEVEL_SERIAL"));
	id = atoi(env("OBMEVEL_ID"));
	version = atoi(env("OBMEVEL_VERSION"));
	snprintf(product, sizeof product, "%s", env("OBMEVEL_PRODUCT"));
	upgradeMode = id == MEZZANINE_FULL;
	boot++;
}

static int attached(handle *h) { return h && h->boot == boot; }

#define ATTACHED(h) if (!h) return INVALIDARG; if (!attached(h)) return NOTATTACHED

int CJalvavanGeneric_create(handle **h)
{
	*h = calloc(1, sizeof(handle));
	return *h ? OK : INVALIDARG;
}

int CJalvavan_delete(handle *h)
{
	if (!h) return INVALIDARG;
	free(h);
	return OK;
}

int CJalvavan_set_OnAttach_Handler(handle *h, attach_handler onAttach, void *user)
{
	if (!h) return INVALIDARG;
	h->onAttach = onAttach;
	h->user = user;
	return OK;
}

int CJalvavan_open(handle *h, int wanted)
{
	if (!h) return INVALIDARG;
	describe();
	if (present && (wanted == -1 || wanted == serial)) {
		h->boot = boot;
		if (h->onAttach)
			h->onAttach(h, h->user);
	}
	return OK;
}

int CJalvavan_close(handle *h)
{
	if (!h) return INVALIDARG;
	h->boot = 0;
	return OK;
}

int CJalvavan_waitForAttachment(handle *h, int milliseconds)
{
	if (!h) return INVALIDARG;
	return attached(h) ? OK : TIMEOUT;
}

int CJalvavan_getDeviceStatus(handle *h, int *status)
{
	if (!h) return INVALIDARG;
	*status = attached(h);
	return OK;
}

int CJalvavan_getSerialNumber(handle *h, int *value)
{
	ATTACHED(h);
	*value = serial;
	return OK;
}

int CJalvavan_getDeviceVersion(handle *h, int *value)
{
	ATTACHED(h);
	*value = version;
	return OK;
}

int CJalvavan_getDeviceID(handle *h, int *value)
{
	ATTACHED(h);
	*value = upgradeMode ? MEZZANINE_FULL : id;
	return OK;
}

int CJalvavan_getUSBProductString(handle *h, const char **value)
{
	ATTACHED(h);
	*value = product;
	return OK;
}

int CJalvavan_getErrorDescription(int code, const char **value)
{
	if (code < 0 || code >= (int)(sizeof descriptions / sizeof *descriptions))
		return INVALIDARG;
	*value = descriptions[code];
	return OK;
}

int CJalvavanGPP_reboot_firmwareUpgrade(handle *h)
{
	ATTACHED(h);
	upgradeMode = !upgradeMode;
	boot++;
	return OK;
}

int CJalvavanGPP_eraseFirmware(handle *h)
{
	ATTACHED(h);
	return upgradeMode ? OK : UNSUPPORTED;
}

int CJalvavanGPP_upgradeFirmware(handle *h, const void *data, int length)
{
	ATTACHED(h);
	if (!upgradeMode) return UNSUPPORTED;
	FILE *file = fopen(env("OBMEVEL_FIRMWARE"), "wb");
	if (!file) return FILEERROR;
	size_t written = fwrite(data, 1, length, file);
	return fclose(file) == 0 && written == (size_t)length ? OK : FILEERROR;
}
