// Called by the station selector of VtkPageHeader: reloads the page for the chosen station.
// url ends with "?StationId=", select is the <select> whose option values are the station ids.
function ChangeDivisions(url, select)
{
	window.location.href = url + select.options[select.selectedIndex].value;
}
