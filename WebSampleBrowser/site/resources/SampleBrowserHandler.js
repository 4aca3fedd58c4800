// Client script that has a sample built before it is shown: SampleBrowserHandler.ashx queues the
// build (guid 'null') and answers each poll with
// absoluteUrl|linkId|csPath|resourcesPath|status|guid|csprojName|incrementvalue|waitingtime.

function RequestOutputFileStatus(absoluteUrl, linkId, csPath, resourcesPath, guid, incrementvalue)
{
	var query = "absoluteUrl=" + encodeURIComponent(absoluteUrl) + "&linkId=" + encodeURIComponent(linkId)
		+ "&csPath=" + encodeURIComponent(csPath) + "&resourcesPath=" + encodeURIComponent(resourcesPath);
	var request = new XMLHttpRequest();
	request.onreadystatechange = function()
	{
		if (request.readyState != 4 || request.status != 200)
			return;
		var answer = request.responseText.split("|");
		var frame = parent.frames["sampleframe"];
		if (answer[4] == "Success")
			frame.location.href = absoluteUrl;
		else if (answer[4] == "Failure")
			SetBuildingStatus(frame, "Sample '" + answer[6] + "' could not be compiled (Failure).");
		else if (guid == "null")
		{
			frame.location.href = "BuildingSample.aspx?" + query + "&guid=" + answer[5] + "&csprojName=" + encodeURIComponent(answer[6]);
			window.setTimeout(function() { RequestOutputFileStatus(absoluteUrl, linkId, csPath, resourcesPath, answer[5], 0); }, 1000);
		}
		else if (Number(answer[7]) < Number(answer[8]))
			window.setTimeout(function() { RequestOutputFileStatus(absoluteUrl, linkId, csPath, resourcesPath, guid, answer[7]); }, 1000);
		else
			SetBuildingStatus(frame, "Sample '" + answer[6] + "' was not compiled within " + answer[8] + " seconds.");
	};
	if (guid != "null")
		query += "&query=CheckResultStatus&incrementvalue=" + incrementvalue;
	request.open("GET", "SampleBrowserHandler.ashx?" + query + "&guid=" + guid, true);
	request.send(null);
}

function SetBuildingStatus(frame, text)
{
	var status = frame.document.getElementById("BuildingStatus");
	if (status != null)
		status.innerText = text;
}
