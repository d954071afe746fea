// Called by the Options and Help links of VtkPageHeader: opens url in a new window of w by h pixels (600 by 400 when not given).
function OpenWindow(url, w, h)
{
	window.open(url, "_blank", "width=" + (w || 600) + ",height=" + (h || 400) + ",resizable=yes,scrollbars=yes");
}
