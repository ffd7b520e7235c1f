// Client functions shared by the admin site's master pages. Their names are set on the controls by
// Belvalia.WebLibrary.CustomControlStyles and by the pages' AJAX manager ClientEvents; each is called
// as (sender, args).

// Submit buttons: the button is disabled so a second click cannot post the form again.
function GenericSingleClickButton_Click(sender, args) {
    sender.set_enabled(false);
}

function GenericSingleClickButtonNonAjax_Click(sender, args) {
    sender.set_enabled(false);
}

// Loading panels: shown and hidden as they are; nothing to adjust.
function ShowAjaxLoadingPanel(sender, args) {
}

function HideAjaxLoadingPanel(sender, args) {
}

// AJAX manager and panel requests: nothing to do before the postback or after the page is back.
function OnAjaxRequestStart(sender, args) {
}

function OnAjaxResponseEnd(sender, args) {
}

function AjaxPanelRequestStart(sender, args) {
}

function AjaxPanelResponseEnd(sender, args) {
}
