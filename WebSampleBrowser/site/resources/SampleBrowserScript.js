// Client script of the sample list (WebForm1.aspx): panels, resource links and sample links.

var selectedLink = null;

// Points the resource links of the list at the product's pages; a product without one hides it.
function ChangeResourceUrls(productName, productSite, brochure, forums, kb, serverPath)
{
	var urls = { ProductSite: productSite, Brochure: brochure, Forums: forums, Kb: kb };
	for (var id in urls)
	{
		var link = document.getElementById(id);
		if (link == null)
			continue;
		link.href = urls[id];
		link.style.display = urls[id] == "" ? "none" : "";
	}
}

// Shows or hides the samples of a product (no category) or of one of its categories.
function ChangePanelSettings(categoryName, productName, serverPath)
{
	var id = categoryName == "" ? "ProductPanel_" + productName : "CategoryPanel_" + productName + "_" + categoryName;
	var panel = document.getElementById(id);
	if (panel != null)
		panel.style.display = panel.style.display == "none" ? "" : "none";
}

function MouseOver(linkId)
{
	document.getElementById(linkId).style.textDecoration = "underline";
}

function MouseOut(linkId)
{
	document.getElementById(linkId).style.textDecoration = "none";
}

// Marks the sample last opened; the one marked before gets its colour back.
function ChangeSampleLinkColor(linkId)
{
	if (selectedLink != null)
		selectedLink.style.color = "";
	selectedLink = document.getElementById(linkId);
	selectedLink.style.color = "#ff6600";
}
